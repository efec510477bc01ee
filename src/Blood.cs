/*
 * Sprays a player blood drop on spawn that pops and drifts like the alien drop, but fades five
 * seconds after its delay.
 */
using UnityEngine;

public class Blood : DynamicObject {
	void Start() {
		float time = 0.5f;
		float delayTime = Random.Range(0f, 0.1f);
		float scaleRate = Random.Range(0.15f, 0.7f);
		transform.localScale *= scaleRate;
		// The offset is 0.5 to 1 unit forward and up to half a unit sideways in the player's
		// facing frame, so drops fly the way the player points.
		Vector3 goalPos = Quaternion.AngleAxis(-(God.p1.transform.rotation.eulerAngles.z), Vector3.back) * new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(0.5f, 1f), 0);
		LeanTween.scale(gameObject, new Vector3(transform.localScale.x*1.5f, transform.localScale.y*1.5f, 1f), time/2f).setDelay(delayTime).setLoopPingPong(1).setEase(LeanTweenType.easeInSine);
		LeanTween.move(gameObject, gameObject.transform.localPosition + goalPos, time).setDelay(delayTime);
		LeanTween.alpha(gameObject, 0f, 1f).setDelay(delayTime + 5f).setEase(LeanTweenType.easeInSine).setOnComplete(DestroySelf);
	}
}
