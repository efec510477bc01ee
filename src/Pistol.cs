/*
 * Fires one shot per Fire call, gated by isReadyForShot, which FireCD restores COOL_DOWN seconds
 * after each shot, so calls within 0.1 s of a shot are ignored. A shot plays a sound, kicks the
 * gun down and tweens it back, spawns bullets according to the player's power-up and charges the
 * shared bullet count. Init and Reload cancel a pending cooldown and make the gun ready at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pistol : Weapon
{
    private const float COOL_DOWN = 0.1f;
    private const int FIRE_TO_CONSUME = 1;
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
        // The cooldown check comes before the ammo check, so no empty click plays during a
        // cooldown.
        if(isReadyForShot == false) return;

        if(God.p1.bulletCount == 0)
        {
            God.audioMgr.PlaySfx(God.gm.sfxPullTrigger, "pitch", 1f, "volume", 1f);
            return;
        }

        God.audioMgr.PlaySfx(God.gm.sfxPistolFire, "pitch", 1f, "volume", 0.75f);

        LeanTween.cancel(gameObject);
        // COOL_DOWN also serves as the recoil distance and the return time, 0.1 for both.
        transform.localPosition -= new Vector3(0, COOL_DOWN, 0);
        LeanTween.moveLocalY(gameObject, 0, COOL_DOWN);

        gunFire.Fire();

        if(God.p1.curPowerUp == God.POW_SCATTER)
        {
            Bullet b = Instantiate(God.pp.bullet).GetComponent<Bullet>();
            b.transform.position = firePoint.transform.position;
            // The pistol passes false as the second argument where the machine gun passes true.
            b.Fire(false, false);

            for(int idx = 0; idx < 2; ++idx)
            {
                b = Instantiate(God.pp.bullet).GetComponent<Bullet>();
                b.transform.position = firePoint.transform.position;
                b.Fire(true, false);
            }
        }
        else if(God.p1.curPowerUp == God.POW_FREEZE)
        {
            FreezeBullet b = Instantiate(God.pp.freezeBullet).GetComponent<FreezeBullet>();
            b.transform.position = firePoint.transform.position;
            b.Fire(false, false);
        }
        else
        {
            Bullet b = Instantiate(God.pp.bullet).GetComponent<Bullet>();
            b.transform.position = firePoint.transform.position;
            b.Fire(false, false);
        }

        fireCount++;

        // One bullet per shot normally; with the ammo power-up requiredcount becomes 2, so a
        // bullet is removed on every second shot.
        int requiredcount = FIRE_TO_CONSUME;
        if(God.p1.curPowerUp == God.POW_AMMO)
        {
            requiredcount *= 2;
        }

        if(fireCount > 0 && fireCount % requiredcount == 0)
        {
            fireCount = 0;
            God.p1.bulletCount -= 1;
            God.gm.GetComponentInChildren<GameScene>().UpdateBullet();
        }

        // The ready flag is cleared only after a real shot; empty clicks return earlier and leave
        // it set.
        isReadyForShot = false;
        StartCoroutine(FireCD());
    }
}
