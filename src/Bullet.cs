/*
 * Fire aims a bullet along the player's facing, with burst adding up to 8 degrees of spread and
 * diverse adding up to 0.1 units of sideways offset. It moves the bullet six units in 0.5 seconds
 * and destroys it at the end. Hitting an Alien calls BeenShot, and the bullet survives the hit
 * only under the pierce power-up.
 */
using UnityEngine;

public class Bullet : DynamicObject {
	void OnTriggerEnter2D(Collider2D coll) {
		Alien alien = coll.gameObject.GetComponent<Alien>();
		if(null != alien) {
			alien.BeenShot();
			if(God.p1.curPowerUp != God.POW_PIERCE) DestroySelf();
		}
	}
	
	public void Fire(bool isBurst = false, bool isDiverse = false) {
		transform.position += new Vector3(isDiverse ? Random.Range(-0.1f, 0.1f) : 0, 0, 0);
		transform.rotation = Quaternion.AngleAxis(-(God.p1.transform.rotation.eulerAngles.z), Vector3.back);
		Vector3 goalPos = transform.position;
		goalPos += Quaternion.AngleAxis(-(God.p1.transform.rotation.eulerAngles.z)+(isBurst ? Random.Range(-8f, 8f) : 0), Vector3.back) * new Vector2(0, 6f);
		LeanTween.move(gameObject, goalPos, 0.5f).setOnComplete(DestroySelf);
		//apply settings
		GetComponent<TrailRenderer>().sortingOrder = 20;
	}
}
