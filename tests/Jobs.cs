/*
 * Drives the game through the Play helpers and the text commands behind Commands.Run, then checks
 * the status line, the captured console log and the game's objects. Each fact starts from
 * Play.Start or Play.Arena, which rebuild the scene with Random seeded to 1 and, unless sameFolder
 * is set, a new save folder, so facts share no saved data and their rolls repeat. Parallel runs
 * are turned off for the assembly because the scene, the log writer and Random are static. Status
 * strings are fields joined by " | ", so facts match a prefix or a single field.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Jobs
{
    [Fact]
    public void Start_wakes_the_game_on_the_home_screen()
    {
        // Play.Start wakes the scene and steps once, so the log checks below cover only what
        // happens on waking.
        Play.Start();
        string log = Play.Log.ToString();
        Assert.StartsWith("home", Commands.Status());
        Assert.Contains("authenticate OK", log);
        Assert.Contains("OGNativeHelper", log);
        Assert.Contains("♪ sfxBGM", log);
        Assert.Contains("Banner ad", log);
        Assert.True(God.audioMgr.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void How_to_play_shows_on_first_start_and_pages_through()
    {
        // A new save folder means help was never read, so the first start opens page 1 and marks
        // it read at once.
        Play.Start();
        Assert.StartsWith("home+help page 1 |", Commands.Status());
        Assert.True(God.ds.GameDb.isReadHelp);
        // prev on the first page stays there; from page 2, two more next commands leave help, and
        // the help command reopens page 1.
        Assert.StartsWith("home+help page 1 |", Play.Run("prev"));
        Assert.StartsWith("home+help page 2 |", Play.Run("next"));
        Assert.StartsWith("home |", Play.Run("next", "next"));
        Assert.StartsWith("home+help page 1 |", Play.Run("help"));
    }

    [Fact]
    public void Music_switch_stops_the_music_and_sound_switch_flips()
    {
        Play.Start();
        AudioSource music = God.audioMgr.GetComponent<AudioSource>();
        // The music switch stops and restarts the AudioSource itself as well as flipping the saved
        // flag.
        Assert.Contains("music OFF", Play.Run("music"));
        Assert.False(music.isPlaying);
        Assert.False(God.ds.GameDb.musicEnabled);
        Assert.Contains("music ON", Play.Run("music"));
        Assert.True(music.isPlaying);
        Assert.Contains("sound OFF", Play.Run("sound"));
        Assert.False(God.ds.GameDb.soundEnabled);
    }

    [Fact]
    public void Finished_game_reports_its_score_to_the_leaderboard()
    {
        // Play.Kill scores 5 and Play.Die ends the run, which sends the report; Taken returns
        // everything logged since Start and clears it, so the leaderboard line is looked for only
        // in what the last two commands logged.
        Play.Start();
        Play.Run("start");
        Play.Kill();
        Play.Die();
        Assert.Contains("report score ok: 5", Play.Taken());
        Play.Run("home", "leaderboard");
        Assert.Contains("Leaderboard walkalone_highscore: ", Play.Taken());
    }

    [Fact]
    public void Start_opens_a_fresh_game()
    {
        Play.Start();
        string status = Play.Run("start");
        // A new game has 30 bullets, the pistol, no power-up and 5 life, shown as HEALTHY.
        Assert.StartsWith("game | score 0 | life HEALTHY | bullets 30 | weapon pistolIcon | power-up None |", status);
        Assert.Equal(5, God.p1.life);
        Vector3 me = God.p1.transform.position;
        Alien[] aliens = Play.Game.dynamicBag.GetComponentsInChildren<Alien>();
        Dust[] dust = Play.Game.dynamicBag.GetComponentsInChildren<Dust>();
        Assert.Equal(8, aliens.Length);
        Assert.Equal(20, dust.Length);
        // Starting aliens sit between their own alertRange and 8 units from the player, and dust
        // within 5 units.
        Assert.All(aliens, a => Assert.InRange(Vector3.Distance(a.transform.position, me), a.alertRange, 8f));
        Assert.All(dust, d => Assert.InRange(Vector3.Distance(d.transform.position, me), 0f, 5f));
    }

    [Fact]
    public void Controls_turn_walk_fire_and_click_when_empty()
    {
        Play.Start();
        // turn 90 runs before Taken clears the log, so the sfxWalk check sees only what walking
        // logged.
        Play.Run("start", "turn 90");
        Play.Taken();
        Play.Run("walk", "wait 2", "halt", "wait 0.5");
        Vector3 stop = God.p1.transform.position;
        // Two seconds of walking after a 90-degree turn must end 1.5 to 3 units toward negative x
        // with y near 0; the position is read half a second after halt, and a further second must
        // leave x unchanged.
        Assert.InRange(stop.x, -3f, -1.5f);
        Assert.InRange(stop.y, -0.01f, 0.01f);
        Assert.Contains("♪ sfxWalk", Play.Taken());
        Play.Run("wait 1");
        Assert.Equal(stop.x, God.p1.transform.position.x);
        // From 30 bullets, the first fire leaves 29, 29 more fires 0.1 s apart empty the gun, and
        // the fire after that only plays the empty-trigger sound.
        Assert.Contains("bullets 29 |", Play.Run("fire"));
        for (int i = 0; i < 29; i++) Play.Run("wait 0.1", "fire");
        Assert.Equal(0, God.p1.bulletCount);
        Play.Run("wait 0.2");
        Play.Taken();
        Play.Run("fire");
        Assert.Contains("♪ sfxPullTrigger", Play.Taken());
    }

    [Fact]
    public void Each_weapon_kills_an_alien_in_front()
    {
        Play.Arena();
        Play.UnlockAll();
        int kills = 0;
        foreach (string w in new[] { "pistol", "shotgun", "flamethrower", "machinegun", "knife" })
        {
            Play.Run("weapons", "equip " + w);
            // The knife's alien stands 0.8 units ahead instead of 1; each kill adds 5, so after
            // the nth weapon the score is 5n, and only the knife must leave bulletCount unchanged.
            Alien a = Play.Spawn<Alien>(God.pp.alien1, 0, w == "knife" ? 0.8f : 1f);
            int bullets = God.p1.bulletCount;
            // The machine gun gets two fire commands a second apart; every other weapon fires up
            // to 8 times, half a second apart, stopping once the alien is gone.
            if (w == "machinegun")
                Play.Run("fire", "wait 1", "fire");
            else
                for (int i = 0; i < 8 && a.gameObject.activeInHierarchy; i++) Play.Run("fire", "wait 0.5");
            Assert.Equal(5 * ++kills, God.gm.curScore);
            Assert.False(a.gameObject.activeInHierarchy, w);
            if (w == "knife") Assert.Equal(bullets, God.p1.bulletCount);
            else Assert.True(God.p1.bulletCount < bullets, w);
        }
    }

    [Fact]
    public void Aliens_notice_chase_and_hurt_the_player()
    {
        Play.Arena();
        // The chaser starts 2.5 units to the right; after 3.5 s it must be 0.5 to 1.5 units away
        // with its contact area on, and life 4 means exactly one hit from 5.
        Alien1 chaser = Play.Spawn<Alien1>(God.pp.alien1, 2.5f, 0);
        Play.Spawn<Alien2>(God.pp.alien2, 0, -2);
        SceneManager.Advance(3.5f);
        Assert.True(chaser.contactArea.activeSelf);
        Assert.InRange(chaser.transform.position.x, 0.5f, 1.5f);
        Assert.Equal(4, God.p1.life);
    }

    [Fact]
    public void Killed_alien_adds_points_and_is_replaced()
    {
        Play.Arena();
        Play.Kill();
        Assert.Contains("score 5 |", Commands.Status());
        Alien next = Assert.Single(Play.Game.dynamicBag.GetComponentsInChildren<Alien>());
        // The replacement alien appears no closer to the player than its own alertRange.
        Assert.True(Vector3.Distance(next.transform.position, God.p1.transform.position) >= next.alertRange);
    }

    [Fact]
    public void Pickups_give_bullets_life_and_unlocks()
    {
        Play.Arena();
        // Four hits take life from 5 to 1; ammo then lifts 30 bullets to 40, and the kit brings
        // life to 4, shown again as HEALTHY.
        for (int i = 0; i < 4; i++) God.p1.Damage(1);
        Play.Touch(God.pp.ammo);
        Assert.Contains("bullets 40 |", Commands.Status());
        Play.Touch(God.pp.firstAidKit);
        Assert.Equal(4, God.p1.life);
        Assert.Contains("life HEALTHY |", Commands.Status());
        WeaponStore ws = Play.Game.weaponStore;
        PowerUpStore ps = Play.Game.powerUpStore;
        // Touch reseeds Random with 1 before the frame, so the unlock picked is the same on every
        // run; the checks only require that exactly one is unlocked.
        Play.Touch(God.pp.gears);
        Assert.Single(new[] { ws.isShotgunUnlocked, ws.isFlameThrowerUnlocked, ws.isMachineGunUnlocked }, true);
        Play.Touch(God.pp.power);
        Assert.Single(new[] { ps.isScatterUnlocked, ps.isPierceUnlocked, ps.isAmmoUnlocked, ps.isFreezeUnlocked }, true);
    }

    [Fact]
    public void Weapon_store_pauses_equips_and_resumes()
    {
        Play.Start();
        Play.Run("start");
        Play.Game.UnlockWeapon(God.WEP_SHOTGUN);
        Assert.StartsWith("game+weapon store | items knife pistol shotgun |", Play.Run("weapons"));
        // The store sets timeScale to 0, yet after wait 5 the info text for the unlock is still
        // showing.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("info Shotgun Unlocked |", Play.Run("wait 5"));
        Assert.StartsWith("game | ", Play.Run("equip shotgun"));
        Assert.Contains("weapon shotgunIcon |", Commands.Status());
        Assert.IsType<Shotgun>(God.p1.weapon);
        // Closing the store resumes time, and three seconds later the info text is back to -.
        Play.Run("weapons", "close", "wait 3");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("info - |", Commands.Status());
    }

    [Fact]
    public void Power_up_store_equips_a_power_up_that_changes_fire()
    {
        Play.Arena();
        Play.Game.UnlockPowerUp(God.POW_SCATTER);
        Assert.StartsWith("game+power-up store | items none scatter |", Play.Run("powerups"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("power-up Scatter |", Play.Run("equip scatter"));
        Assert.Equal(1f, Time.timeScale);
        Play.Run("fire");
        // Arena removed the starting aliens, and with scatter a single fire puts 3 bullets in the
        // dynamic bag.
        Assert.Equal(3, Play.Game.dynamicBag.GetComponentsInChildren<Bullet>().Length);
    }

    [Fact]
    public void Game_over_shows_the_score_and_a_new_high()
    {
        Play.Start();
        Play.Run("start");
        Play.Kill();
        Play.Die();
        // The first finished game sets best to 5 but is not flagged as a new high; the retry's 10
        // beats that best and is flagged.
        Assert.StartsWith("result | score 5 | best 5 | new high no", Commands.Status());
        Assert.Equal(5, God.ds.GameDb.highscore);
        Assert.Contains("Interstitial ad shown", Play.Log.ToString());
        // The result screen has cleared every alien from the dynamic bag.
        Assert.Empty(Play.Game.dynamicBag.GetComponentsInChildren<Alien>());
        Play.Run("retry");
        Play.Kill();
        Play.Kill();
        Play.Die();
        Assert.StartsWith("result | score 10 | best 10 | new high yes", Commands.Status());
    }

    [Fact]
    public void Result_screen_retries_goes_home_and_rewards_the_ad()
    {
        Play.Start();
        Play.Run("start");
        Play.Die();
        // retry restarts with 30 bullets, while the ad button restarts with 50 and unlocks only
        // the shotgun and scatter.
        Assert.Contains("ad button yes", Commands.Status());
        Assert.StartsWith("game | score 0 | life HEALTHY | bullets 30 |", Play.Run("retry"));
        Play.Die();
        Assert.StartsWith("home", Play.Run("home"));
        Play.Run("start");
        Play.Die();
        Assert.StartsWith("game | score 0 | life HEALTHY | bullets 50 |", Play.Run("ad"));
        WeaponStore ws = Play.Game.weaponStore;
        PowerUpStore ps = Play.Game.powerUpStore;
        Assert.Equal(new[] { true, false, false }, new[] { ws.isShotgunUnlocked, ws.isFlameThrowerUnlocked, ws.isMachineGunUnlocked });
        Assert.Equal(new[] { true, false, false, false }, new[] { ps.isScatterUnlocked, ps.isPierceUnlocked, ps.isAmmoUnlocked, ps.isFreezeUnlocked });
    }

    [Fact]
    public void Radar_shows_a_point_where_each_alien_is()
    {
        Play.Arena();
        Play.Spawn<Alien4>(God.pp.alien4, 0, 5);
        SceneManager.Advance(2.5f);
        RadarPoint p = Assert.Single(Play.Game.radarPanel.GetComponentsInChildren<RadarPoint>());
        // An Alien4 5 units ahead shows on the radar 50 local units up, 10 radar units per world
        // unit; after a 90-degree turn the same point sits 50 units right, so the radar turns with
        // the player.
        Assert.Equal(0f, p.transform.localPosition.x, 0.01f);
        Assert.Equal(50f, p.transform.localPosition.y, 0.01f);
        Play.Run("turn 90", "wait 2");
        p = Assert.Single(Play.Game.radarPanel.GetComponentsInChildren<RadarPoint>());
        Assert.Equal(50f, p.transform.localPosition.x, 0.01f);
        Assert.Equal(0f, p.transform.localPosition.y, 0.01f);
    }

    [Fact]
    public void Saved_data_survives_a_restart()
    {
        Play.Start();
        Play.Run("sound", "music", "start");
        Play.Kill();
        Play.Die();
        // sameFolder keeps the save folder, so the restart reads what the first run saved: best 5,
        // both switches off, one retry counted and help already read.
        Play.Start(sameFolder: true);
        Assert.Equal("home | best 5 | sound OFF | music OFF", Commands.Status());
        Assert.Equal(1, God.ds.GameDb.numOfRetries);
        Assert.True(God.ds.GameDb.isReadHelp);
    }
}
