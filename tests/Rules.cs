/*
 * Tests the game's rules by driving a Unity scene through a text harness. Each test first resets
 * the scene with Play.Arena or Play.Start, then sends menu and action commands through Play.Run
 * and moves the simulation forward with SceneManager.Step or Advance. It then checks the shared
 * static state reached through God (player, game manager, data store) and the sound log. That
 * state is static and shared across tests, so every test resets it before acting, and setup runs
 * in a fixed order: reset, unlock, equip, act, assert.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Rules
{
    /// <summary>
    /// The cases show a starting magazine of 30. The knife spends nothing. The pistol and
    /// flamethrower spend one bullet per shot and the shotgun two, and the ammo power-up reduces
    /// the spend. For example, the shotgun with no power-up fires 2 shots at 2 bullets each, so 30
    /// - 4 = 26, while under ammo the result is 28.
    /// </summary>
    [Theory]
    [InlineData("pistol", "none", 3, 27)]
    [InlineData("pistol", "ammo", 3, 29)]
    [InlineData("shotgun", "none", 2, 26)]
    [InlineData("shotgun", "ammo", 2, 28)]
    [InlineData("flamethrower", "none", 3, 27)]
    [InlineData("flamethrower", "ammo", 3, 29)]
    [InlineData("knife", "none", 3, 30)]
    public void Bullets_spent_per_weapon_and_power_up(string weapon, string power, int shots, int left)
    {
        Play.Arena();
        Play.UnlockAll();
        Play.Run("weapons", "equip " + weapon, "powerups", "equip " + power);
        // Each shot is followed by half a second of simulated time, so every fire command resolves
        // before the next one.
        for (int i = 0; i < shots; i++) Play.Run("fire", "wait 0.5");
        Assert.Equal(left, God.p1.bulletCount);
        // The status line must show the same count as the field, in the form "bullets N |".
        Assert.Contains("bullets " + left + " |", Commands.Status());
    }

    [Fact]
    public void Machine_gun_toggles_and_spends_one_bullet_per_pair_of_shots()
    {
        // Each power-up runs against a freshly reset arena, so the two passes share no bullets.
        foreach (string power in new[] { "none", "ammo" })
        {
            Play.Arena();
            Play.UnlockAll();
            Play.Run("weapons", "equip machinegun", "powerups", "equip " + power);
            // The log is read and discarded so that the next Taken call returns only the sounds
            // from this burst.
            Play.Taken();
            // The first fire switches the machine gun on and the second, two seconds later,
            // switches it off. Shots are then counted from their sound lines.
            Play.Run("fire", "wait 2", "fire");
            int shots = Regex.Matches(Play.Taken(), "♪ sfxMachineGunFire").Count;
            // The range allows for frame timing rather than a fixed rate.
            Assert.InRange(shots, 12, 24);
            // Integer division rounds down: 17 shots cost 17 / 2 = 8 (22 left) without ammo, or 17
            // / 4 = 4 (26 left) with it.
            Assert.Equal(30 - shots / (power == "ammo" ? 4 : 2), God.p1.bulletCount);
            Play.Run("wait 1");
            // After the second fire, no further shots may sound during the next second.
            Assert.DoesNotContain("sfxMachineGunFire", Play.Taken());
        }
    }

    [Fact]
    public void Shotgun_clicks_below_two_bullets_even_under_ammo()
    {
        Play.Arena();
        Play.UnlockAll();
        // One pistol shot spends 1 bullet, leaving 29. Then 14 shotgun shots at 2 each leave 29 -
        // 28 = 1.
        Play.Run("fire", "wait 0.2", "weapons", "equip shotgun");
        for (int i = 0; i < 14; i++) Play.Run("fire", "wait 0.5");
        Assert.Equal(1, God.p1.bulletCount);
        // With a single bullet, the shotgun must only click, whether or not ammo is equipped.
        foreach (string power in new[] { "none", "ammo" })
        {
            Play.Run("powerups", "equip " + power);
            Play.Taken();
            Play.Run("fire", "wait 0.5");
            Assert.Equal(1, God.p1.bulletCount);
            Assert.Contains("♪ sfxPullTrigger", Play.Taken());
        }
    }

    [Fact]
    public void Flamethrower_with_no_bullets_only_clicks()
    {
        Play.Arena();
        Play.UnlockAll();
        Play.Run("weapons", "equip flamethrower");
        // The count is set directly rather than emptied by firing.
        God.p1.bulletCount = 0;
        Play.Taken();
        Play.Run("fire");
        Assert.Contains("♪ sfxPullTrigger", Play.Taken());
        // No Flame object may appear in the dynamic bag, so an empty flamethrower produces nothing
        // beyond the trigger sound.
        Assert.Empty(Play.Game.dynamicBag.GetComponentsInChildren<Flame>());
    }

    [Fact]
    public void Monitor_shows_life_thresholds()
    {
        Play.Start();
        Play.Run("start");
        // Life starts at 5, and each hit lowers it by one: 4 is HEALTHY, 3 WEAK, 2 and 1 DANGER,
        // and 0 DEAD.
        string[] shown = { "HEALTHY", "WEAK", "DANGER", "DANGER", "DEAD" };
        for (int i = 0; i < shown.Length; i++)
        {
            God.p1.Damage(1);
            Assert.Equal(4 - i, God.p1.life);
            Assert.Equal(shown[i], Play.Game.ecg.statusText.text);
        }
    }

    [Fact]
    public void Recover_never_goes_above_five()
    {
        Play.Start();
        Play.Run("start");
        God.p1.Damage(1);
        God.p1.Damage(1);
        // Life goes from 3, plus 3, to 6 and is capped at 5, so the monitor returns to HEALTHY.
        Play.Game.Recover(3);
        Assert.Equal(5, God.p1.life);
        Assert.Equal("HEALTHY", Play.Game.ecg.statusText.text);
    }

    [Fact]
    public void Drops_roll_against_dropDifficulty()
    {
        // A tiny difficulty must drop exactly one of each of the four pickups, and a huge one must
        // drop none.
        foreach (var (difficulty, drops) in new[] { (0.01f, 1), (10000f, 0) })
        {
            Play.Arena();
            Alien a = Play.Spawn<Alien1>(God.pp.alien1, 4, 4);
            a.dropDifficulty = difficulty;
            a.BeenShot();
            a.BeenShot();
            // Drops are only counted after one simulation step has run.
            SceneManager.Step();
            GameObject bag = Play.Game.dynamicBag;
            Assert.Equal(drops, bag.GetComponentsInChildren<Power>().Length);
            Assert.Equal(drops, bag.GetComponentsInChildren<FirstAidKit>().Length);
            Assert.Equal(drops, bag.GetComponentsInChildren<Ammo>().Length);
            Assert.Equal(drops, bag.GetComponentsInChildren<Gears>().Length);
        }
    }

    [Fact]
    public void Burning_costs_life_after_burnShell_hits_then_every_three()
    {
        Play.Arena();
        Alien a = Play.Spawn<Alien1>(God.pp.alien1, 4, 4);
        // The loop applies burnShell - 1 burns, and the alien must still have 2 life. The
        // burnShell-th burn then takes one life, and after that only every third burn does.
        for (int i = a.burnShell; i > 1; i--) a.BeenBurn();
        Assert.Equal(2, a.life);
        a.BeenBurn();
        Assert.Equal(1, a.life);
        a.BeenBurn();
        a.BeenBurn();
        Assert.Equal(1, a.life);
        a.BeenBurn();
        Assert.Equal(0, a.life);
        // Killing the alien by burning awards 5 points.
        Assert.Equal(5, God.gm.curScore);
    }

    [Fact]
    public void Frozen_alien_dies_on_contact_with_the_player()
    {
        Play.Arena();
        Alien a = Play.Spawn<Alien1>(God.pp.alien1, 4, 4);
        a.BeenFreeze();
        Assert.Equal(1, a.life);
        // The alien is placed 0.3 units above the player, and one step must register the contact.
        a.transform.position = God.p1.transform.position + new Vector3(0, 0.3f, 0);
        SceneManager.Step();
        Assert.False(a.gameObject.activeInHierarchy);
        Assert.Equal(5, God.gm.curScore);
        // The frozen alien dies on contact without costing the player any life.
        Assert.Equal(5, God.p1.life);
    }

    [Fact]
    public void Alien4_is_unhurt_while_its_shell_is_closed()
    {
        Play.Arena();
        // The alien spawns at 4 life. With its shell closed, shots, slicing, freezing and thirty
        // burns leave that unchanged.
        Alien4 a = Play.Spawn<Alien4>(God.pp.alien4, 0, 2.5f);
        SceneManager.Step();
        a.BeenShot();
        a.BeenSliced();
        a.BeenFreeze();
        for (int i = 0; i < 30; i++) a.BeenBurn();
        Assert.Equal(4, a.life);
        // After 4.5 seconds a single shot takes one life.
        SceneManager.Advance(4.5f);
        a.BeenShot();
        Assert.Equal(3, a.life);
    }

    [Fact]
    public void Burster_hurts_only_a_player_still_within_reach_when_it_bursts()
    {
        foreach (var (stepBack, life) in new[] { (false, 4), (true, 5) })
        {
            Play.Arena();
            Alien3 a = Play.Spawn<Alien3>(God.pp.alien3, 0, 2.2f);
            // The loop steps until the burster comes within 0.45 units of the player, with a cap
            // of 500 steps so it cannot run forever.
            for (int i = 0; i < 500 && Vector2.Distance(a.transform.position, God.p1.transform.position) >= 0.45f; i++)
                SceneManager.Step();
            // Turning around and walking takes the player out of reach before the burst.
            if (stepBack) Play.Run("turn 180", "walk");
            // The burster must be gone after 1.5 seconds in both cases. Only the player who stayed
            // in reach loses a life.
            SceneManager.Advance(1.5f);
            Assert.False(a.gameObject.activeInHierarchy);
            Assert.Equal(life, God.p1.life);
        }
    }

    /// <summary>
    /// Returns the ids of the weapons whose unlock flag is set, in a fixed order. The callers sort
    /// the result, so that order does not matter.
    /// </summary>
    static string[] Unlocked(WeaponStore s) =>
        new[] { (s.isShotgunUnlocked, God.WEP_SHOTGUN), (s.isFlameThrowerUnlocked, God.WEP_FLAMETHROWER),
            (s.isMachineGunUnlocked, God.WEP_MACHINEGUN) }.Where(u => u.Item1).Select(u => u.Item2).ToArray();

    /// <summary>
    /// Does the same for power-ups, covering all four flags.
    /// </summary>
    static string[] Unlocked(PowerUpStore s) =>
        new[] { (s.isPierceUnlocked, God.POW_PIERCE), (s.isScatterUnlocked, God.POW_SCATTER),
            (s.isAmmoUnlocked, God.POW_AMMO), (s.isFreezeUnlocked, God.POW_FREEZE) }.Where(u => u.Item1).Select(u => u.Item2).ToArray();

    [Fact]
    public void Gears_give_the_first_locked_weapon_when_the_rolled_one_is_unlocked()
    {
        // seed 1 rolls the shotgun, seed 6 the flamethrower
        foreach (var (have, seed, next) in new[] {
            (new[] { God.WEP_SHOTGUN }, 1, God.WEP_FLAMETHROWER),
            (new[] { God.WEP_FLAMETHROWER }, 6, God.WEP_SHOTGUN),
            (new[] { God.WEP_SHOTGUN, God.WEP_FLAMETHROWER }, 6, God.WEP_MACHINEGUN) })
        {
            // The seed picks the rolled weapon. When that weapon is already owned, exactly the
            // expected next one must be added.
            Play.Arena();
            foreach (string w in have) Play.Game.UnlockWeapon(w);
            Play.Touch(God.pp.gears, seed);
            Assert.Equal(have.Append(next).OrderBy(n => n), Unlocked(Play.Game.weaponStore).OrderBy(n => n));
        }
    }

    [Fact]
    public void Power_gives_the_first_locked_power_up_when_the_rolled_one_is_unlocked()
    {
        // seed 1 rolls pierce, 4 scatter, 7 ammo
        foreach (var (have, seed, next) in new[] {
            (new[] { God.POW_PIERCE }, 1, God.POW_SCATTER),
            (new[] { God.POW_SCATTER }, 4, God.POW_PIERCE),
            (new[] { God.POW_PIERCE, God.POW_SCATTER }, 4, God.POW_AMMO),
            (new[] { God.POW_PIERCE, God.POW_SCATTER, God.POW_AMMO }, 7, God.POW_FREEZE) })
        {
            // If the rolled power-up is owned, the first locked one in the order pierce, scatter,
            // ammo, freeze is granted instead.
            Play.Arena();
            foreach (string p in have) Play.Game.UnlockPowerUp(p);
            Play.Touch(God.pp.power, seed);
            Assert.Equal(have.Append(next).OrderBy(n => n), Unlocked(Play.Game.powerUpStore).OrderBy(n => n));
        }
    }

    [Fact]
    public void Power_pickup_stays_while_a_power_up_is_locked()
    {
        Play.Arena();
        Play.Game.UnlockPowerUp(God.POW_PIERCE);
        Play.Game.UnlockPowerUp(God.POW_SCATTER);
        Power p = Play.Spawn<Power>(God.pp.power, 2, 2);
        // While a power-up is still locked, the pickup must survive 1.2 seconds.
        SceneManager.Advance(1.2f);
        Assert.True(p.gameObject.activeInHierarchy);
        p.transform.position = God.p1.transform.position;
        SceneManager.Step();
        // Touching the pickup unlocks a third power-up.
        Assert.Equal(3, Unlocked(Play.Game.powerUpStore).Length);
        Play.UnlockAll();
        p = Play.Spawn<Power>(God.pp.power, 2, 2);
        SceneManager.Step();
        // Once every power-up is unlocked, a new pickup disappears after one step.
        Assert.False(p.gameObject.activeInHierarchy);
    }

    [Fact]
    public void UpdatePowerUp_leaves_an_unknown_name_alone()
    {
        Play.Start();
        Play.Run("start");
        Play.Game.UnlockPowerUp(God.POW_PIERCE);
        Play.Run("powerups", "equip pierce");
        // An unknown name must change neither the equipped power-up, its label nor its icon.
        God.p1.UpdatePowerUp("Laser");
        Assert.Equal(God.POW_PIERCE, God.p1.curPowerUp);
        Assert.Equal("Pierce", Play.Game.powerUpText.text);
        Assert.Equal("pierceIcon", Play.Game.powerUpImage.sprite.name);
    }

    [Fact]
    public void Datastore_ignores_another_schema_and_an_unreadable_file()
    {
        Play.Start();
        // Turning sound off writes gamedb.json with schema version 1, and a restart in the same
        // folder reads it back.
        Play.Run("sound");
        string file = Path.Combine(Play.Dir, "gamedb.json");
        string saved = File.ReadAllText(file);
        Assert.Contains("\"schemaVersion\":1", saved);
        Play.Start(sameFolder: true);
        Assert.False(God.ds.GameDb.soundEnabled);
        // A file with another schema version, or one that is not JSON, must be ignored. Sound then
        // reverts to on and the game opens on the first help page.
        foreach (string text in new[] { saved.Replace("\"schemaVersion\":1", "\"schemaVersion\":2"), "{ not json" })
        {
            File.WriteAllText(file, text);
            Play.Start(sameFolder: true);
            Assert.True(God.ds.GameDb.soundEnabled);
            Assert.StartsWith("home+help page 1 |", Commands.Status());
        }
    }

    [Fact]
    public void HexToColor_reads_RRGGBBAA()
    {
        // Each pair of hex digits is divided by 255: 0x51 = 81 gives 0.318, 0xA1 = 161 gives
        // 0.631, and 0xFF gives 1.
        Color c = OGUtil.HexToColor("51A1FFFF");
        Assert.Equal(0.318f, c.r, 0.001f);
        Assert.Equal(0.631f, c.g, 0.001f);
        Assert.Equal(1f, c.b, 0.001f);
        Assert.Equal(1f, c.a, 0.001f);
    }

    [Fact]
    public void Going_home_twice_leaves_one_looping_background_effect()
    {
        Play.Start();
        // Each round starts a game, dies and returns home, and it is done twice.
        for (int i = 0; i < 2; i++)
        {
            Play.Run("start");
            Play.Die();
            Play.Run("home");
        }
        // Exactly one source may be playing the background effect, and the log may show it
        // starting only once.
        Assert.Single(God.audioMgr.GetComponentsInChildren<AudioSource>(), s => s.clip == God.gm.sfxBGEffect && s.isPlaying);
        Assert.Single(Regex.Matches(Play.Log.ToString(), "♪ sfxBGEffect"));
    }

    [Fact]
    public void Sound_off_starts_no_effect()
    {
        Play.Start();
        Play.Run("sound");
        Play.Taken();
        Play.Run("start", "fire", "walk", "wait 1");
        Play.Die();
        Play.Run("home");
        // With sound off, every sound line is forbidden except those starting with "♪ sfxBGM",
        // which the check leaves out.
        Assert.DoesNotContain(Play.Taken().Split('\n'), l => l.StartsWith("♪") && !l.StartsWith("♪ sfxBGM"));
    }
}
