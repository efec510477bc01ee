/*
 * Fires bullets automatically while a toggled firing flag is set. Fire flips that flag on each
 * trigger press and starts the FireCD coroutine. FixedUpdate then shoots whenever the flag, the
 * shared bullet count on God.p1 and isReadyForShot all allow it. Each shot clears isReadyForShot
 * and FireCD sets it back after COOL_DOWN, so shots come roughly every 0.098 s, rounded to fixed
 * steps. Ammo is charged per group of shots rather than per shot, and Init, Reload and Cease stop
 * the cooldown coroutine.
 */
using System.Collections;
using UnityEngine;

public class MachineGun : Weapon
{
    private const float COOL_DOWN = 0.098f;
    /// <summary>
    /// One bullet is taken from the shared count every FIRE_TO_CONSUME shots; the ammo power-up
    /// doubles this, so 2 becomes 4 shots per bullet.
    /// </summary>
    private const int FIRE_TO_CONSUME = 2;
    private bool isFiring = false;
    private int fireCount = 0;

    private bool isReadyForShot = true;

    public override void Init()
    {
        isReadyForShot = true;
        Cease();

        StopAllCoroutines();
    }

    public override void Reload()
    {
        StopAllCoroutines();
        isReadyForShot = true;
    }

    public override void Cease()
    {
        isFiring = false;
        StopAllCoroutines();
    }

    IEnumerator FireCD()
    {
        // Loops until StopAllCoroutines ends it and checks once per fixed step, so a cooldown
        // begins at the first check after a shot.
        while(true)
        {
            if(isReadyForShot == false)
            {
                yield return new WaitForSeconds(COOL_DOWN);
                isReadyForShot = true;
            }
            else
            {
                yield return new WaitForFixedUpdate();
            }
        }
    }

    private void FixedUpdate()
    {
        if(isFiring && God.p1.bulletCount > 0 && isReadyForShot)
        {
            God.audioMgr.PlaySfx(God.gm.sfxMachineGunFire, "pitch", UnityEngine.Random.Range(1f, 1.2f), "volume", 0.75f);
            isReadyForShot = false;

            // Cancelling the running tween first means a new recoil kick of 0.1 replaces the
            // previous return tween before easing back to local Y 0.
            LeanTween.cancel(gameObject);
            transform.localPosition -= new Vector3(0, 0.1f, 0);
            LeanTween.moveLocalY(gameObject, 0, 0.1f);

            gunFire.Fire();

            // Scatter spawns one bullet with false as the first argument and two with true.
            if(God.p1.curPowerUp == God.POW_SCATTER)
            {
                Bullet b = Instantiate(God.pp.bullet).GetComponent<Bullet>();
                b.transform.position = firePoint.transform.position;
                b.Fire(false, true);

                for(int idx = 0; idx < 2; ++idx)
                {
                    b = Instantiate(God.pp.bullet).GetComponent<Bullet>();
                    b.transform.position = firePoint.transform.position;
                    b.Fire(true, true);
                }
            }
            else if(God.p1.curPowerUp == God.POW_FREEZE)
            {
                FreezeBullet b = Instantiate(God.pp.freezeBullet).GetComponent<FreezeBullet>();
                b.transform.position = firePoint.transform.position;
                b.Fire(false, true);
            }
            else
            {
                Bullet b = Instantiate(God.pp.bullet).GetComponent<Bullet>();
                b.transform.position = firePoint.transform.position;
                b.Fire(false, true);
            }

            fireCount++;

            int requiredcount = FIRE_TO_CONSUME;
            if(God.p1.curPowerUp == God.POW_AMMO)
            {
                requiredcount *= 2;
            }

            // With requiredcount 2, shots one and two bring fireCount to 2, the remainder is 0,
            // the counter resets, one bullet is removed and the scene's bullet display is
            // refreshed.
            if(fireCount > 0 && fireCount % requiredcount == 0)
            {
                fireCount = 0;
                God.p1.bulletCount -= 1;
                God.gm.GetComponentInChildren<GameScene>().UpdateBullet();
            }
        }
    }

    public override void Fire()
    {
        // With no bullets a press only plays an empty click and forces firing off, so FixedUpdate
        // stops shooting.
        if(God.p1.bulletCount == 0)
        {
            isFiring = false;
            God.audioMgr.PlaySfx(God.gm.sfxPullTrigger, "pitch", 1f, "volume", 1f);
            return;
        }

        if(isFiring == false)
        {
            God.audioMgr.PlaySfx(God.gm.sfxMachineGunCharge, "pitch", 1f, "volume", 1f);
        }
        else
        {
            God.audioMgr.PlaySfx(God.gm.sfxPullTrigger, "pitch", 0.8f, "volume", 0.8f);
        }

        // One press starts continuous fire and the next stops it, and each press starts another
        // FireCD.
        isFiring = !isFiring;
        StartCoroutine(FireCD());
    }
}
