/*
 * A weapon-unlock pickup. Start pops it in with a spin, an overshooting scale and a small random
 * drift, and pulses its sign indefinitely. It removes the pickup at once if all three weapons are
 * already unlocked. On contact with the Player, it unlocks one weapon picked at random, or else
 * the first weapon still locked in a fixed order, and then removes itself.
 */
using UnityEngine;

public class Gears : DynamicObject
{
	public GameObject sign;

	//=====================================================

	void Start()
	{
		transform.localScale = Vector3.zero;
		LeanTween.rotateAround(this.gameObject, Vector3.back, Random.Range(180f, 720f), 1f).setEase(LeanTweenType.easeOutSine);
		// Scale goes from 0 to 1.2 over 0.5 s, then the delayed tween settles it back to 1 over
		// the next 0.5 s.
		LeanTween.scale(this.gameObject, Vector3.one * 1.2f, 0.5f).setEase(LeanTweenType.easeOutSine);
		LeanTween.scale(this.gameObject, Vector3.one, 0.5f).setDelay(0.5f).setEase(LeanTweenType.easeInSine);

		LeanTween.moveLocalX(this.gameObject, transform.localPosition.x + Random.Range(-0.5f, 0.5f), 1f); 
		LeanTween.moveLocalY(this.gameObject, transform.localPosition.y + Random.Range(-0.5f, 0.5f), 1f); 

		LeanTween.alpha(sign.gameObject, 0.5f, 1f).setLoopPingPong(-1).setEase(LeanTweenType.easeInOutSine);

		if(God.gm.GetComponentInChildren<GameScene>().weaponStore.isShotgunUnlocked &&
			God.gm.GetComponentInChildren<GameScene>().weaponStore.isFlameThrowerUnlocked &&
			God.gm.GetComponentInChildren<GameScene>().weaponStore.isMachineGunUnlocked)
		{
			GearsDestroy();
		}
	}


	void GearsDestroy()
	{
		// The sign's ping-pong loop (-1) never completes on its own and runs on a separate object,
		// so it is cancelled before the pickup is destroyed.
		LeanTween.cancel(sign.gameObject);
		DestroySelf();
	}

	void OnTriggerEnter2D(Collider2D coll) 
	{
		if (null != coll.gameObject.GetComponent<Player>()) 
		{
			God.audioMgr.PlaySfx(God.gm.sfxGearsGet, "pitch", 1f, "volume", 1f);

			// 0..99999 mod 3 gives 33334 zeros and 33333 each of 1 and 2, which is nearly even.
			int prob = Random.Range(0, 100000) % 3;
			if(prob == 0)
			{
				if(God.gm.GetComponentInChildren<GameScene>().weaponStore.isShotgunUnlocked)
				{
					SerialUnlock();
				}
				else
				{
					God.gm.GetComponentInChildren<GameScene>().UnlockWeapon(God.WEP_SHOTGUN);
				}
			}
			else if(prob == 1)
			{
				if(God.gm.GetComponentInChildren<GameScene>().weaponStore.isFlameThrowerUnlocked)
				{
					SerialUnlock();
				}
				else
				{
					God.gm.GetComponentInChildren<GameScene>().UnlockWeapon(God.WEP_FLAMETHROWER);
				}
			}
			else if(prob == 2)
			{
				if(God.gm.GetComponentInChildren<GameScene>().weaponStore.isMachineGunUnlocked)
				{
					SerialUnlock();
				}
				else
				{
					God.gm.GetComponentInChildren<GameScene>().UnlockWeapon(God.WEP_MACHINEGUN);
				}
			}

			GearsDestroy();
		}
	}


	/// <summary>
	/// Unlocks the first locked weapon in the order shotgun, flamethrower, machine gun. For
	/// example, rolling the flamethrower when it is owned but the shotgun is not unlocks the
	/// shotgun. With all three owned it does nothing.
	/// </summary>
	private void SerialUnlock()
	{
		if(!God.gm.GetComponentInChildren<GameScene>().weaponStore.isShotgunUnlocked)
		{
			God.gm.GetComponentInChildren<GameScene>().UnlockWeapon(God.WEP_SHOTGUN);
		}
		else if(!God.gm.GetComponentInChildren<GameScene>().weaponStore.isFlameThrowerUnlocked)
		{
			God.gm.GetComponentInChildren<GameScene>().UnlockWeapon(God.WEP_FLAMETHROWER);
		}
		else if(!God.gm.GetComponentInChildren<GameScene>().weaponStore.isMachineGunUnlocked)
		{
			God.gm.GetComponentInChildren<GameScene>().UnlockWeapon(God.WEP_MACHINEGUN);
		}
	}
}
