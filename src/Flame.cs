/*
 * Fire sends a flame puff six units along the player's facing, spread by up to angle degrees
 * either way, over 1.5 to 2 seconds while it grows and changes colour. The trigger burns an Alien
 * only while the flame is within three units of the player. Without the pierce power-up, the flame
 * then switches to a quarter-second fade and disables its own collider, so it burns nothing else.
 */
using UnityEngine;

public class Flame : DynamicObject {

	public void Fire(float angle) {
		float time = Random.Range(1.5f, 2);
		float scaleRate = Random.Range(0.25f, 1f);
		transform.localScale *= scaleRate;
		var sp = GetComponent<SpriteRenderer>();
		LeanTween.rotateAround(gameObject, Vector3.back, Random.Range(90f, 180f), time).setEase(LeanTweenType.easeOutSine);
		LeanTween.scale(gameObject, new Vector3(64f, 64f, 1f) * Random.Range(1f, 1.25f), time).setEase(LeanTweenType.easeInSine);
		// Five colour steps run back to back, at 0 to 0.45, 0.45 to 0.675, 0.675 to 0.9, 0.9 to
		// 1.125 and 1.125 to 1.35 seconds, so all of them finish before the shortest 1.5-second
		// flight.
		float colorChangeTime = 0.45f;
		LeanTween.value(gameObject, OGUtil.HexToColor("FFFFFFFF"), OGUtil.HexToColor("FFFB85F0"), colorChangeTime).setOnUpdate((Color val) => {
			sp.color = val;
		});
		LeanTween.value(gameObject, OGUtil.HexToColor("FFF700F0"), OGUtil.HexToColor("FFA300AF"), 0.5f * colorChangeTime).setDelay(colorChangeTime).setOnUpdate((Color val) => {
			sp.color = val;
		});
		LeanTween.value(gameObject, OGUtil.HexToColor("FFA300AF"), OGUtil.HexToColor("FF440080"), 0.5f * colorChangeTime).setDelay(1.5f * colorChangeTime).setOnUpdate((Color val) => {
			sp.color = val;
		});
		LeanTween.value(gameObject, OGUtil.HexToColor("FF440080"), OGUtil.HexToColor("00000080"), 0.5f * colorChangeTime).setDelay(2f * colorChangeTime).setOnUpdate((Color val) => {
			sp.color = val;
		});
		LeanTween.value(gameObject, OGUtil.HexToColor("00000080"), OGUtil.HexToColor("00000000"), 0.5f * colorChangeTime).setDelay(2.5f * colorChangeTime).setOnUpdate((Color val) => {
			sp.color = val;
		});
		transform.rotation = Quaternion.AngleAxis(-(God.p1.transform.rotation.eulerAngles.z), Vector3.back);
		Vector3 goalPos = transform.position;
		goalPos += Quaternion.AngleAxis(-(God.p1.transform.rotation.eulerAngles.z)+(Random.Range(-angle, angle)), Vector3.back) * new Vector2(0, 6f);
		LeanTween.move(gameObject, goalPos, time).setOnComplete(DestroySelf);
	}
	void OnTriggerEnter2D(Collider2D coll) {
		Alien alien = coll.gameObject.GetComponent<Alien>();
		if(null != alien && Vector2.Distance(transform.position, God.p1.transform.position) < 3f) {
			alien.BeenBurn();
			if(God.p1.curPowerUp != God.POW_PIERCE) {
				// Cancelling first stops the flight and the colour tweens, including the flight's
				// own DestroySelf, so only the short fade below decides when the flame goes.
				LeanTween.cancel(gameObject);
				LeanTween.rotateAround(gameObject, Vector3.back, Random.Range(90f, 180f), 1f).setEase(LeanTweenType.easeOutSine);
				LeanTween.scale(gameObject, new Vector3(64f, 64f, 1f) * Random.Range(1f, 1.25f), 1f).setEase(LeanTweenType.easeInSine);
				LeanTween.alpha(gameObject, 0f, 0.25f).setEase(LeanTweenType.easeInSine).setOnComplete(DestroySelf);
				GetComponent<Collider2D>().enabled = false;
			}
		}
	}
}
