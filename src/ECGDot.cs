/*
 * Shrinks and fades a trace dot over two seconds, then destroys it.
 */
using UnityEngine;

public class ECGDot : MonoBehaviour {
	void Start() {
		LeanTween.scale(gameObject, Vector3.zero, 2f);
		LeanTween.alpha(GetComponent<RectTransform>(), 0f, 2f).setOnComplete(DestroySelf);
	}
	void DestroySelf() {
		Destroy(gameObject);
	}
}
