/*
 * Muzzle flash: each Fire cancels any running fade, shows the flash opaque white and fades it out
 * in 0.05 s.
 */
using UnityEngine;

public class GunFire : MonoBehaviour
{

	//=====================================================

	public void Fire()
	{
		LeanTween.cancel(gameObject);
		GetComponent<SpriteRenderer>().color = Color.white;
		LeanTween.alpha(gameObject, 0f, 0.05f).setEase(LeanTweenType.easeOutSine);
	}

}
