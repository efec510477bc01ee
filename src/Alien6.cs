/*
 * Drives a smoke-spitting alien from FixedUpdate by its distance to the player. Beyond 8 units it
 * is removed; inside alertRange it screams once, faces the player and creeps closer; inside half
 * that range it starts Attack; outside alertRange it sometimes wanders. Attack sets isAttacking,
 * puffs five AlienSmoke shots from the mouth 0.05 seconds apart, then holds for three seconds.
 * FixedUpdate returns early for that whole time, so the alien neither moves nor is removed until
 * Attack clears both flags.
 */
using UnityEngine;
using System.Collections;

public class Alien6 : Alien {
	public GameObject mouth;
	bool isAttacking;
	void Start() {
		isFoundTarget = false;
		isAttacking = false;
	}
	IEnumerator Attack() {
		God.audioMgr.PlaySfx(God.gm.sfxAlienSmoke, "pitch", 1.25f, "volume", 0.15f);
		isAttacking = true;
		for(int i = 0; i < 5; ++i) {
			AlienSmoke smoke = Instantiate(God.pp.alienSmoke).GetComponent<AlienSmoke>();
			smoke.transform.position = mouth.transform.position;
			smoke.Fire();
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(3.0f);

		isAttacking = false;
		isFoundTarget = false;
	}
	public override void ContactAttack() {
		if(isFreezed) { base.ContactAttack(); return ; }
		God.p1.Damage(1);
	}
	public override void BeenSliced() {
		base.BeenSliced();
	}
	public override void BeenShot() {
		base.BeenShot();
	}
	public override void BeenBurn() {
		base.BeenBurn();
	}
	void FixedUpdate() {
		if(isAttacking || God.p1.life <= 0 || isFreezed) return ;

		if(Vector2.Distance(transform.position, God.p1.transform.position) > 8f) {
			AlienDestroy();
		}
		else if(Vector2.Distance(transform.position, God.p1.transform.position) < alertRange) {
			if(Vector2.Distance(transform.position, God.p1.transform.position) < alertRange/2f) {
				if(isAttacking) {
					float angle = Vector2.Angle(Vector2.down, God.p1.transform.position - transform.position);
					if(transform.position.x < God.p1.transform.position.x) angle *= -1;
					transform.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
				}
				else StartCoroutine(Attack());
			}
			else {
				if(!isFoundTarget) {
					God.audioMgr.PlaySfx(God.gm.sfxAlienScream, "pitch", Random.Range(0.95f, 1.05f), "volume", 0.45f);
					isFoundTarget = true;
					ShowArea();
				}
				LeanTween.cancel(gameObject);

				// Vector2.Angle is unsigned, so the sign flips when the player is to the right:
				// for a player straight to the right, 90 becomes -90, and the rotation turns local
				// down (0, -1) into (1, 0), pointing at the player.
				float angle = Vector2.Angle(Vector2.down, God.p1.transform.position - transform.position);
				if(transform.position.x < God.p1.transform.position.x) angle *= -1;
				transform.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
				// Each physics step moves the alien 0.01 * spd along that facing.
				transform.localPosition += Quaternion.AngleAxis(angle, Vector3.back) * new Vector2(0, -0.01f * spd);
			}
		}
		else {
			HideArea();
			isFoundTarget = false;
			// The values 0, 113, ... 9944 pass, 89 out of 10000, so a half-unit wander starts in
			// roughly 0.9% of physics steps.
			if(Random.Range(0, 10000)%113 == 0) {
				LeanTween.cancel(gameObject);

				float angle = Random.Range(0, 360);
				transform.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
				Vector3 goalPos = transform.localPosition;
				goalPos += Quaternion.AngleAxis(angle, Vector3.back) * new Vector2(0, -0.5f);

				LeanTween.rotateZ(gameObject, Quaternion.AngleAxis(angle, Vector3.back).eulerAngles.z, 0.5f);
				LeanTween.moveLocal(gameObject, goalPos, 2f/spd);
			}
		}
	}
}
