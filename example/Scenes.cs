/*
 * Registers the game's three scenes with the engine and builds them in code. Install puts splash,
 * MainMenu and scene1 into Engine.scenes in that order, and loading a name runs its builder. Each
 * builder creates GameObjects, adds the game's components and sets their fields. Make, Body, Art,
 * Clip and Skin give each object its name, world position, parent, tag and active state, a
 * standard capsule body and named placeholder assets. Scripts and tests then find objects,
 * textures and styles by these names.
 */
using System.Linq;
using UnityEngine;

/// <summary>Unity's part: the game's three scenes, built in code with their inspector values. Art is a
/// blank placeholder, a Texture named after its field.</summary>
public static class Scenes
{
    public static void Install()
    {
        // Clearing first keeps the list at these three however often Start runs. Build indices
        // therefore stay 0 splash, 1 MainMenu and 2 scene1 for Application.loadedLevel and
        // LoadLevel(int).
        Engine.scenes.Clear();
        Engine.scenes.Add(("splash", () => new GameObject("Splash").AddComponent<splashads>()));
        Engine.scenes.Add(("MainMenu", BuildMenu));
        Engine.scenes.Add(("scene1", BuildLevel));
    }

    static void BuildMenu()
    {
        var menu = new GameObject("Menu");
        menu.AddComponent<AudioSource>().clip = new AudioClip { name = "menu music" };
        var script = Art(menu.AddComponent<MainMenu>());
        // Each name's place in the argument list is its index in customStyles. The empty names
        // hold places so that later styles keep their indices.
        script.mySkin = Skin("", "", "", "", "play", "more games", "share", "music on", "music off", "sound on", "sound off",
            "yes", "no", "", "", "help close", "", "", "back");
    }

    static void BuildLevel()
    {
        var player = Make("Player", new Vector3(0, 0, 0), null, "Player");
        Body(player);
        // Head sits 1.6 above the player's feet and is tagged MainCamera with a Camera, so
        // Camera.main resolves to it. Program's look and shoot commands also find it by its name.
        var head = Make("Head", new Vector3(0, 1.6f, 0), player, "MainCamera");
        head.AddComponent<Camera>();
        var walk = head.AddComponent<walknstop>();
        walk.cam = head;
        walk.myPlane = Make("Ring", new Vector3(0, 0, 1.5f), head, active: false);
        walk.myPlane2 = Make("Ring2", new Vector3(0, 0, 1.5f), head, active: false);
        foreach (var part in new[] { "polySurface24", "Hammer", "GunBody", "Magazine", "polySurface25" })
            Make(part, head.transform.position, head).AddComponent<MeshRenderer>();
        foreach (var part in new[] { "polySurface8", "polySurface9" })
            Make(part, head.transform.position, head).AddComponent<SkinnedMeshRenderer>();

        var joystick = Make("Joystick");
        var zombies = Make("Zombies", active: false);
        var gameObject = Make("GameManager");
        gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "game music" };
        var manager = Art(gameObject.AddComponent<GameManager>());
        manager.guiSkin = Skin("pause", "restart", "menu", "resume");
        manager.Joystick = joystick;
        manager.crossaim = Make("CrossAim");
        manager.zombies = zombies;
        manager.quitPanel = Make("QuitPanel", active: false);

        var mode = Make("FPSMode").AddComponent<multipref>();
        mode.multiplayerfps = Make("MultiplayerFPS", active: false);
        mode.singleplayerfps = Make("SingleplayerFPS");
        mode.Joystick = joystick;

        // The box spans y 0 to 0.1, with the center lifted 0.05 for the 0.1 height, and z 1 to 3.
        // A view pitched 45° down from the head at y 1.6 meets its top at z 1.5 (1.6 − 0.1 = 1.5).
        var bridge = Make("Bridge", new Vector3(0, 0, 2), null, "bridges").AddComponent<BoxCollider>();
        bridge.size = new Vector3(2, .1f, 2);
        bridge.center = new Vector3(0, .05f, 0);

        var waves = zombies.AddComponent<enemysets>();
        var wave1 = Make("Wave1", parent: zombies);
        // Wave1 starts active with one zombie 12 ahead and one 20 behind. Wave2 and Wave3 start
        // inactive, and enemyCollection lists the three in that order.
        Zombie("UNDEADfront", new Vector3(0, 0, 12), wave1);
        Zombie("UNDEADback", new Vector3(0, 0, -20), wave1);
        var wave2 = Make("Wave2", parent: zombies, active: false);
        var vampire = Make("Vampire", new Vector3(0, 0, 2.5f), wave2);
        vampire.AddComponent<Animation>();
        vampire.AddComponent<AudioSource>();
        Body(vampire);
        var bite = vampire.AddComponent<skeletonbite>();
        bite.attackAnim = Clip("attack");
        bite.deathAnim = Clip("death");
        bite.roarAnim = Clip("roar");
        bite.idleAnim = Clip("idle");
        vampire.AddComponent<playVampiresound>().vampireSound = new AudioClip { name = "vampire sound" };
        vampire.AddComponent<RotateTowardsPlayer>().player = player;
        var wave3 = Make("Wave3", parent: zombies, active: false);
        Zombie("UNDEAD", new Vector3(5, 0, 15), wave3);
        waves.enemyCollection = new[] { wave1, wave2, wave3 };
    }

    static void Zombie(string name, Vector3 position, GameObject wave)
    {
        var zombie = Make(name, position, wave);
        zombie.AddComponent<NavMeshAgent>();
        zombie.AddComponent<Animation>();
        zombie.AddComponent<AudioSource>();
        Body(zombie);
        var ai = zombie.AddComponent<SimpleAI>();
        // Scene value: sight reaches the zombie behind, 20 units off.
        ai.MoveDistance = 30;
        ai.moveAnim = Clip("move");
        ai.attackAnim = Clip("attack");
        ai.idleAnim = Clip("idle");
        ai.idleAnim2 = Clip("idle2");
        ai.deathAnim = Clip("death");
        ai.zombiehit = new AudioClip { name = "zombie hit" };
        ai.playergethit = new AudioClip { name = "player hit" };
        ai.deathsound = new AudioClip { name = "death sound" };
    }

    static GameObject Make(string name, Vector3 position = default, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = position;
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// The stub's box for this capsule reaches 0.5 across and 1 up and down from center (0, 1, 0).
    /// It therefore spans 0 to 2 above the object's position, so a ray from eye height 1.6 meets
    /// it.
    /// </summary>
    static void Body(GameObject body)
    {
        var capsule = body.AddComponent<CapsuleCollider>();
        capsule.radius = .5f;
        capsule.height = 2;
        capsule.center = new Vector3(0, 1, 0);
    }

    // Fills every Texture field of a script with a blank placeholder named after the field.
    static T Art<T>(T script)
    {
        // typeof(T) is the static type passed in, and GetFields() lists only public fields, so
        // only public fields declared exactly as Texture get a placeholder. Their names become the
        // "texture <name>" entries that GUI.DrawTexture records.
        foreach (var field in typeof(T).GetFields().Where(field => field.FieldType == typeof(Texture)))
            field.SetValue(script, new Texture { name = field.Name });
        return script;
    }
    static AnimationClip Clip(string name) => new AnimationClip { name = name };
    static GUISkin Skin(params string[] styles) => new GUISkin { customStyles = styles.Select(style => new GUIStyle { name = style }).ToArray() };
}
