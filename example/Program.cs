// The start. It does the engine's part and no more: builds the scene, loads it, runs the frame loop,
// and turns each typed command (one a line on standard input) into the tap the engine would deliver
// to the handler of the screen that is open, then prints one line of what the screens show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene.Build hands back a root that is still inactive, so this load is what first wakes its
// objects; the one Step that follows runs a frame, so the first status line shows the scene after
// that frame.
SceneManager.LoadScene(Scene.Build());
SceneManager.Step(); // Root.Start
Console.WriteLine(Commands.Status());
// The loop ends at the end of input, where ReadLine returns null, or at a line that trims to quit;
// this check is on the line as typed, so "Quit" goes on to Run, which does not list it.
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    // A blank line prints nothing and steps no frame.
    if (line.Trim().Length > 0)
        Console.WriteLine(Commands.Run(line));
}

public static class Commands
{
    /// <summary>
    /// Each of these looks the screen up again on every use, passing true so a screen is still
    /// found while its object is inactive.
    /// </summary>
    static HomeScene Home => God.gm.GetComponentInChildren<HomeScene>(true);
    static GameScene Game => God.gm.GetComponentInChildren<GameScene>(true);
    static ResultScene Result => God.gm.GetComponentInChildren<ResultScene>(true);

    /// <summary>
    /// Each entry ties a typed item name to the store's item object and to the handler a tap on it
    /// calls. Find uses the item's activeSelf to accept or refuse an equip, and Status lists the
    /// active items, so a new item needs only one entry here.
    /// </summary>
    static readonly (string name, Func<WeaponStore, GameObject> item, Action<WeaponStore> tap)[] WeaponItems =
    {
        ("knife", s => s.itemKnife, s => s.OnKnifeEquipClicked()),
        ("pistol", s => s.itemPistol, s => s.OnPistolEquipClicked()),
        ("shotgun", s => s.itemShotgun, s => s.OnShotgunEquipClicked()),
        ("flamethrower", s => s.itemFlameThrower, s => s.OnFlameThrowerEquipClicked()),
        ("machinegun", s => s.itemMachineGun, s => s.OnMachineGunEquipClicked()),
    };
    static readonly (string name, Func<PowerUpStore, GameObject> item, Action<PowerUpStore> tap)[] PowerItems =
    {
        ("none", s => s.itemNone, s => s.OnNoneEquipClicked()),
        ("scatter", s => s.itemScatter, s => s.OnScatterEquipClicked()),
        ("pierce", s => s.itemPierce, s => s.OnPierceEquipClicked()),
        ("ammo", s => s.itemAmmo, s => s.OnAmmoEquipClicked()),
        ("freeze", s => s.itemFreeze, s => s.OnFreezeEquipClicked()),
    };

    /// <summary>
    /// Run refuses any first word not in this list before Find is reached, and the reply to it
    /// lists these words plus quit.
    /// </summary>
    static readonly string[] Words = { "start", "help", "next", "prev", "sound", "music", "leaderboard", "turn", "walk",
        "halt", "fire", "weapons", "powerups", "equip", "close", "retry", "home", "ad", "wait" };

    /// <summary>Delivers one typed command as a tap, steps one frame and returns the status line; a
    /// command that isn't understood, or a button that isn't shown, gets one line and changes nothing.</summary>
    public static string Run(string line)
    {
        // Splitting with RemoveEmptyEntries keeps runs of spaces from making empty words; only the
        // first two words are used, so "turn 30 left" acts as "turn 30".
        string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string cmd = words.Length > 0 ? words[0] : "", arg = words.Length > 1 ? words[1] : null;
        if (!Words.Contains(cmd))
            return "unknown command: " + line.Trim() + " (try: " + string.Join(", ", Words) + ", quit)";
        float number = 0;
        // Parsing uses the invariant culture, so "1.5" reads the same in every locale. A missing
        // argument fails TryParse and is refused. A negative turn is kept but a negative wait is
        // not: "turn -30" gives -30, while "wait -1" gets the reply below.
        if ((cmd == "turn" || cmd == "wait") && (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
            || cmd == "wait" && number < 0))
            return cmd + " needs a number: " + (cmd == "turn" ? "turn DEGREES" : "wait SECONDS (0 or more)");
        // A null from Find means the word is known but has no button on the screen that is open
        // now.
        Action tap = Find(cmd, arg, number, Screen());
        if (tap == null)
            return "no such button here: " + line.Trim();
        // The tap runs first and one frame is stepped after it, so the returned status shows what
        // that frame made of the tap.
        tap();
        SceneManager.Step();
        return Status();
    }

    /// <summary>
    /// on is a name from Screen. Each case returns a closure or null, and a closure looks its
    /// screen up again only when it runs.
    /// </summary>
    static Action Find(string cmd, string arg, float number, string on)
    {
        // help counts as home too, because the tutorial lies over the home view, so home buttons
        // still work while it is open. Only next and prev need help itself, so on plain home
        // "next" gets null.
        bool home = on == "home" || on == "help", help = on == "help", game = on == "game", result = on == "result";
        switch (cmd)
        {
            case "start": return home ? () => Home.OnStartClicked() : null;
            case "help": return home ? () => Home.OnHelpClicked() : null;
            case "sound": return home ? () => Home.OnSoundClicked() : null;
            case "music": return home ? () => Home.OnMusicClicked() : null;
            case "leaderboard": return home ? () => Home.OnLeaderboardClicked() : null;
            case "next": return help ? () => Home.howToPlay.OnNextClicked() : null;
            case "prev": return help ? () => Home.howToPlay.OnPrevClicked() : null;
            case "turn": return game ? () => Game.OnTurnDragged(number) : null;
            case "walk": return game ? () => Game.OnWalkPressed() : null;
            case "halt": return game ? () => Game.OnWalkReleased() : null;
            case "fire": return game ? () => Game.OnFireClicked() : null;
            case "weapons": return game ? () => Game.OnWeaponClicked() : null;
            case "powerups": return game ? () => Game.OnPowerUpClicked() : null;
            case "close":
                // close answers only while a store is open; on the plain game screen it returns
                // null.
                return on == "weapons" ? () => Game.weaponStore.OnCloseClicked()
                    : on == "powerups" ? () => Game.powerUpStore.OnCloseClicked() : null;
            case "equip":
                // With no match, FirstOrDefault on this tuple array gives the default tuple, whose
                // name is null; that is what the name test catches. A weapon name typed while the
                // power-up store is open finds no power-up entry, so it falls through to null.
                var w = WeaponItems.FirstOrDefault(i => i.name == arg);
                if (on == "weapons" && w.name != null && w.item(Game.weaponStore).activeSelf)
                    return () => w.tap(Game.weaponStore);
                var p = PowerItems.FirstOrDefault(i => i.name == arg);
                if (on == "powerups" && p.name != null && p.item(Game.powerUpStore).activeSelf)
                    return () => p.tap(Game.powerUpStore);
                return null;
            case "retry": return result ? () => Result.OnRetryClicked() : null;
            case "home": return result ? () => Result.OnHomeClicked() : null;
            // ad also needs the ad button to be active in the hierarchy, so a result screen
            // without it refuses the tap.
            case "ad": return result && Result.adButton.activeInHierarchy ? () => Result.OnAdClicked() : null;
            // wait is the only command with no screen test, so it works even when no screen is
            // open.
            case "wait": return () => SceneManager.Advance(number);
        }
        return null;
    }

    /// <summary>Which screen is open: home, help (the tutorial over home), game, weapons, powerups
    /// (a store over the game), result, or none.</summary>
    static string Screen()
    {
        // The checks run in order. The result view comes first, and a store counts only while the
        // game view is active. If both stores were active, weapons would be reported.
        if (Result.view.activeInHierarchy) return "result";
        if (Home.view.activeInHierarchy) return Home.howToPlay.gameObject.activeInHierarchy ? "help" : "home";
        if (!Game.view.activeInHierarchy) return "none";
        if (Game.weaponStore.gameObject.activeInHierarchy) return "weapons";
        return Game.powerUpStore.gameObject.activeInHierarchy ? "powerups" : "game";
    }

    /// <summary>One line of what the open screen shows.</summary>
    public static string Status()
    {
        string on = Screen();
        if (on == "none") return "no screen open";
        if (on == "home" || on == "help")
        {
            // FindIndex gives -1 when no step is active, so the page reads 0; the first step at
            // index 0 reads page 1.
            int page = Array.FindIndex(Home.howToPlay.steps, s => s.activeSelf) + 1;
            return Line(on == "help" ? "home+help page " + page : "home",
                "best " + Shown(Home.bestText), "sound " + Shown(Home.soundText), "music " + Shown(Home.musicText));
        }
        if (on == "result")
            return Line("result", "score " + Shown(Result.scoreText), "best " + Shown(Result.bestText),
                "new high " + YesNo(Result.newHighMark), "ad button " + YesNo(Result.adButton));
        GameScene g = Game;
        string open = on == "weapons"
            ? "game+weapon store | items " + string.Join(" ", WeaponItems.Where(i => i.item(g.weaponStore).activeSelf).Select(i => i.name))
            : on == "powerups"
            ? "game+power-up store | items " + string.Join(" ", PowerItems.Where(i => i.item(g.powerUpStore).activeSelf).Select(i => i.name))
            : "game";
        // The weapon is named by the gun image's sprite name, or "-" without one. The alien and
        // radar counts come from components found under dynamicBag and radarPanel at the time of
        // the call.
        return Line(open, "score " + Shown(g.scoreText), "life " + Shown(g.ecg.statusText), "bullets " + Shown(g.bulletText),
            "weapon " + (g.gunImage.sprite == null ? "-" : g.gunImage.sprite.name), "power-up " + Shown(g.powerUpText),
            "info " + Shown(g.infoText), "aliens " + g.dynamicBag.GetComponentsInChildren<Alien>().Length,
            "radar " + g.radarPanel.GetComponentsInChildren<RadarPoint>().Length);
    }

    static string Line(params string[] parts) => string.Join(" | ", parts);

    /// <summary>
    /// activeInHierarchy is used, so a mark whose parent is hidden reads no even when its own
    /// object is active.
    /// </summary>
    static string YesNo(GameObject g) => g.activeInHierarchy ? "yes" : "no";

    // A text counts as shown while it is on an active object, enabled, not transparent and not empty.
    static string Shown(Text t) =>
        t.gameObject.activeInHierarchy && t.enabled && t.color.a > 0 && !string.IsNullOrEmpty(t.text) ? t.text : "-";
}
