/*
 * A short-lived radar blip that fades in, shrinks and fades out, then destroys itself about two
 * seconds after it starts.
 */
using UnityEngine;

public class RadarPoint : MonoBehaviour {


	// Use this for initialization
	void Start () 
    {
        //Tween Start
        LeanTween.scale(gameObject, Vector3.zero, 1).setDelay(1).setEase(LeanTweenType.easeInSine);
        LeanTween.alpha(GetComponent<RectTransform>(), 1, 0.5f).setEase(LeanTweenType.easeOutSine);
        // Starts at one second, after the half-second fade-in has finished; its completion
        // callback removes the object.
        LeanTween.alpha(GetComponent<RectTransform>(), 0, 1).setDelay(1).setEase(LeanTweenType.easeInSine).setOnComplete(DestroySelf);
        //Tween End
	}
	
    public void DestroySelf()
    {
        LeanTween.cancel(gameObject);
        Destroy(gameObject);
    }
}
