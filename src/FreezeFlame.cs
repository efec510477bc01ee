/*
 * A single freeze-flame particle. Fire shrinks it at random, spins and grows it, and steps its
 * color through five timed tweens. It also moves it 6 units within a random cone of ±angle around
 * the player's facing over 1.5–2 s, then removes it. When it hits an Alien near the player, it
 * freezes or burns it and, unless pierce is active, switches to a quick fade-out.
 */
using UnityEngine;

public class FreezeFlame : DynamicObject
{

	//=====================================================

	public void Fire(float angle)
	{
		float duration = Random.Range(1.5f, 2f);
		float sizeRatio = Random.Range(0.25f, 1f);
		// Only the starting size is scaled. The scale tween below grows to an absolute 64–80, so a
		// ratio of 0.25 only makes the flame start smaller.
		transform.localScale *= sizeRatio;

		SpriteRenderer sp = GetComponent<SpriteRenderer>();
		LeanTween.rotateAround(gameObject, Vector3.back, Random.Range(90f, 180f), duration).setEase(LeanTweenType.easeOutSine);
		LeanTween.scale(gameObject, 
			new Vector3(64f, 64f, 1f) * Random.Range(1f, 1.25f), duration).setEase(LeanTweenType.easeInSine);
		float t = 0.45f;
		// The five color tweens are chained by delay. The first runs 0–0.45 s, and each later one
		// lasts 0.225 s, ending at 0.675, 0.9, 1.125 and 1.35 s. All of this finishes before even
		// the shortest move (1.5 s) ends.
		LeanTween.value(this.gameObject, OGUtil.HexToColor("FFFFFFFF"), OGUtil.HexToColor("D9FFFBF0"), t).setOnUpdate( (Color val) => {		
			sp.color = val;		
		} );
		LeanTween.value(this.gameObject, OGUtil.HexToColor("D9FFFBF0"), OGUtil.HexToColor("9FD3FFAF"), 0.5f*t).setDelay(t).setOnUpdate( (Color val) => {		
			sp.color = val;		
		} );
		LeanTween.value(this.gameObject, OGUtil.HexToColor("9FD3FFAF"), OGUtil.HexToColor("4A8FFF80"), 0.5f*t).setDelay(1.5f*t).setOnUpdate( (Color val) => {		
			sp.color = val;		
		} );
		LeanTween.value(this.gameObject, OGUtil.HexToColor("4A8FFF80"), OGUtil.HexToColor("0B327480"), 0.5f*t).setDelay(2f*t).setOnUpdate( (Color val) => {		
			sp.color = val;		
		} );
		LeanTween.value(this.gameObject, OGUtil.HexToColor("0B327480"), OGUtil.HexToColor("0B327400"), 0.5f*t).setDelay(2.5f*t).setOnUpdate( (Color val) => {		
			sp.color = val;		
		} );

		transform.rotation = Quaternion.AngleAxis(-God.p1.transform.rotation.eulerAngles.z, Vector3.back);	
		
		Vector3 target = transform.position;
		target += Quaternion.AngleAxis(-God.p1.transform.rotation.eulerAngles.z 
			+ Random.Range(-angle, angle), Vector3.back) * new Vector2(0, 6f);
		
		LeanTween.move(gameObject, target, duration).setOnComplete(DestroySelf);
	}
		
	void OnTriggerEnter2D(Collider2D coll)
	{
		Alien alien = coll.gameObject.GetComponent<Alien>();
		// The 3-unit check against the player's position limits the flame's effective reach, even
		// though the flame itself travels 6 units.
		if(null != alien && Vector2.Distance(transform.position, God.p1.transform.position) < 3f)
		{
			if(Random.Range(0, 100000) % 2 == 0)
			{		
				alien.BeenFreeze();
			}
			else
			{
				alien.BeenBurn();
			}
						
			if(God.p1.curPowerUp != God.POW_PIERCE)
			{
				// Cancelling also removes the move tween's DestroySelf callback, so the alpha
				// tween's completion is what destroys the flame. Disabling the collider stops
				// further hits during the 0.25 s fade.
				LeanTween.cancel(gameObject);
				LeanTween.rotateAround(gameObject, Vector3.back, Random.Range(90f, 180f), 1f).setEase(LeanTweenType.easeOutSine);
				LeanTween.scale(gameObject, 
					new Vector3(64f, 64f, 1f) * Random.Range(1f, 1.25f), 1f).setEase(LeanTweenType.easeInSine);
				LeanTween.alpha(gameObject, 0f, 0.25f).setEase(LeanTweenType.easeInSine).setOnComplete(DestroySelf);
				GetComponent<Collider2D>().enabled = false;
			}
		}
	}


}
