/*
 * Deals four damage each time the player's collider enters this trigger.
 */
using UnityEngine;

public class AlienExplode : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D coll) {
		if(null != coll.gameObject.GetComponent<Player>()) {
			God.p1.Damage(4);
		}
	}
}
