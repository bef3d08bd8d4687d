// The start: it does the engine's part that the phone build does. It registers the two scenes that the game
// loads, builds in code the objects each holds with the game's scripts wired as the Unity inspector would (blank
// named placeholders for art), loads "Main" and passes typed lines, one a line, to the game's buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The toggles of the scene and the handlers wired to them.</summary>
    static readonly Dictionary<string, (Toggle toggle, Action handler)> toggles = new Dictionary<string, (Toggle, Action)>();

    public static void Main(string[] args)
    {
        PlayerPrefs.file = args.Length > 0 ? args[0] : "playerprefs.txt";
        Start();
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
            Type(line);
    }

    /// <summary>Registers the scenes, loads "Main" and shows its first frame.</summary>
    public static void Start()
    {
        Host.AddScene("Main", BuildMain);
        Host.AddScene("Level1", BuildLevel1);
        SceneManager.LoadScene("Main");
        Host.Frame();
    }

    /// <summary>One typed line: a button, a toggle, "wait S" or "show". A press is followed by one frame.</summary>
    public static void Type(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            Host.Run(seconds);
        else if (words[0] == "show" && words.Length == 1)
            Show();
        else if (toggles.TryGetValue(words[0], out var wired) && words.Length == 2 && (words[1] == "on" || words[1] == "off"))
        {
            wired.toggle.isOn = words[1] == "on";
            wired.handler();
            Host.Frame();
        }
        else if (words.Length == 1 && Button(words[0]) is Component script)
        {
            Host.Call(script, words[0]);
            Host.Frame();
        }
        else
            Console.WriteLine("error: no control " + line.Trim() + " in this scene");
    }

    /// <summary>The script of the current scene with a public method of that name, or null.</summary>
    static Component Button(string name) =>
        Host.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).FirstOrDefault(s =>
            s.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, System.Type.EmptyTypes) != null);

    /// <summary>What the screen shows: each active object with its position, text, canvas, toggle, sprite and scale.</summary>
    static void Show()
    {
        foreach (var g in Host.scene.Where(g => g.activeSelf))
        {
            var shown = g.name + " at " + g.transform.position;
            if (g.GetComponent<Text>() is Text text)
                shown += " text \"" + text.text + "\"";
            if (g.GetComponent<Canvas>() is Canvas canvas)
                shown += " canvas " + (canvas.enabled ? "on" : "off");
            if (g.GetComponent<Toggle>() is Toggle toggle)
                shown += " toggle " + (toggle.isOn ? "on" : "off");
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer renderer)
                shown += " sprite " + renderer.sprite?.name + " scale " + g.transform.localScale;
            Console.WriteLine(shown);
        }
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static Sprite[] Sprites(string name, int count) =>
        Enumerable.Range(1, count).Select(i => new Sprite { name = name + i }).ToArray();

    static void BuildMain()
    {
        toggles.Clear();
        // Admanager comes first: the others read Admanager.Instance in their Start.
        var ads = Add<Admanager>("Admanager");
        ads.BanId = "banner-id";
        ads.VidId = "video-id";
        var menu = Add<Menu>("Menu");
        menu.main = Add<Canvas>("MainCanvas");
        menu.setting = Add<Canvas>("SettingCanvas");
        menu.score = Add<Canvas>("ScoreCanvas");
        menu.menuAudio = Add<AudioSource>("MenuMusic");
        menu.cars = new[] { "0", "250", "500", "1000", "2500", "5000" }.Select((label, i) =>
        {
            var text = Add<Text>("Car" + (i + 1));
            text.text = label;
            return text;
        }).ToArray();
        menu.scor = Add<Text>("BestScore");
        menu.soun = Add<Toggle>("SoundToggle");
        menu.vibrationToggle = Add<Toggle>("VibrationToggle");
        toggles["soun"] = (menu.soun, menu.setsound);
        toggles["vibrationToggle"] = (menu.vibrationToggle, menu.setvib);
    }

    static void BuildLevel1()
    {
        toggles.Clear();
        var road = Add<trackMove>("Road");
        road.speed = 0.5f;
        road.gameObject.AddComponent<Renderer>();

        var spawner = Add<CarSpawner>("CarSpawner");
        spawner.transform.rotation = Quaternion.Euler(0, 0, 180);
        spawner.delayTimer = 5;
        // In the order of their speed settings, speed1 to speed8.
        spawner.cars = new[]
        {
            Traffic<ambul>("Ambulance"), Traffic<CarMover>("Car"), Traffic<MiniCarMover>("MiniCar"), Traffic<TaxiCarMover>("Taxi"),
            Traffic<F1CarMover>("F1Car"), Traffic<polcar>("PoliceCar"), Traffic<trucar>("Truck"), Traffic<vanca>("Van"),
        };

        var oilSpawner = Add<OilSpawner>("OilSpawner");
        oilSpawner.transform.rotation = Quaternion.Euler(0, 0, 180);
        oilSpawner.objs = new[] { Oil("iol"), Oil("jump") };

        var destroyer = Add<Destroyer>("Destroyer");
        destroyer.transform.position = new Vector3(0, -7, 0);
        destroyer.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(5, 1);
        destroyer.score = Add<Text>("Score");
        destroyer.jumps = Add<Text>("Jumps");
        destroyer.cursc = Add<Text>("CurrentScore");
        destroyer.best = Add<Text>("BestScore");
        // [0] the pause panel, [1] and [2] buttons of the pause overlay and the game-over panel, [3] to [8] the
        // game-over panel's parts.
        destroyer.GameObj = new[]
        {
            new GameObject("PausePanel"), new GameObject("MenuButton"), new GameObject("ExitButton"), new GameObject("GameOverPanel"),
            new GameObject("GameOverTitle"), destroyer.cursc.gameObject, new GameObject("BestLabel"), destroyer.best.gameObject,
            new GameObject("PlayButton"),
        };
        foreach (var part in destroyer.GameObj)
            part.SetActive(false);

        var car = Add<carController>("PlayerCar");
        car.transform.position = new Vector3(0.3f, -2f, 0);
        car.carSpeed = 3;
        car.crash = Add<AudioSource>("CrashSound");
        car.cras = Sprites("crash", 4);
        car.carsss = Sprites("car", 6);
        car.GameOverHandler = destroyer;
        car.gameObject.AddComponent<AudioSource>();
        car.gameObject.AddComponent<SpriteRenderer>();
        car.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.15f, 2.7f);
        car.gameObject.AddComponent<Rigidbody2D>();
    }

    /// <summary>A traffic prefab: narrower than a lane (lanes 1.08 apart), with a body so it collides.</summary>
    static GameObject Traffic<T>(string name) where T : Component, new()
    {
        var prefab = Host.Prefab(name);
        prefab.tag = "Enemy Car";
        prefab.AddComponent<T>();
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        prefab.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
        prefab.AddComponent<Rigidbody2D>();
        return prefab;
    }

    /// <summary>An oil or ramp prefab that comes down with the road; its body lets Destroyer remove it.</summary>
    static GameObject Oil(string name)
    {
        var prefab = Host.Prefab(name);
        prefab.AddComponent<oilscr>().speed = 2;
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        prefab.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        prefab.AddComponent<Rigidbody2D>();
        return prefab;
    }
}
