/*
 * Spawns a first aid pickup that grows from zero to 1.2 times size and settles back, spinning and
 * drifting over one second, while its sign pulses. Touching the player plays the aid sound,
 * recovers three through the GameScene under God.gm and destroys the kit.
 */
using UnityEngine;

public class FirstAidKit : DynamicObject {
	public GameObject sign;
	void Start() {
		transform.localScale = Vector3.zero;
		LeanTween.rotateAround(gameObject, Vector3.back, Random.Range(180f, 720f), 1f).setEase(LeanTweenType.easeOutSine);
		LeanTween.scale(gameObject, Vector3.one * 1.2f, 0.5f).setEase(LeanTweenType.easeOutSine);
		LeanTween.scale(gameObject, Vector3.one, 0.5f).setDelay(0.5f).setEase(LeanTweenType.easeInSine);
		LeanTween.moveLocalX(gameObject, transform.localPosition.x + Random.Range(-0.5f, 0.5f), 1f);
		LeanTween.moveLocalY(gameObject, transform.localPosition.y + Random.Range(-0.5f, 0.5f), 1f);
		LeanTween.alpha(sign.gameObject, 0.5f, 1f).setLoopPingPong(-1).setEase(LeanTweenType.easeInOutSine);
	}

	void FirstAidKitDestroy() {
		DestroySelf();
	}
	void OnTriggerEnter2D(Collider2D coll) {
		if(null != coll.gameObject.GetComponent<Player>()) {
			God.audioMgr.PlaySfx(God.gm.sfxAidKit, "pitch", 1f, "volume", 1f);
			God.gm.GetComponentInChildren<GameScene>().Recover(3);
			FirstAidKitDestroy();
		}
	}
}
