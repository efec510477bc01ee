/*
 * Places each enabled object under GameScene's dynamicBag, and lets it cancel its own tweens
 * before it destroys itself.
 */
using UnityEngine;

public class DynamicObject : MonoBehaviour {
	void OnEnable() {
		gameObject.transform.SetParent(God.gm.GetComponentInChildren<GameScene>().dynamicBag.transform, false);
	}
	public void DestroySelf() {
		LeanTween.cancel(gameObject);
		Destroy(gameObject);
	}
}
