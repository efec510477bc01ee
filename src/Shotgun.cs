/*
 * Fires a spread of bullets per call, at most once per COOL_DOWN of 0.5 s, and needs at least two
 * bullets in the shared count. A shot plays the fire sound and a reload sound delayed by 0.25 s,
 * then kicks the gun 0.3 down and eases it back over the cooldown. It spawns three pellets, or six
 * with scatter, and takes two bullets, or one with the ammo power-up. Init and Reload end a
 * pending cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shotgun : Weapon
{
    private const float COOL_DOWN = 0.5f;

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

        // Under two bullets only the empty click plays, even when the ammo power-up would charge
        // just one.
        if(God.p1.bulletCount < 2)
        {
            God.audioMgr.PlaySfx(God.gm.sfxPullTrigger, "pitch", 1f, "volume", 1f);

            return;
        }

        God.audioMgr.PlaySfx(God.gm.sfxShotgunFire, "pitch", 1f, "volume", 1f);
        God.audioMgr.PlaySfx(God.gm.sfxShotgunReload, "pitch", 1f, "volume", 0.75f, "delay", 0.25f);

        LeanTween.cancel(gameObject);
        transform.localPosition -= new Vector3(0, 0.3f, 0);
        LeanTween.moveLocalY(gameObject, 0, COOL_DOWN);

        // The early return above leaves at least two bullets, so this block always runs here.
        if(God.p1.bulletCount >= 2)
        {
            gunFire.Fire();

            // Loops 3 times, or 6 with scatter; every pellet passes true as its first argument,
            // and the freeze power-up swaps each pellet for a freeze bullet.
            for(int idx = 0; idx < 3 * (God.p1.curPowerUp == God.POW_SCATTER ? 2 : 1); ++idx)
            {
                if(God.p1.curPowerUp == God.POW_FREEZE)
                {
                    FreezeBullet b = Instantiate(God.pp.freezeBullet).GetComponent<FreezeBullet>();
                    b.transform.position = firePoint.transform.position;
                    b.Fire(true, false);
                }
                else
                {
                    Bullet b = Instantiate(God.pp.bullet).GetComponent<Bullet>();
                    b.transform.position = firePoint.transform.position;
                    b.Fire(true, false);
                }
            }

            if(God.p1.curPowerUp == God.POW_AMMO)
            {
                God.p1.bulletCount -= 1;   
            }
            else
            {
                God.p1.bulletCount -= 2;
            }
            God.gm.GetComponentInChildren<GameScene>().UpdateBullet();
        }

        isReadyForShot = false;
        StartCoroutine(FireCD());
        
    }
}
