/*
 * Runs a bomb alien that starts at zero scale; once the player comes within alertRange,
 * FixedUpdate starts Attack a single time, guarded by isFoundTarget. Attack grows the alien over
 * five seconds while the bomb jitters, then flashes the bomb for one second. It then hides the
 * bomb, spawns acid explosions and pieces, and switches on the explosion area's collider. After a
 * quarter-second fade it removes the alien.
 */
using UnityEngine;
using System.Collections;

public class Alien5 : Alien {
	public GameObject bomb;
	public GameObject explodeArea;
	void Start() {
		isFoundTarget = false;
		// The blast area cannot touch anything until Attack enables its collider at the moment of
		// detonation.
		explodeArea.GetComponent<Collider2D>().enabled = false;
		transform.localScale = new Vector3(0, 0, 1);
	}
	IEnumerator Attack() {
		God.audioMgr.PlaySfx(God.gm.sfxBoost, "pitch", 0.75f, "volume", 0.85f);
		var sp = bomb.GetComponent<SpriteRenderer>();
		LeanTween.moveLocalX(bomb.gameObject, 0.015f, 0.05f).setLoopPingPong(-1);
		LeanTween.moveLocalY(bomb.gameObject, 0.015f, 0.05f).setLoopPingPong(-1);
		LeanTween.scale(gameObject, Vector3.one, 5f).setEase(LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(5.0f);

		LeanTween.value(gameObject, OGUtil.HexToColor("000000FF"), OGUtil.HexToColor("FFFFFFFF"), 0.1f).setOnUpdate((Color val) => {
			sp.color = val;
		}).setLoopPingPong(10);
		yield return new WaitForSeconds(1.0f);

		LeanTween.cancel(bomb.gameObject);
		bomb.SetActive(false);

		// The integer upper bound is exclusive and is redrawn on each pass, so passes 0 to 7
		// always run and pass 8 runs only on a roll of 9, giving 8 or 9 explosions.
		for(int i = 0; i < Random.Range(8, 10); ++i) {
			AcidExplode explode = Instantiate(God.pp.acidExplode).GetComponent<AcidExplode>();
			explode.transform.position = transform.position;
			explode.range = 1f;
		}
		for(int i = 0; i < Random.Range(8, 10); ++i) {
			AlienPiece alienPiece = Instantiate(God.pp.alienPiece).GetComponent<AlienPiece>();
			alienPiece.transform.position = transform.position;
		}
		God.audioMgr.PlaySfx(God.gm.sfxExplode, "pitch", 0.85f, "volume", 1f);
		God.audioMgr.PlaySfx(God.gm.sfxAcid, "pitch", 0.85f, "volume", 0.85f);
		explodeArea.GetComponent<Collider2D>().enabled = true;
		explodeArea.GetComponent<SpriteRenderer>().color = Color.white;
		LeanTween.moveLocalY(explodeArea.gameObject, -0.001f, 0.01f);
		LeanTween.alpha(explodeArea.gameObject, 0f, 0.25f).setEase(LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(0.25f);

		isFoundTarget = false;
		AlienDestroy();
	}
	public override void ContactAttack() {
		if(isFreezed) { base.ContactAttack(); return ; }
		God.p1.Damage(1);
	}
	void FixedUpdate() {
		if(isFreezed) return ;
		// FixedUpdate keeps running while Attack waits, so a player who gets more than 8 units
		// away removes the alien even partway through the countdown.
		if(Vector2.Distance(transform.position, God.p1.transform.position) > 8f) {
			AlienDestroy();
		}
		else if(Vector2.Distance(transform.position, God.p1.transform.position) < alertRange && !isFoundTarget) {
			isFoundTarget = true;
			StartCoroutine(Attack());
			ShowArea();
		}
	}
}
