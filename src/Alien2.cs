/*
 * Stationary shooter. Inside alertRange it cancels its wander tweens and turns to face the player
 * each physics step. On first detection it starts the Shoot loop and shows its contact area.
 * Leaving range hides the area, stops all coroutines (ending Shoot) and clears isFoundTarget, so
 * the next approach starts a fresh loop. Past 8 units it despawns, and otherwise it wanders like
 * Alien1.
 */
using System.Collections;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class Alien2 : Alien
{
    public GameObject mouth;

    public GameObject firePoint;

    /// <summary>
    /// Fires immediately, then every 10 seconds, until StopAllCoroutines ends it when the player
    /// leaves range or the alien is frozen.
    /// </summary>
    IEnumerator Shoot()
    {
        while (true)
        {
            
            God.audioMgr.PlaySfx(God.gm.sfxAlienShoot, "pitch", 1.0f, "volume", 0.85f);
            // A ping-pong loop of 1 moves the mouth to local y 0 and back as a firing cue.
            LeanTween.moveLocalY(mouth.gameObject, 0, 0.1f).setLoopPingPong(1);
            AlienBullet bullet = Instantiate(God.pp.alienBullet).GetComponent<AlienBullet>();
            bullet.transform.position = firePoint.transform.position;
            bullet.Fire();
            yield return new WaitForSeconds(10f);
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
            // Unlike Alien1 it never walks toward the player in range; it only cancels its wander
            // and aims.
            LeanTween.cancel(gameObject);
            float angle = Vector2.Angle(Vector2.down, God.p1.transform.position - transform.position);
            if (transform.position.x < God.p1.transform.position.x)
            {
                angle = angle * -1;
            }
            transform.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
            if (isFoundTarget == false)
            {
                God.audioMgr.PlaySfx(God.gm.sfxAlienScream, "pitch", Random.Range(0.95f, 1.05f), "volume", 0.45f);
                isFoundTarget = true;
                StartCoroutine(Shoot());
                ShowArea();
            }
        }
        else
        {
            HideArea();
            // Runs every out-of-range step; besides Shoot it would end any other coroutine on this
            // alien.
            StopAllCoroutines();
            isFoundTarget = false;
            if (Random.Range(0, 10000) % 113 == 0)
            {
                LeanTween.cancel(gameObject);
                float angle = Random.Range(0, 360);
                Vector3 target = transform.localPosition;
                target += Quaternion.AngleAxis(angle, Vector3.back) * (new Vector2(0, -0.5f));
                LeanTween.rotateZ(gameObject, Quaternion.AngleAxis(angle, Vector3.back).eulerAngles.z, 0.5f);
                LeanTween.moveLocal(gameObject, target, 2f/spd);
            }
        }
    }
}
