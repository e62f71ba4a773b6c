/*
 * Fills Engine.Scenes with a builder per scene name; Engine runs the builder when that scene
 * loads, after clearing the old objects. Menu scenes get only a playing Music source and their
 * menu script. Game lays out the player, the bars, the bell, the spawner, the boxes and the
 * creatures. Every script is added through Add, which sets its fields by name the way a scene sets
 * its serialized values. Shared objects such as the player's Transform, the GameManager and the
 * Oxygen script are handed to several scripts this way.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The three scenes, built as a Unity scene would hold them: objects, components and the fields
/// that the scene serializes.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = () => Menu<mainMenu>("mainMenu");
        Engine.Scenes["mainScene"] = Game;
        Engine.Scenes["GameOver"] = () => Menu<GameOverMenu>("GameOverMenu");
    }

    private static void Menu<T>(string name) where T : MonoBehaviour, new()
    {
        // Sounds makes a fresh AudioManager whose list holds only Music, at index 0, and starts
        // it.
        Sounds("Music")[0].Play();
        Add<T>(new GameObject(name));
    }

    private static void Game()
    {
        // Entries keep their positions: indices 0 and 8 hold no source, 6 is SirenSong and 7 is
        // SirenScream.
        AudioSource[] sounds = Sounds(null, "Steps", "Hit", "BellSound", "Chase", "EnemyTouch", "SirenSong", "SirenScream", null, "StalkerSound", "CrabSound");
        sounds[6].Play();
        // Muting before Play leaves SirenScream playing but not printed, and Status leaves it out
        // of what is heard.
        sounds[7].mute = true;
        sounds[7].Play();

        // Each (name, value) pair sets the field of that name through Add. Add throws if the
        // script has no public or [SerializeField] field with that name.
        GameManager gameManager = Add<GameManager>(new GameObject("GameManager"), ("testoScrap", new GameObject("ScrapText").AddComponent<TextMeshProUGUI>()));
        GameObject oxygenBar = new GameObject("OxygenBar");
        Slider oxygenSlider = oxygenBar.AddComponent<Slider>();
        // The Slider's maxValue starts at 1, so the oxygen bar is set to 100.
        oxygenSlider.maxValue = 100;
        Oxygen oxygen = Add<Oxygen>(oxygenBar, ("slider", oxygenSlider));
        Slider bellBar = new GameObject("BellBar").AddComponent<Slider>();
        Add<pausemenu>(new GameObject("PauseMenu"), ("pauseCanvas", new GameObject("PauseCanvas")), ("hud", new GameObject("HUD")));

        GameObject player = Solid("Player", 0, 1, 0);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        Add<PlayerMovement>(player, ("playerCamera", new GameObject("Camera").transform), ("playerLight", new GameObject("Light")),
            ("speed", 5f), ("mouseSensitivity", 100f));
        Add<PlayerOxygen>(player, ("oxygen", oxygen), ("gameManager", gameManager));

        GameObject bell = Solid("Bell", 10, 0, 10);
        Add<Bell>(bell, ("safeZoneSlider", bellBar));
        bell.AddComponent<SafeZone>();
        Add<oxygenEffectBell>(bell, ("particles", bell.AddComponent<ParticleSystem>()));
        Add<Damage>(Solid("Hazard", -5, 0, 5), ("gameManager", gameManager));

        Solid("Scrap", 3, 0, 3).AddComponent<Collect>();
        // A second Scrap serves as the spawn prefab and is deactivated. It therefore gets no
        // Awake, Start or Update, and Find prefers the active Scrap above.
        GameObject prefab = Solid("Scrap", 0, 0, 0);
        prefab.AddComponent<Collect>();
        prefab.SetActive(false);
        GameObject spawnArea = Solid("SpawnArea", 0, 0, 20);
        // With this scale, its collider bounds span x -10..10, y -1..1 and z 15..25.
        spawnArea.transform.localScale = new Vector3(20, 2, 10);
        Add<SpawnManager>(new GameObject("SpawnManager"), ("oggettiDaSpawnare", new[] { prefab }), ("areeSpawn", new[] { spawnArea.transform }));

        GameObject good = Solid("GoodBox", 5, 0, 10);
        Add<goodBox>(good, ("anim", good.AddComponent<Animator>()), ("scrapToGive", 5), ("secondsToWait", 10f));
        GameObject evil = Solid("EvilBox", -5, 0, 10);
        Add<evilBox>(evil, ("anim", evil.AddComponent<Animator>()));

        Vector2 mapBounds = new Vector2(50, 30);
        GameObject enemy = Solid("Enemy", 20, 1, 20);
        enemy.AddComponent<NavMeshAgent>();
        Add<Enemymovement>(enemy, ("player", player.transform), ("mapBounds", mapBounds));
        GameObject siren = Solid("Siren", -20, 1, 20);
        siren.AddComponent<NavMeshAgent>();
        Add<Siren>(siren, ("player", player.transform), ("mapBounds", mapBounds),
            ("sirenaNorm", new GameObject("SirenModel")), ("sirenaFreaky", new GameObject("SirenFreakyModel")));
        GameObject stalker = Solid("Stalker", -30, 1, -30);
        stalker.AddComponent<NavMeshAgent>();
        Add<Stalker>(stalker, ("player", player.transform));
        GameObject crab = Solid("Crab", 5, 0, -5);
        Add<LookAtPlayer>(crab, ("player", player.transform), ("anim", crab.AddComponent<Animator>()), ("cranchioCollider", crab.GetComponent<Collider>()));
    }

    /// <summary>
    /// An AudioManager with a source, on an object of its own, at each named index.
    /// </summary>
    private static AudioSource[] Sounds(params string[] names)
    {
        AudioSource[] sounds = Array.ConvertAll(names, name => name == null ? null : new GameObject(name).AddComponent<AudioSource>());
        // Each call adds another AudioManager object; Engine clears the old scene's objects before
        // a builder runs.
        Add<AudioManager>(new GameObject("AudioManager"), ("AudioList", sounds));
        return sounds;
    }

    private static GameObject Solid(string name, float x, float y, float z)
    {
        GameObject solid = new GameObject(name);
        solid.transform.position = new Vector3(x, y, z);
        solid.AddComponent<Collider>();
        return solid;
    }

    /// <summary>
    /// Adds a script and sets its fields as a Unity scene does: public and [SerializeField] ones only.
    /// </summary>
    private static T Add<T>(GameObject target, params (string name, object value)[] fields) where T : MonoBehaviour, new()
    {
        T script = target.AddComponent<T>();
        foreach ((string name, object value) in fields)
        {
            // NonPublic lets private fields be found, so the next check can accept the
            // [SerializeField] ones. Fields declared private in a base class are not found this
            // way.
            FieldInfo field = typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
            {
                throw new ArgumentException(typeof(T).Name + "." + name + " is not serialized");
            }
            field.SetValue(script, value);
        }
        return script;
    }
}
