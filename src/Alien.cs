/*
 * Shared behaviour for every alien type: damage reactions, death, loot drops, contact attacks and
 * the spinning contact-area marker. Each damage handler (slice, burn, shot, freeze) spends a life,
 * plays a sound whose volume depends on distance to the player, and sprays blood. Reaching zero
 * lives leads to AlienDead, which scatters pieces, rolls drops, adds score and ends in
 * AlienDestroy. Subclasses drive movement in FixedUpdate through isFoundTarget and isFreezed and
 * call ShowArea/HideArea. OnTriggerEnter2D routes player contact into ContactAttack, which
 * subclasses override.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class Alien : DynamicObject
{
    public int life = 2;
    /// <summary>
    /// Burn ticks absorbed before a burn costs a life. Only the first countdown uses this value,
    /// because every later one restarts at 3.
    /// </summary>
    public int burnShell = 30;
    public GameObject contactArea;
    public float spd = 1.0f;
    public float alertRange = 3.0f;
    public int score = 1;
    /// <summary>
    /// Multiplies the drop divisors in AlienDead, so larger values make drops rarer; values of 0 or
    /// less are raised to 0.01.
    /// </summary>
    public float dropDifficulty = 1.0f;

    /// <summary>
    /// Set by subclasses when the player first comes within alertRange, so the one-time scream and
    /// attack start fire once per approach.
    /// </summary>
    protected bool isFoundTarget;
    /// <summary>
    /// Set by BeenFreeze. Subclass FixedUpdate stops while it is true, and ContactAttack then kills
    /// the alien.
    /// </summary>
    protected bool isFreezed;

    public virtual void BeenSliced()
    {
        life--;

        God.audioMgr.PlaySfx(God.gm.sfxAlienShot, "pitch", 1.0f, "volume", 1.0f);

        // The bound is re-rolled at every check: i of 0 to 2 always pass and i of 3 passes only on
        // a roll of 4, so this runs 3 or 4 times.
        for (int i = 0; i < Random.Range(3, 5); i++)
        {
            AlienBlood bloodObj = Instantiate(God.pp.alienBlood).GetComponent<AlienBlood>();
            bloodObj.transform.position = transform.position;
        }

        if (life <= 0)
        {
            AlienDead();
            return;
        }
    }

    public virtual void BeenBurn()
    {
        burnShell--;

        if (burnShell <= 0)
        {
            // Volume falls off with distance: at 3 units the rate is 0.5, giving volume 0.625.
            // From 6 units on, the rate clamps to 0 and volume stays at 0.25.
            float distanceRate = 1.0f - Vector2.Distance(transform.position, God.p1.transform.position)/6.0f;
            if (distanceRate < 0)
            {
                distanceRate = 0;
            }

            life--;

            God.audioMgr.PlaySfx(God.gm.sfxAlienShot, "pitch", 1.0f, "volume", 0.25f + distanceRate * 0.75f);

            for (int i = 0; i < Random.Range(3, 5); i++)
            {
                AlienBlood bloodObj = Instantiate(God.pp.alienBlood).GetComponent<AlienBlood>();
                bloodObj.transform.position = transform.position;
            }

            if (life <= 0)
            {
                AlienDead();
            }

            // After the first countdown, every third burn tick costs a life.
            burnShell = 3;
        }
    }

    public virtual void BeenShot()
    {
        float distanceRate = 1.0f - Vector2.Distance(transform.position, God.p1.transform.position)/6.0f;
        if (distanceRate < 0)
        {
            distanceRate = 0;
        }

        life--;

        God.audioMgr.PlaySfx(God.gm.sfxAlienShot, "pitch", 1.0f, "volume", 0.25f + distanceRate * 0.75f);

        for (int i = 0; i < Random.Range(3, 5); i++)
        {
            AlienBlood bloodObj = Instantiate(God.pp.alienBlood).GetComponent<AlienBlood>();
            bloodObj.transform.position = transform.position;
        }

        if (life <= 0)
        {
            AlienDead();
            return;
        }
    }

    public virtual void BeenFreeze()
    {
        float distanceRate = 1.0f - Vector2.Distance(transform.position, God.p1.transform.position)/6.0f;
        if (distanceRate < 0)
        {
            distanceRate = 0;
        }

        life--;

        God.audioMgr.PlaySfx(God.gm.sfxAlienFreeze, "pitch", 1.0f, "volume", 0.25f + distanceRate * 0.75f);

        for (int i = 0; i < Random.Range(3, 5); i++)
        {
            AlienBlood bloodObj = Instantiate(God.pp.alienBlood).GetComponent<AlienBlood>();
            bloodObj.transform.position = transform.position;
        }

        SpriteRenderer[] sps = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sp in sps)
        {
            // Adds a random shift to the green channel so each frozen sprite gets a slightly
            // different tint.
            sp.color = OGUtil.HexToColor("51A1FFFF") + new Color(0, Random.Range(-0.25f, 0.25f), 0);
        }
        isFreezed = true;

        Animator anim = GetComponent<Animator>();
        if (anim != null)
        {
            anim.enabled = false;
        }

        // Stopping the area spin, this object's tweens and all coroutines halts any wander,
        // shooting or attack sequence a subclass had running.
        HideArea();
        LeanTween.cancel(gameObject);
        StopAllCoroutines();
        // The freeze is applied before the life check, so an alien that survives stays frozen
        // until it is touched or hit again.
        if (life <= 0)
        {
            AlienDead();
            return;
        }
    }

    public void Explode()
    {
        for (int i = 0; i < Random.Range(2, 4); i++)
        {
            AlienBlood bloodObj = Instantiate(God.pp.alienBlood).GetComponent<AlienBlood>();
            bloodObj.transform.position = transform.position;
        }

        for (int i = 0; i < Random.Range(2, 5); i++)
        {
            AlienPiece alienPiece = Instantiate(God.pp.alienPiece).GetComponent<AlienPiece>();
            alienPiece.transform.position = transform.position;
        }

        DestroySelf();
    }

    private void AlienDead()
    {
        float distanceRate = 1.0f - Vector2.Distance(transform.position, God.p1.transform.position)/6.0f;
        if (distanceRate < 0)
        {
            distanceRate = 0;
        }
        God.audioMgr.PlaySfx(God.gm.sfxAlienCrush, "pitch", 1.0f, "volume", 0.25f + distanceRate * 0.75f);

        for (int i = 0; i < Random.Range(3, 6); i++)
        {
            AlienBlood bloodObj = Instantiate(God.pp.alienBlood).GetComponent<AlienBlood>();
            bloodObj.transform.position = transform.position;
        }

        for (int i = 0; i < Random.Range(3, 8); i++)
        {
            AlienPiece alienPiece = Instantiate(God.pp.alienPiece).GetComponent<AlienPiece>();
            alienPiece.transform.position = transform.position;
        }

        // Keeps the divisors from collapsing to zero for non-positive settings. At 0.01 every
        // divisor truncates to 0 or 1, the ternaries turn them into 1, and every drop spawns.
        if (dropDifficulty <= 0)
        {
            dropDifficulty = 0.01f;
        }

        // Each drop has roughly a 1-in-(factor x dropDifficulty) chance: with 1.0, power 1/100, aid
        // kit 1/20, ammo 1/5, gears 1/50.
        int difficulty = (int)(100f * dropDifficulty);
        if (Random.Range(0, 1000000) % (difficulty < 1 ? 1 : difficulty) == 0)
        {
            Power power = Instantiate(God.pp.power).GetComponent<Power>();
            power.transform.position = transform.position;
        }

        difficulty = (int)(20f * dropDifficulty);
        if (Random.Range(0, 1000000) % (difficulty < 1 ? 1 : difficulty) == 0)
        {
            FirstAidKit firstAidKit = Instantiate(God.pp.firstAidKit).GetComponent<FirstAidKit>();
            firstAidKit.transform.position = transform.position;
        }

        difficulty = (int)(5f * dropDifficulty);
        if (Random.Range(0, 1000000) % (difficulty < 1 ? 1 : difficulty) == 0)
        {
            Ammo ammo = Instantiate(God.pp.ammo).GetComponent<Ammo>();
            ammo.transform.position = transform.position;
        }

        difficulty = (int)(50f * dropDifficulty);
        if (Random.Range(0, 1000000) % (difficulty < 1 ? 1 : difficulty) == 0)
        {
            Gears gears = Instantiate(God.pp.gears).GetComponent<Gears>();
            gears.transform.position = transform.position;
        }

        // Only a kill through AlienDead grants score and drops; despawns and self-destructs go
        // straight to AlienDestroy.
        God.gm.AddScore(score);
        AlienDestroy();
    }

    /// <summary>
    /// Shared exit path: stops the area spin, asks the GameScene under God.gm to generate another
    /// alien, then calls DestroySelf.
    /// </summary>
    protected void AlienDestroy()
    {
        LeanTween.cancel(contactArea.gameObject);
        God.gm.GetComponentInChildren<GameScene>().GenerateAlien();
        DestroySelf();
    }

    void OnTriggerEnter2D(Collider2D coll)
	{
        if ( null != coll.gameObject.GetComponent<Player>())
		{
            ContactAttack();
        }
    }

    protected void ShowArea()
    {
        contactArea.SetActive(true);
        // Loop count -1 keeps the 4-second spin repeating until HideArea cancels it.
        LeanTween.rotateAroundLocal(contactArea.gameObject, Vector3.forward, 360, 4.0f).setLoopClamp().setLoopCount(-1);
    }

    protected void HideArea()
    {
        // Only cancels and hides when the area is shown, so subclasses can call this every physics
        // step.
        if (contactArea.activeInHierarchy == true)
        {
            LeanTween.cancel(contactArea.gameObject);
            contactArea.SetActive(false);
        }
    }

    public virtual void ContactAttack()
    {
        // Touching a frozen alien kills it outright instead of letting it bite.
        if (isFreezed)
        {
            AlienDead();
            return;
        }

        God.audioMgr.PlaySfx(God.gm.sfxAlienBite, "pitch", 1.0f, "volume", 0.85f);

        // Vector2.Angle is unsigned (0–180), so the sign is flipped when the player is to the
        // right. For a player directly right the angle becomes -90, and rotating down by it about
        // Vector3.back points the alien's down at the player.
        float angle = Vector2.Angle(Vector2.down, God.p1.transform.position - transform.position);
        if (transform.position.x < God.p1.transform.position.x)
        {
            angle = angle * -1;
        }
        transform.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
        // Subtracting the rotated down vector pushes the alien 0.15 units away from the player
        // after the bite.
        transform.localPosition -= Quaternion.AngleAxis(angle, Vector3.back) * (new Vector2(0, -0.15f));

        // The divisor is 2 or 3, so a bite hurts roughly half or a third of the time.
        if (Random.Range(0, 10000) % Random.Range(2, 4) == 0)
        {
            God.p1.Damage(1);
        }
    }
}
