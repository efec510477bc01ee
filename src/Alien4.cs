/*
 * Armoured laser turret that never walks. Its shell spins and its core pulses from Start. When the
 * player enters alertRange it starts Attack: the shell opens, exposing the core, a laser aims at
 * the player and fires, then the shell closes and isFoundTarget is cleared. While in range, the
 * next physics step starts another cycle. Damage overrides make slices and shots only clang off
 * the closed shell, and ignore burns and freezes entirely until the core is exposed.
 */
using System.Collections;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class Alien4 : Alien
{
    public GameObject shell;

    public GameObject shell1;
    public GameObject shell2;
    public GameObject shell3;
    public GameObject shell4;

    public GameObject core;
    public GameObject laser;
    public GameObject laserFire;

    /// <summary>
    /// True only between the shell opening and closing in Attack; every damage override checks it.
    /// </summary>
    bool isCoreExposed;

    private void Start()
    {
        laser.SetActive(false);
        laserFire.SetActive(false);
        isFoundTarget = false;
        isCoreExposed = false;

        // Loop count -1 on both tweens keeps the core pulse and shell spin running for the alien's
        // whole life.
        LeanTween.scale(core.gameObject, new Vector3(0.35f, 0.35f, 1), 0.5f)
                 .setLoopPingPong(-1).setEase(LeanTweenType.easeInOutSine);
        LeanTween.rotateAroundLocal(shell.gameObject, Vector3.back, 360, 3).setLoopClamp().setLoopCount(-1);
    }

    IEnumerator Attack()
    {
        // The int overload of Random.Range returns 3 or 4, so each cycle opens after 3 or 4
        // seconds.
        yield return new WaitForSeconds(Random.Range(3, 5));
        God.audioMgr.PlaySfx(God.gm.sfxLaserAim, "pitch", 1.0f, "volume", 0.75f);
        LeanTween.moveLocalY(shell1.gameObject, 0.2f, 0.25f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalX(shell2.gameObject, -0.2f, 0.25f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalX(shell3.gameObject, 0.2f, 0.25f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(shell4.gameObject, -0.2f, 0.25f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.25f);
        // Set only after the 0.25-second opening tween, so hits during the opening still clang.
        isCoreExposed = true;

        // The aim is taken once, so both the aiming beam and the fired beam point where the player
        // stood at this moment.
        float angle = Vector2.Angle(Vector2.down, God.p1.transform.position - transform.position);
        if (transform.position.x < God.p1.transform.position.x)
        {
            angle = angle * -1;
        }

        laser.SetActive(true);
        laser.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
        yield return new WaitForSeconds(1.5f);

        God.audioMgr.PlaySfx(God.gm.sfxLaserFire, "pitch", 1.0f, "volume", 0.65f);
        laser.SetActive(false);

        laserFire.SetActive(true);
        // The fired beam starts at 2 units long on local y and thins along x to 0 over 1 second
        // before it is hidden at 2 seconds.
        laserFire.transform.localScale = new Vector3(1, 2, 1);

        laserFire.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
        LeanTween.scaleX(laserFire.gameObject, 0, 1).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(2);

        laserFire.SetActive(false);
        LeanTween.moveLocalY(shell1.gameObject, 0.1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocalX(shell2.gameObject, -0.1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocalX(shell3.gameObject, 0.1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocalY(shell4.gameObject, -0.1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(1);
        isCoreExposed = false;

        // Clearing this lets FixedUpdate start the next cycle. A full cycle lasts 7.75 to 8.75
        // seconds, and leaving range does not cut it short.
        isFoundTarget = false;
    }

    public override void ContactAttack()
    {
        if (isFreezed)
        {
            base.ContactAttack();
            return;
        }
        // Unlike the base bite, contact always costs one life, with no random roll and no recoil.
        God.p1.Damage(1);  
    }

    /// <summary>
    /// Against a closed shell only a clang plays, with a slight random pitch; no life is lost.
    /// </summary>
    public override void BeenSliced()
    {
        if (isCoreExposed == false)
        {
            God.audioMgr.PlaySfx(God.gm.sfxHitShell, "pitch", Random.Range(0.9f, 1.1f), "volume", 0.85f);
            return;
        }
        base.BeenSliced();
    }

    public override void BeenShot()
    {

        // The distance is computed first because the clang volume uses it too.
        float distanceRate = 1.0f - Vector2.Distance(transform.position, God.p1.transform.position)/6.0f;
        if (distanceRate < 0)
        {
            distanceRate = 0;
        }

        if (isCoreExposed == false)
        {
            God.audioMgr.PlaySfx(God.gm.sfxHitShell, "pitch", Random.Range(0.9f, 1.1f), "volume", 0.25f + distanceRate * 0.75f);
            return;
        }
        base.BeenShot();
    }

    /// <summary>
    /// Burns and freezes do nothing at all while the shell is closed, not even a sound.
    /// </summary>
    public override void BeenBurn()
    {    
        if (isCoreExposed == true)
        {
            base.BeenBurn();
        }
    }

    public override void BeenFreeze()
    {
        if (isCoreExposed == true)
        {
            base.BeenFreeze();
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (God.p1.life <= 0 || isFreezed)
        {
            return;
        }

        if (Vector2.Distance(transform.position, God.p1.transform.position) > 8f)
        {
            AlienDestroy();
        }
        else if (Vector2.Distance(transform.position, God.p1.transform.position) < alertRange)
        {
            if (isFoundTarget == false)
            {
                isFoundTarget = true;
                StartCoroutine(Attack());
                ShowArea();
            }
        }
        else
        {
            // Only hides the area. The Attack cycle already started keeps running, and
            // isFoundTarget stays set until it ends.
            HideArea();
        }
    }

}
