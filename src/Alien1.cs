/*
 * Melee chaser driven per physics step. Past 8 units from the player it despawns through
 * AlienDestroy. Inside alertRange it screams once, shows its contact area and walks toward the
 * player, slowing when close and stopping inside 0.4 units. Otherwise it hides the area, clears
 * isFoundTarget and now and then wanders a short random hop with LeanTween.
 */
using UnityEngine;

public class Alien1 : Alien
{
    // Update is called once per frame
    void FixedUpdate()
    {
        if (God.p1.life <= 0 || isFreezed)
        {
            return;
        }

        // Despawning goes through AlienDestroy, which also requests a replacement alien.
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
            // Steps 0.01×spd per physics step while over 1 unit away, then 0.005×spd down to 0.4
            // units, where it stops so the bite trigger can do the rest.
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
            else if (Vector2.Distance(transform.position, God.p1.transform.position) > 0.4f)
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

            // 89 of the 10000 possible rolls are multiples of 113, so a wander starts on under 1%
            // of steps. It turns to a whole-degree heading and moves 0.5 units over 2/spd seconds.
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
