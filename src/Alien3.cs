/*
 * Suicide bomber. It chases like Alien1 but stops at 0.45 units, matching its blast radius. On
 * contact (unless frozen) it starts Attack, which sets isAttacking to freeze movement, flashes the
 * body for a second, then bursts into acid splashes and pieces. It damages the player if still
 * within 0.45 units and removes itself through AlienDestroy. Past 8 units it despawns, and out of
 * range it wanders like the other aliens.
 */
using System.Collections;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class Alien3 : Alien
{
    public GameObject body;
    /// <summary>
    /// Once set, FixedUpdate stops steering so the alien holds position during the countdown.
    /// </summary>
    bool isAttacking = false;

    public override void ContactAttack()
    {
        // A frozen alien defers to the base, which kills it through AlienDead instead of
        // exploding.
        if (isFreezed)
        {
            base.ContactAttack();
            return;
        }

        StartCoroutine(Attack());
    }

    IEnumerator Attack()
    {
        SpriteRenderer sp = body.GetComponent<SpriteRenderer>();
        isAttacking = true;
        // 0.1-second tweens ping-ponged 10 times flash the body between two colors as a warning,
        // running alongside the 1-second wait.
        LeanTween.value(gameObject, OGUtil.HexToColor("000000FF"), OGUtil.HexToColor("FFFFFFFF"), 0.1f)
            .setOnUpdate((Color val) => { sp.color = val; }).setLoopPingPong(10);
        yield return new WaitForSeconds(1f);
        // The bounds are re-rolled at each check, so this yields 3 to 5 acid splashes and the next
        // loop 3 to 7 pieces.
        for (int i = 0; i < Random.Range(3, 6); i++)
        {
            AcidExplode explode = Instantiate(God.pp.acidExplode).GetComponent<AcidExplode>();
            explode.transform.position = transform.position;
        }

        for (int i = 0; i < Random.Range(3, 8); i++)
        {
            AlienPiece alienPiece = Instantiate(God.pp.alienPiece).GetComponent<AlienPiece>();
            alienPiece.transform.position = transform.position;
        }
        God.audioMgr.PlaySfx(God.gm.sfxExplode, "pitch", 1.0f, "volume", 0.65f);
        God.audioMgr.PlaySfx(God.gm.sfxAcid, "pitch", 1.0f, "volume", 0.65f);

        // Damage depends on distance at the moment of the blast, so a player who moved away during
        // the 1-second flash takes none.
        if (Vector2.Distance(transform.position, God.p1.transform.position) < 0.45f)
        {
            God.p1.Damage(1);
        }
        // Ends through AlienDestroy, not AlienDead, so a self-destruct grants no score and rolls
        // no drops.
        AlienDestroy();
    }

    void FixedUpdate()
    {
        // isAttacking comes first, so nothing, not even the 8-unit despawn, interrupts the
        // countdown.
        if (isAttacking || God.p1.life <= 0 || isFreezed)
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
                God.audioMgr.PlaySfx(God.gm.sfxAlienScream, "pitch", Random.Range(0.95f, 1.05f), "volume", 0.45f);
                isFoundTarget = true;
                ShowArea();
            }
            LeanTween.cancel(gameObject);
            if (Vector2.Distance(transform.position, God.p1.transform.position) > 1)
            {
                float angle = Vector2.Angle(Vector2.down, God.p1.transform.position - transform.position);
                if (transform.position.x < God.p1.transform.position.x)
                {
                    angle = angle * -1;
                }
                transform.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
                transform.localPosition += Quaternion.AngleAxis(angle, Vector3.back) * (new Vector2(0, -0.01f * spd));
            }
            else if (Vector2.Distance(transform.position, God.p1.transform.position) > 0.45f)
            {
                float angle = Vector2.Angle(Vector2.down, God.p1.transform.position - transform.position);
                if (transform.position.x < God.p1.transform.position.x)
                {
                    angle = angle * -1;
                }
                transform.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
                transform.localPosition += Quaternion.AngleAxis(angle, Vector3.back) * (new Vector2(0, -0.005f * spd));
            }
        }
        else
        {
            HideArea();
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
