/*
 * Animates a dust mote that waits a whole-second delay of 0 to 4 seconds, then shrinks to nothing
 * while drifting down-left. When the drift ends, or the player is more than five units away,
 * DustDestroy asks GameScene for one replacement and destroys this mote.
 */
using UnityEngine;

public class Dust : DynamicObject {
	void Start() {
		float time = Random.Range(3f, 5f);
		float delayTime = Random.Range(0, 5);
		float scaleRate = Random.Range(0.9f, 1.5f);
		transform.localScale *= scaleRate;
		LeanTween.scale(gameObject, Vector3.zero, time).setDelay(delayTime).setEase(LeanTweenType.easeInSine);
		LeanTween.alpha(gameObject, 1, 1.5f).setDelay(delayTime).setEase(LeanTweenType.easeOutSine);
		LeanTween.alpha(gameObject, 1, time - 1.5f).setDelay(delayTime + 1.5f).setLoopPingPong(2).setEase(LeanTweenType.easeInSine);
		LeanTween.move(gameObject, gameObject.transform.localPosition + new Vector3(-Random.Range(0.1f, 2f), -Random.Range(0.1f, 2f), 0), time).setDelay(delayTime).setOnComplete(DustDestroy);
	}
	void FixedUpdate() {
		if(Vector2.Distance(transform.position, God.p1.transform.position) > 5f) {
		 	DustDestroy();
		}
	}
	void DustDestroy() {
		// Destroy waits for the end of the frame; disabled, FixedUpdate asks for no second replacement.
		enabled = false;
		God.gm.GetComponentInChildren<GameScene>().GenerateDust();
		DestroySelf();
	}
}
