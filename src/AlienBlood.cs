/*
 * Splatters an alien blood drop on spawn. After up to 0.1 seconds of delay it pops to 1.5 times
 * its random size and back while drifting up to a quarter unit. Three seconds later it fades out
 * over one second and destroys itself.
 */
using UnityEngine;

public class AlienBlood : DynamicObject {
	void Start() {
		float time = 0.5f;
		float delayTime = Random.Range(0f, 0.1f);
		float scaleRate = Random.Range(0.15f, 0.7f);
		transform.localScale *= scaleRate;
		LeanTween.scale(gameObject, new Vector3(transform.localScale.x*1.5f, transform.localScale.y*1.5f, 1f), time/2f).setDelay(delayTime).setLoopPingPong(1).setEase(LeanTweenType.easeInSine);
		LeanTween.move(gameObject, gameObject.transform.localPosition + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), 0), time).setDelay(delayTime);
		LeanTween.alpha(gameObject, 0f, 1f).setDelay(delayTime + 3f).setEase(LeanTweenType.easeInSine).setOnComplete(DestroySelf);
	}
}
