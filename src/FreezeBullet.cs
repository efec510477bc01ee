/*
 * Freeze projectile: Fire sends it 6 units along the player's facing over 0.5 s, after which it
 * removes itself. Touching an Alien freezes or shoots it.
 */
using UnityEngine;

public class FreezeBullet : DynamicObject
{
	//=====================================================

	void OnTriggerEnter2D(Collider2D coll) 
	{
		Alien alien = coll.gameObject.GetComponent<Alien>();
		if (null != alien) 
		{
			// Random.Range with ints excludes 100000, so the values 0..99999 split into 50000 even
			// and 50000 odd: an exact 50/50.
			if(Random.Range(0, 100000) % 2 == 0)
			{		
				alien.BeenFreeze();
			}
			else
			{
				alien.BeenShot();
			}
				
			if(God.p1.curPowerUp != God.POW_PIERCE)
			{
				DestroySelf();
			}
		}
	}

	public void Fire(bool isBurst = false, bool isDiverse = false)
	{
		transform.position += new Vector3(isDiverse ? Random.Range(-0.1f, 0.1f) : 0, 0, 0);
		transform.rotation = Quaternion.AngleAxis(-God.p1.transform.rotation.eulerAngles.z, Vector3.back);	
		
		Vector3 target = transform.position;
		// Burst mode adds up to ±8° of spread. Covering 6 units in 0.5 s is a speed of 12 units/s.
		target += Quaternion.AngleAxis(-God.p1.transform.rotation.eulerAngles.z + (isBurst ? Random.Range(-8f, 8f) : 0), Vector3.back) 
					* new Vector2(0, 6f);
		
		LeanTween.move(gameObject, target, 0.5f).setOnComplete(DestroySelf);

		GetComponent<TrailRenderer>().sortingOrder = 20;
	}

}
