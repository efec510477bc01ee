/*
 * Moves an alien shot six units toward where the player stood at firing, over eight seconds, and
 * destroys it on arrival. Touching the player plays the acid sound, deals one damage, leaves 3 or
 * 4 blood drops and destroys the shot.
 */
using UnityEngine;

public class AlienBullet : DynamicObject {
	public void Fire() {
		float angle = Vector2.Angle(Vector2.down, God.p1.transform.position - transform.position);
		if(transform.position.x < God.p1.transform.position.x) angle *= -1;
		Vector3 goalPos = transform.position;
		goalPos += Quaternion.AngleAxis(angle, Vector3.back) * new Vector2(0, -6f);

		LeanTween.move(gameObject, goalPos, 8).setOnComplete(DestroySelf);
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if(null != coll.gameObject.GetComponent<Player>()) {
			God.audioMgr.PlaySfx(God.gm.sfxAcid, "pitch", 1f, "volume", 0.85f);
			God.p1.Damage(1);

			for(int i = 0; i < Random.Range(3, 5); ++i) {
				AlienBlood alienBlood = Instantiate(God.pp.alienBlood).GetComponent<AlienBlood>();
				alienBlood.transform.position = transform.position;
			}

			DestroySelf();
		}
	}
}
