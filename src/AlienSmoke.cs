/*
 * Fire launches a smoke puff two units toward the player over two seconds while it grows, spins
 * and passes through three colour tweens, the last of which destroys it. The trigger hurts the
 * player only within two units of the puff, and then only when an even roll comes up, half the
 * time.
 */
using UnityEngine;

public class AlienSmoke : DynamicObject {
	public GameObject smoke;
	public void Fire() {
		float time = 2f;
		float angle = Vector2.Angle(Vector2.down, God.p1.transform.position - transform.position);
		if(transform.position.x < God.p1.transform.position.x) angle *= -1;
		transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		LeanTween.rotateAround(gameObject, Vector3.back, Random.Range(90f, 180f), time).setEase(LeanTweenType.easeOutSine);
		var sp = smoke.GetComponent<SpriteRenderer>();
		LeanTween.scale(gameObject, Vector3.one, time/2f).setEase(LeanTweenType.easeInSine);
		// With time = 2, each of the first two colour steps lasts 2/7 of a second, about 0.286
		// seconds. The third step runs from about 0.571 seconds to the two-second mark, so the
		// destroy lands as the move ends.
		float colorChangeTime = time/7f;
		LeanTween.value(gameObject, OGUtil.HexToColor("FFFFFFFF"), OGUtil.HexToColor("B1FF00FF"), colorChangeTime).setOnUpdate((Color val) => {
			sp.color = val;
		});
		LeanTween.value(gameObject, OGUtil.HexToColor("B1FF00FF"), OGUtil.HexToColor("3DFF00FF"), colorChangeTime).setDelay(colorChangeTime).setOnUpdate((Color val) => {
			sp.color = val;
		});
		LeanTween.value(gameObject, OGUtil.HexToColor("3DFF00FF"), OGUtil.HexToColor("3DFF0000"), time-2f*colorChangeTime).setDelay(2f*colorChangeTime).setOnUpdate((Color val) => {
			sp.color = val;
		}).setOnComplete(DestroySelf);
		Vector3 goalPos = transform.position;
		goalPos += Quaternion.AngleAxis(angle, Vector3.back) * new Vector2(0, -2f);
		LeanTween.move(gameObject, goalPos, time);
	}
	void OnTriggerEnter2D(Collider2D coll) {
		if(null != coll.gameObject.GetComponent<Player>() 
		&& Vector2.Distance(transform.position, God.p1.transform.position) < 2f 
		&& Random.Range(0, 10000)%2 == 0) {
			God.audioMgr.PlaySfx(God.gm.sfxAcid, "pitch", 1f, "volume", 0.85f);
			God.p1.Damage(1);
			for(int i = 0; i < Random.Range(3, 5); ++i) {
				AlienBlood alienBlood = Instantiate(God.pp.alienBlood).GetComponent<AlienBlood>();
				alienBlood.transform.position = transform.position;
			}
		}
	}
}
