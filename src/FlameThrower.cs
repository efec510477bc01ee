/*
 * Fires bursts of flames from firePoint with a short cool-down, spending bullets from the player's
 * count and refreshing the bullet text. Fire is gated by isReadyForShot, which FireCD sets back
 * after COOL_DOWN; Init and Reload stop that coroutine and open the gate at once.
 */
using System.Collections;
using UnityEngine;

public class FlameThrower : Weapon
{
	private const float COOL_DOWN = 0.3f;
	/// <summary>
	/// Each burst costs one bullet. Under POW_AMMO, every second burst costs one.
	/// </summary>
	private const int FIRE_TO_CONSUME = 1;
	private const int FLAME_COUNT = 5;
	private const float SPREAD_ANGLE = 10f;
	private int fireCount = 0;

	private bool isReadyForShot = true;

	public override void Init()
	{
		StopAllCoroutines();
		isReadyForShot = true;
	}

	public override void Reload()
	{
		StopAllCoroutines();
		isReadyForShot = true;
	}

	IEnumerator FireCD()
	{
		yield return new WaitForSeconds(COOL_DOWN);
		isReadyForShot = true;
	}

	public override void Fire()
	{
		if(isReadyForShot == false) return;

		// With no bullets only the empty trigger sounds, and no cool-down starts.
		if(God.p1.bulletCount == 0)
		{
			God.audioMgr.PlaySfx(God.gm.sfxPullTrigger, "pitch", 1f, "volume", 1f);
			return;
		}

		God.audioMgr.PlaySfx(God.gm.sfxFlameFire, "pitch", Random.Range(0.95f, 1.05f), "volume", 0.85f);

		// Cancelling first drops any unfinished recoil, so the 0.05 kick starts from the current
		// spot and tweens back to 0.
		LeanTween.cancel(gameObject);
		transform.localPosition -= new Vector3(0, 0.05f, 0);
		LeanTween.moveLocalY(gameObject, 0, COOL_DOWN);

		gunFire.Fire();

		// A burst is five flames, or ten under scatter. Under freeze, every flame is a freeze
		// flame.
		for(int idx = 0; idx < FLAME_COUNT * (God.p1.curPowerUp == God.POW_SCATTER ? 2 : 1); ++idx)
		{
			if(God.p1.curPowerUp == God.POW_FREEZE)
			{
				FreezeFlame f = Instantiate(God.pp.freezeFlame).GetComponent<FreezeFlame>();
				f.transform.position = firePoint.transform.position;
				f.Fire(SPREAD_ANGLE);
			}
			else
			{
				Flame f = Instantiate(God.pp.flame).GetComponent<Flame>();
				f.transform.position = firePoint.transform.position;
				f.Fire(SPREAD_ANGLE);
			}
		}

		fireCount++;

		int requiredcount = FIRE_TO_CONSUME;
		if(God.p1.curPowerUp == God.POW_AMMO)
		{
			requiredcount *= 2;
		}

		// fireCount carries over between bursts. Under POW_AMMO, burst 1 leaves it at 1 with no
		// cost, and burst 2 makes 2 % 2 == 0, spends a bullet and resets it.
		if(fireCount > 0 && fireCount % requiredcount == 0)
		{
			fireCount = 0;
			God.p1.bulletCount -= 1;
			God.gm.GetComponentInChildren<GameScene>().UpdateBullet();
		}

		isReadyForShot = false;
		StartCoroutine(FireCD());
	}
}
