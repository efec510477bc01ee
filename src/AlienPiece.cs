/*
 * Scatters a debris piece on spawn. After up to 0.1 seconds of delay it pops to 1.5 times a random
 * size and back, drifts up to 0.35 units and spins 180 to 720 degrees. It then fades over one
 * second, starting three seconds later, and destroys itself.
 */
using UnityEngine;

public class AlienPiece : DynamicObject {
	void Start() {
		float time = 0.5f;
		float delayTime = Random.Range(0f, 0.1f);
		float scaleRate = Random.Range(0.25f, 1.5f);
		transform.localScale *= scaleRate;
		LeanTween.scale(gameObject, new Vector3(transform.localScale.x*1.5f, transform.localScale.y*1.5f, 1f), time/2f).setDelay(delayTime).setLoopPingPong(1).setEase(LeanTweenType.easeInSine);
		LeanTween.move(gameObject, gameObject.transform.localPosition + new Vector3(Random.Range(-0.35f, 0.35f), Random.Range(-0.35f, 0.35f), 0), time).setDelay(delayTime);
		LeanTween.rotateAround(gameObject, Vector3.back, Random.Range(180f, 720f), 1f).setDelay(delayTime).setEase(LeanTweenType.easeOutSine);
		LeanTween.alpha(gameObject, 0f, 1f).setDelay(delayTime + 3f).setEase(LeanTweenType.easeInSine).setOnComplete(DestroySelf);
	}
}
