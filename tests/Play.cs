using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string Dir;
    public static StringWriter Log;

    public static GameScene Game => God.gm.GetComponentInChildren<GameScene>(true);

    /// <summary>Builds and wakes the example's scene, saving under a new temp folder unless sameFolder.</summary>
    public static void Start(int seed = 1, bool sameFolder = false)
    {
        if (!sameFolder)
        {
            if (Dir != null && Directory.Exists(Dir)) Directory.Delete(Dir, true);
            Dir = Path.Combine(Path.GetTempPath(), "shooter-tests", Guid.NewGuid().ToString("N"));
        }
        Application.persistentDataPath = Dir;
        Console.SetOut(Log = new StringWriter());
        UnityEngine.Random.InitState(seed);
        SceneManager.LoadScene(Scene.Build());
        SceneManager.Step();
    }

    /// <summary>Starts a game and blows up its starting aliens, so only the test's own aliens are about.</summary>
    public static void Arena()
    {
        Start();
        Run("start");
        foreach (Alien a in Game.dynamicBag.GetComponentsInChildren<Alien>()) a.Explode();
        SceneManager.Step();
    }

    public static string Run(params string[] lines)
    {
        string status = null;
        foreach (string line in lines) status = Commands.Run(line);
        return status;
    }

    /// <summary>What was logged since the last call.</summary>
    public static string Taken()
    {
        string s = Log.ToString();
        Log.GetStringBuilder().Clear();
        return s;
    }

    /// <summary>An instance of prefab at (x, y) from the player, as GameScene.GenerateAlien places one.</summary>
    public static T Spawn<T>(GameObject prefab, float x, float y) where T : Component
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        go.transform.position = God.p1.transform.position + new Vector3(x, y, 0);
        return go.GetComponent<T>();
    }

    /// <summary>A pickup dropped on the player, its roll seeded just before the frame it is touched.</summary>
    public static void Touch(GameObject pickup, int seed = 1)
    {
        Spawn<Transform>(pickup, 0, 0);
        UnityEngine.Random.InitState(seed);
        SceneManager.Step();
    }

    /// <summary>Shoots an alien in front of the player dead with two pistol shots: 5 points.</summary>
    public static void Kill()
    {
        Spawn<Alien1>(God.pp.alien1, 0, 1);
        Run("fire");
        SceneManager.Advance(0.2f);
        Run("fire");
        SceneManager.Advance(0.3f);
    }

    public static void Die()
    {
        while (God.p1.life > 0) God.p1.Damage(1);
        SceneManager.Step();
    }

    public static void UnlockAll()
    {
        foreach (string w in new[] { God.WEP_SHOTGUN, God.WEP_FLAMETHROWER, God.WEP_MACHINEGUN }) Game.UnlockWeapon(w);
        foreach (string p in new[] { God.POW_SCATTER, God.POW_PIERCE, God.POW_AMMO, God.POW_FREEZE }) Game.UnlockPowerUp(p);
    }
}
