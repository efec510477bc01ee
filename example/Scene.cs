// The scene as the engine would load it: Root over the GameManager (with the home, play and result
// screens), GameCenter, PrefabPool (its prefabs under an inactive holder), OGNativeHelper, the Player
// and a Camera. Built under an inactive root, so nothing wakes until SceneManager.LoadScene(root).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Explicit references are set first and Fill runs last on each object, because Fill only fills
    /// fields that are still null. The screens go under the GameManager, and the other root objects
    /// follow in turn.
    /// </summary>
    public static GameObject Build()
    {
        GameObject root = new GameObject("Root");
        root.SetActive(false);
        root.AddComponent<Root>();

        GameManager gm = Obj(root, "GameManager", typeof(GameManager)).GetComponent<GameManager>();
        // This gives three clips, named sfxWalk1 to sfxWalk3.
        gm.sfxWalks = Clips("sfxWalk", 3);
        gm.sfxScreams = Clips("sfxScream", 3);
        gm.themeColor = new Color(0.06f, 0.07f, 0.09f);
        // Called without under, Fill puts the GameManager's own GameObject and Text children
        // directly under its own object.
        Fill(gm);

        HomeScene home = Page<HomeScene>(gm, "HomeScene");
        // The tutorial is a child of the home view, so hiding the view hides it too; its steps
        // step1 to step3 are made here, before Fill runs on home.
        HowToPlay help = home.howToPlay = Ui(home.view, "HowToPlay", typeof(HowToPlay)).GetComponent<HowToPlay>();
        help.steps = Enumerable.Range(1, 3).Select(i => Ui(help.gameObject, "step" + i)).ToArray();
        // The tutorial starts hidden, so home opens without it unless HomeScene.Open or the help
        // tap turns it on.
        help.gameObject.SetActive(false);
        // Passing the view as under puts filled children below the view, built as UI objects since
        // the view has a RectTransform, so they hide and show with it.
        Fill(home, home.view);

        GameScene game = Page<GameScene>(gm, "GameScene");
        // dynamicBag hangs from the GameScene object itself rather than its view, so it stays
        // active while the view is hidden.
        game.dynamicBag = Obj(game.gameObject, "dynamicBag");
        game.radarPanel = Ui(game.view, "radarPanel");
        ECG ecg = game.ecg = Ui(game.view, "ECG", typeof(ECG)).GetComponent<ECG>();
        ecg.panel = Ui(ecg.gameObject, "panel", typeof(Image));
        ecg.dot = Ui(ecg.panel, "dot", typeof(Image));
        ecg.path = new[] { new Vector3(0, 0), new Vector3(20, 0), new Vector3(30, 10), new Vector3(40, -10),
            new Vector3(50, 40), new Vector3(60, -20), new Vector3(70, 0), new Vector3(100, 0) };
        // Fill runs after panel, dot and path are set, so it only adds the ECG fields still empty.
        Fill(ecg);
        // Each store is built, filled and hidden here, before Fill(game), so Fill finds the store
        // fields already set and leaves them.
        game.weaponStore = Store<WeaponStore>(game.view, "WeaponStore");
        game.powerUpStore = Store<PowerUpStore>(game.view, "PowerUpStore");
        Fill(game, game.view);
        // The flash image starts fully transparent; GameScene.Flash gives it a colour and fades
        // its alpha back to 0.
        game.flashImage.color = Color.clear;

        ResultScene result = Page<ResultScene>(gm, "ResultScene");
        Fill(result, result.view);

        Obj(root, "GameCenter", typeof(GameCenter));
        Prefabs(Obj(root, "PrefabPool", typeof(PrefabPool)).GetComponent<PrefabPool>());
        Obj(root, "OGNativeHelper", typeof(OGNativeHelper));
        BuildPlayer(root);
        Obj(root, "Camera", typeof(Camera));
        return root;
    }

    static void BuildPlayer(GameObject root)
    {
        Player p = Obj(root, "Player", typeof(Player)).GetComponent<Player>();
        // The player's body is a circle collider with radius 0.25 at its centre.
        Circle(p.gameObject, 0.25f);
        p.flashLight = Obj(p.gameObject, "flashLight", typeof(SpriteRenderer));
        p.gunFire = Obj(p.gameObject, "gunFire", typeof(GunFire), typeof(SpriteRenderer)).GetComponent<GunFire>();
        p.weapons = Obj(p.gameObject, "weapons");
        // Each weapon gets its own child, named after its type, with a sprite renderer.
        foreach (Type t in new[] { typeof(Knife), typeof(Pistol), typeof(Shotgun), typeof(FlameThrower), typeof(MachineGun) })
        {
            GameObject w = Obj(p.weapons, t.Name, typeof(SpriteRenderer));
            if (t == typeof(Knife))
                Circle(At(Obj(w, "peak", typeof(KnifePeak)), 0, 0.6f), 0.25f).enabled = false;
            // The weapon component is added after the peak exists and before its gunFire and
            // firePoint children are made and filled.
            Weapon weapon = (Weapon)w.AddComponent(t);
            weapon.gunFire = Obj(w, "gunFire", typeof(GunFire), typeof(SpriteRenderer)).GetComponent<GunFire>();
            weapon.firePoint = At(Obj(w, "firePoint"), 0, 0.5f);
            Fill(weapon);
        }
        Fill(p);
        // contactArea is made by Fill just above and hidden here.
        p.contactArea.SetActive(false);
    }

    static void Prefabs(PrefabPool pp)
    {
        // The holder is inactive, so the prefabs under it stay asleep; the game copies them with
        // Instantiate.
        GameObject holder = Obj(pp.gameObject, "Prefabs");
        holder.SetActive(false);
        Type sr = typeof(SpriteRenderer);

        // A prefab named after its PrefabPool field, and the field pointed at it.
        GameObject P(string field, params Type[] types)
        {
            // A prefab that has an Image gets a RectTransform through Ui.
            GameObject go = types.Contains(typeof(Image)) ? Ui(holder, field, types) : Obj(holder, field, types);
            // field must name a public PrefabPool field; otherwise GetField returns null and
            // SetValue throws.
            typeof(PrefabPool).GetField(field).SetValue(pp, go);
            return go;
        }
        T Alien<T>(string field, int life, int burnShell, float spd, float alertRange, int score, float drop) where T : Alien
        {
            GameObject go = P(field, sr);
            Circle(go, 0.25f);
            T a = go.AddComponent<T>();
            (a.life, a.burnShell, a.spd, a.alertRange, a.score, a.dropDifficulty) = (life, burnShell, spd, alertRange, score, drop);
            a.contactArea = Obj(go, "contactArea", sr);
            a.contactArea.SetActive(false);
            return a;
        }

        Alien<Alien1>("alien1", 2, 10, 1f, 3f, 1, 1f);
        Alien2 a2 = Alien<Alien2>("alien2", 3, 15, 0.5f, 3.5f, 2, 0.8f);
        a2.mouth = At(Obj(a2.gameObject, "mouth", sr), 0, -0.1f);
        a2.firePoint = At(Obj(a2.gameObject, "firePoint"), 0, -0.3f);
        Alien3 a3 = Alien<Alien3>("alien3", 1, 6, 1.5f, 3f, 2, 1f);
        a3.body = Obj(a3.gameObject, "body", sr);
        a3.GetComponent<Collider2D>().radius = 0.2f; // touches the player within the 0.45 its burst reaches
        Alien4 a4 = Alien<Alien4>("alien4", 4, 20, 1f, 3f, 3, 0.5f);
        a4.shell = Obj(a4.gameObject, "shell", sr);
        a4.shell1 = At(Obj(a4.shell, "shell1", sr), 0, 0.1f);
        a4.shell2 = At(Obj(a4.shell, "shell2", sr), -0.1f, 0);
        a4.shell3 = At(Obj(a4.shell, "shell3", sr), 0.1f, 0);
        a4.shell4 = At(Obj(a4.shell, "shell4", sr), 0, -0.1f);
        a4.core = Obj(a4.gameObject, "core", sr);
        a4.core.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        a4.laser = Obj(a4.gameObject, "laser", sr);
        a4.laserFire = Obj(a4.gameObject, "laserFire", sr, typeof(AlienLaser));
        Circle(a4.laserFire, 0.5f, 0, -1f); // the beam runs along local -y
        a4.laser.SetActive(false);
        a4.laserFire.SetActive(false);
        Alien5 a5 = Alien<Alien5>("alien5", 2, 10, 1f, 2.5f, 2, 1f);
        a5.bomb = Obj(a5.gameObject, "bomb", sr);
        a5.explodeArea = Obj(a5.gameObject, "explodeArea", sr, typeof(AlienExplode));
        a5.explodeArea.GetComponent<SpriteRenderer>().color = Color.clear;
        // The explosion area is a circle of radius 1 with its collider off, and its sprite is
        // transparent.
        Circle(a5.explodeArea, 1f).enabled = false;
        Alien6 a6 = Alien<Alien6>("alien6", 3, 15, 0.8f, 3f, 2, 0.8f);
        a6.mouth = At(Obj(a6.gameObject, "mouth", sr), 0, -0.3f);

        Circle(P("bullet", typeof(TrailRenderer), typeof(Bullet)), 0.1f);
        Circle(P("freezeBullet", typeof(TrailRenderer), typeof(FreezeBullet)), 0.1f);
        Circle(P("alienBullet", sr, typeof(AlienBullet)), 0.1f);
        Circle(P("flame", sr, typeof(Flame)), 0.005f); // grown to scale 64 in flight
        Circle(P("freezeFlame", sr, typeof(FreezeFlame)), 0.005f);
        GameObject smoke = P("alienSmoke");
        Circle(smoke, 0.3f);
        smoke.AddComponent<AlienSmoke>().smoke = Obj(smoke, "smoke", sr);
        foreach (var (field, t) in new[] { ("ammo", typeof(Ammo)), ("firstAidKit", typeof(FirstAidKit)), ("gears", typeof(Gears)), ("power", typeof(Power)) })
        {
            GameObject go = P(field);
            Circle(go, 0.3f);
            // Each pickup type must have a public field named sign; it is pointed at a new sign
            // child with a sprite renderer.
            t.GetField("sign").SetValue(go.AddComponent(t), Obj(go, "sign", sr));
        }
        foreach (var (field, t) in new[] { ("dust", typeof(Dust)), ("blood", typeof(Blood)), ("alienBlood", typeof(AlienBlood)),
            ("alienPiece", typeof(AlienPiece)), ("acidExplode", typeof(AcidExplode)) })
            P(field, sr, t);
        P("ecgDot", typeof(Image), typeof(ECGDot));
        P("radarPoint", typeof(Image), typeof(RadarPoint));
    }

    // A screen under the GameManager, with its view hidden until the game opens it.
    static T Page<T>(GameManager gm, string name) where T : BaseScene
    {
        // The screen object stays active and only its view is hidden, so screen scripts can run
        // while nothing of the screen shows.
        T s = Ui(gm.gameObject, name, typeof(T)).GetComponent<T>();
        s.view = Ui(s.gameObject, "view");
        s.view.SetActive(false);
        return s;
    }

    static T Store<T>(GameObject parent, string name) where T : Component
    {
        T s = Ui(parent, name, typeof(T)).GetComponent<T>();
        Fill(s);
        // Fill runs before the store is hidden, so its filled children sit under an object that is
        // then turned off with them.
        s.gameObject.SetActive(false);
        return s;
    }

    // Each object is put under its parent before it gets its components, so nothing wakes early.
    static GameObject Obj(GameObject parent, string name, params Type[] types) => Add(new GameObject(name), parent, types);
    /// <summary>
    /// A Ui object gets a RectTransform, which Fill checks to decide whether children made under it
    /// are UI objects.
    /// </summary>
    static GameObject Ui(GameObject parent, string name, params Type[] types) => Add(new GameObject(name, typeof(RectTransform)), parent, types);

    static GameObject Add(GameObject go, GameObject parent, Type[] types)
    {
        // worldPositionStays false keeps the child's local position at zero, and At then moves it
        // relative to its parent.
        go.transform.SetParent(parent.transform, false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    static GameObject At(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Collider2D Circle(GameObject go, float radius, float x = 0, float y = 0)
    {
        Collider2D c = go.AddComponent<Collider2D>();
        c.radius = radius;
        // The offset moves the circle off the object's centre; the laser fire uses 0, -1.
        c.offset = new Vector2(x, y);
        return c;
    }

    static AudioClip[] Clips(string name, int n) => Enumerable.Range(1, n).Select(i => new AudioClip { name = name + i }).ToArray();

    /// <summary>
    /// This is the generic GetComponentInChildren with one type argument taking a bool; Fill closes
    /// it over each field's component type.
    /// </summary>
    static readonly MethodInfo FindBelow = typeof(GameObject).GetMethod("GetComponentInChildren", 1, new[] { typeof(bool) });

    // Fills each public reference of the game's class c still empty, by field name: a named AudioClip
    // or Sprite, a child GameObject (with its Text or Image for those), or a component found below c.
    static void Fill(Component c, GameObject under = null)
    {
        // Without an under object, new children go straight under c's own object.
        under = under ?? c.gameObject;
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            // Fields already set are kept, and fields declared by engine classes in GameObject's
            // assembly are left out.
            if (f.GetValue(c) != null || f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
            // A Text field such as scoreText gets a UI child named scoreText that holds a Text. A
            // component field takes the first match found below c, inactive ones included; if none
            // is found, Invoke gives null and the field stays empty. Other types, such as arrays,
            // get null and are skipped.
            object v = t == typeof(AudioClip) ? new AudioClip { name = f.Name }
                : t == typeof(Sprite) ? new Sprite { name = f.Name }
                : t == typeof(GameObject) ? (under.transform is RectTransform ? Ui(under, f.Name) : Obj(under, f.Name))
                : t == typeof(Text) || t == typeof(Image) ? Ui(under, f.Name).AddComponent(t)
                : typeof(Component).IsAssignableFrom(t) ? FindBelow.MakeGenericMethod(t).Invoke(c.gameObject, new object[] { true })
                : null;
            if (v != null) f.SetValue(c, v);
        }
    }
}
