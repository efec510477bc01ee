/*
 * Runs the player character. It tracks life and ammo, switches which weapon and power-up is active
 * while updating the GameScene HUD under God.gm, and drives stepping and flashlight flicker
 * through two coroutines. Init must run before play: it resets the counts, selects the pistol,
 * clears the power-up, starts the contact-area spin and starts both coroutines. StopAll undoes
 * this by resetting weapons, cancelling the spin, stopping the coroutines and disabling the
 * collider. Steps and turns move God.p1's transform rather than this object's own.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

	/// <summary>
	/// Caps life in Init and Recover; Damage can still drive life to zero or below.
	/// </summary>
	private const int MAX_LIFE = 5;
	private const int INIT_AMMO = 30;

	public int life;
	public int bulletCount;
	public GameObject weapons;
	public Weapon weapon;
	public GameObject flashLight;
	public GunFire gunFire;
	public GameObject gun;
	public GameObject firePoint;
	public GameObject contactArea;

	/// <summary>
	/// Set only by UpdatePowerUp, and only for a recognised God.POW_* name; any other name leaves
	/// it unchanged.
	/// </summary>
	public string curPowerUp;

	private bool isWalking;

	/// <summary>
	/// moreAmmo adds to the base ammo, so Init(10) starts with 40 bullets.
	/// </summary>
	public void Init(int moreAmmo = 0) {
		bulletCount = INIT_AMMO + moreAmmo;
		life = MAX_LIFE;

		UpdateWeapon(God.WEP_PISTOL);
		UpdatePowerUp(God.POW_NONE);
		isWalking = false;
		weapon.Reload();
		InitWeapon ();

		flashLight.GetComponent<SpriteRenderer> ().color = Color.white;
		this.GetComponent<Collider2D>().enabled = true;

		contactArea.SetActive (true);
		// Turns the contact area once every 4 seconds; a loop count of -1 repeats until StopAll
		// cancels the tween.
		LeanTween.rotateAroundLocal (contactArea.gameObject, Vector3.back, 360.0f, 4.0f).setLoopClamp().setLoopCount(-1);

		StartCoroutine (Walking ());
		StartCoroutine (FlashLight ());
	}

	public void StopAll() {
		InitWeapon();
		LeanTween.cancel (contactArea.gameObject);
		contactArea.SetActive (false);
		StopAllCoroutines ();
		this.GetComponent<Collider2D> ().enabled = false;
	}

	public void InitWeapon() {
		// Without the true argument, only active weapons are found, so only the currently shown
		// weapon is reset.
		Weapon[] weps = weapons.GetComponentsInChildren<Weapon>();
		foreach (Weapon w in weps) {
			w.Init ();
		}
	}

	public void UpdateWeapon(string name) {
		// Only active weapons are ceased and hidden here; the lookups below pass true so they can
		// find a weapon that is inactive.
		Weapon[] weps = weapons.GetComponentsInChildren<Weapon>();
		foreach (Weapon w in weps) {
			w.Cease ();
			w.gameObject.SetActive (false);
		}

		if (name == God.WEP_KNIFE) {
			weapon = weapons.GetComponentInChildren<Knife> (true);
			weapon.gameObject.SetActive (true);
			God.gm.GetComponentInChildren<GameScene> ().gunImage.sprite = God.gm.GetComponentInChildren<GameScene> ().knifeIcon;
		} else if (name == God.WEP_PISTOL) {
			weapon = weapons.GetComponentInChildren<Pistol> (true);
			weapon.gameObject.SetActive (true);
			God.gm.GetComponentInChildren<GameScene> ().gunImage.sprite = God.gm.GetComponentInChildren<GameScene> ().pistolIcon;
		} else if (name == God.WEP_SHOTGUN) {
			weapon = weapons.GetComponentInChildren<Shotgun> (true);
			weapon.gameObject.SetActive (true);
			God.gm.GetComponentInChildren<GameScene> ().gunImage.sprite = God.gm.GetComponentInChildren<GameScene> ().shotgunIcon;
		} else if (name == God.WEP_FLAMETHROWER) {
			weapon = weapons.GetComponentInChildren<FlameThrower> (true);
			weapon.gameObject.SetActive (true);
			God.gm.GetComponentInChildren<GameScene> ().gunImage.sprite = God.gm.GetComponentInChildren<GameScene> ().flameThrowerIcon;
		} else if (name == God.WEP_MACHINEGUN) {
			weapon = weapons.GetComponentInChildren<MachineGun> (true);
			weapon.gameObject.SetActive (true);
			God.gm.GetComponentInChildren<GameScene> ().gunImage.sprite = God.gm.GetComponentInChildren<GameScene> ().machineGunIcon;
		}

		// If name matches no branch, weapon still points at the weapon just deactivated, and that
		// weapon is reloaded.
		weapon.Reload ();

	}

	public void UpdatePowerUp(string name) {
		if (name == God.POW_NONE) {
			God.gm.GetComponentInChildren<GameScene> ().ShowInfo ("No Power-Up Used", 3.0f);
			God.gm.GetComponentInChildren<GameScene> ().powerUpImage.sprite = God.gm.GetComponentInChildren<GameScene> ().noneIcon;
			God.gm.GetComponentInChildren<GameScene> ().powerUpText.text = God.POW_NONE;
			curPowerUp = God.POW_NONE;
		}
		else if (name == God.POW_SCATTER) {
			God.gm.GetComponentInChildren<GameScene> ().ShowInfo ("Multi-Fire Enabled", 3.0f);
			God.gm.GetComponentInChildren<GameScene> ().powerUpImage.sprite = God.gm.GetComponentInChildren<GameScene> ().scatterIcon;
			God.gm.GetComponentInChildren<GameScene> ().powerUpText.text = God.POW_SCATTER;
			curPowerUp = God.POW_SCATTER;
		}
		else if (name == God.POW_PIERCE) {
			God.gm.GetComponentInChildren<GameScene> ().ShowInfo ("Bullets Pass Through Anything", 3.0f);
			God.gm.GetComponentInChildren<GameScene> ().powerUpImage.sprite = God.gm.GetComponentInChildren<GameScene> ().pierceIcon;
			God.gm.GetComponentInChildren<GameScene> ().powerUpText.text = God.POW_PIERCE;
			curPowerUp = God.POW_PIERCE;
		}
		else if (name == God.POW_AMMO) {
			God.gm.GetComponentInChildren<GameScene> ().ShowInfo ("Save 50% Ammo Consume", 3.0f);
			God.gm.GetComponentInChildren<GameScene> ().powerUpImage.sprite = God.gm.GetComponentInChildren<GameScene> ().ammoIcon;
			God.gm.GetComponentInChildren<GameScene> ().powerUpText.text = God.POW_AMMO;
			curPowerUp = God.POW_AMMO;
		}
		else if (name == God.POW_FREEZE) {
			God.gm.GetComponentInChildren<GameScene> ().ShowInfo ("50% Chance To Freeze Target", 3.0f);
			God.gm.GetComponentInChildren<GameScene> ().powerUpImage.sprite = God.gm.GetComponentInChildren<GameScene> ().freezeIcon;
			God.gm.GetComponentInChildren<GameScene> ().powerUpText.text = God.POW_FREEZE;
			curPowerUp = God.POW_FREEZE;
		}
	}

	/// <summary>
	/// Loops forever until StopAll. While isWalking is set, each 0.35 s step tweens God.p1 0.4
	/// units along its facing, dips the weapons 0.1 units and tweens them back to 0, and plays a
	/// breath sound every third step. Each pass then cancels God.p1's tweens and waits a fixed
	/// update, so clearing isWalking stops movement within a frame.
	/// </summary>
	IEnumerator Walking() {
		float moveTime = 0.35f;
		int walkCount = 0;
		while (true) {

			if (isWalking) {

				// The random value modulo the array length picks a sound index, so sfxWalks must
				// not be empty or the modulo divides by zero.
				God.audioMgr.PlaySfx (God.gm.sfxWalks [UnityEngine.Random.Range (0, 10000) % God.gm.sfxWalks.Length], "pitch", 1.0f, "volume", 1.0f);

				Vector3 newPos = God.p1.transform.localPosition;
				// Rotates the local up offset to match the facing. At z = 90 the offset (0, 0.4)
				// becomes (-0.4, 0).
				newPos += Quaternion.AngleAxis (-God.p1.transform.rotation.eulerAngles.z, Vector3.back) * new Vector2 (0.0f, 0.4f);
				LeanTween.moveLocal (God.p1.gameObject, newPos, moveTime);

				weapons.transform.localPosition -= new Vector3 (0.0f, 0.1f, 0.0f);
				LeanTween.moveLocalY (weapons.gameObject, 0.0f, moveTime);

				walkCount++;
				if (walkCount % 3 == 0) {
					walkCount = 0;
					God.audioMgr.PlaySfx (God.gm.sfxBreath, "pitch", UnityEngine.Random.Range (0.95f, 1.05f), "volume", 0.65f);
				}

				yield return new WaitForSeconds (moveTime);

			}

			LeanTween.cancel (God.p1.gameObject);

			yield return new WaitForFixedUpdate ();

		}
	}

	/// <summary>
	/// Every 5 seconds this resets the flashlight to opaque white. It then flickers the alpha down
	/// to a random 0.55–0.95 and back 2, 3 or 4 times, because the integer Range excludes 5.
	/// </summary>
	IEnumerator FlashLight() {
		while (true) {
			LeanTween.cancel (flashLight.gameObject);
			flashLight.GetComponent<SpriteRenderer> ().color = Color.white;
			LeanTween.alpha (flashLight.gameObject, UnityEngine.Random.Range(0.55f, 0.95f), UnityEngine.Random.Range(0.05f, 0.075f)).setLoopPingPong (UnityEngine.Random.Range(2, 5));
			yield return new WaitForSeconds (5.0f);
		}
	}

	public void Turn(float deg) {
		// Clears any rotation left on the flashlight by Damage's jitter before God.p1 turns by deg
		// degrees.
		flashLight.transform.localRotation = Quaternion.identity;

		God.p1.transform.Rotate(new Vector3 (0, 0, deg));
	}

	public void Walk(bool walking) {
		isWalking = walking;
	}

	public void Fire() {
		weapon.Fire ();

	}

	public void Reload(int ammo) {
		God.audioMgr.PlaySfx (God.gm.sfxReload, "pitch", 1.0f, "volume", 1.0f);
		// Ammo has no upper cap, unlike life.
		bulletCount += ammo;
	}

	public void Recover(int heal) {
		God.audioMgr.PlaySfx (God.gm.sfxRecover, "pitch", 1.0f, "volume", 1.0f);
		God.gm.GetComponentInChildren<GameScene> ().RecoverEffect ();
		// Life is clamped after adding, so life 4 with heal 3 gives 7, which becomes 5.
		life += heal;
		if (life > MAX_LIFE) {
			life = MAX_LIFE;
		}
	}

	public void Damage(int dmg) {
		God.audioMgr.PlaySfx (God.gm.sfxScreams [UnityEngine.Random.Range (0, 10000) % God.gm.sfxScreams.Length], "pitch", 1.0f, "volume", 1.0f);

		God.gm.GetComponentInChildren<GameScene> ().DamageEffect ();

		// Adding one means a zero-damage hit still spawns blood, and the amount grows with dmg.
		int bloodCount = dmg + 1; 
		for (int i = 0; i < UnityEngine.Random.Range (4, 8) * bloodCount; ++i) {
			Blood blood = Instantiate (God.pp.blood).GetComponent<Blood>();
			blood.transform.position = this.transform.position;
		}

		LeanTween.cancel (flashLight.gameObject);
		flashLight.GetComponent<SpriteRenderer> ().color = Color.white;
		flashLight.transform.localRotation = Quaternion.identity;
		// Jolts the flashlight to a random angle from -25 to 24 degrees and back over 0.1 s.
		LeanTween.rotateLocal (flashLight.gameObject, new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(-25, 25)), 0.1f).setLoopPingPong (2);

		life -= dmg;

		God.gm.GetComponentInChildren<GameScene> ().ecg.CheckECG ();

		// At zero or below the player dies, so life 1 with dmg 2 gives -1 and ends the game. The
		// collider is disabled first, and the coroutines keep running until StopAll.
		if (life <= 0) {
			
			God.audioMgr.PlaySfx (God.gm.sfxDeath, "pitch", 1.0f, "volume", 0.8f);

			for (int i = 0; i < UnityEngine.Random.Range (8, 12); ++i) {
				Blood blood = Instantiate (God.pp.blood).GetComponent<Blood>();
				blood.transform.position = this.transform.position;

			}

			this.GetComponent<Collider2D>().enabled = false;
			God.gm.GameOver ();
		} 
	}

}
