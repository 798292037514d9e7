// The start: the host's part of the engine. It builds the game's scenes from the real classes,
// wired as each scene's inspector would wire them, then plays one frame of 1/30 s for each line
// typed: key names (E A D S Space Return R ...), "hit NAME", "crash", "call OBJECT METHOD [ARGS]"
// or "wait SECONDS".
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Fungus;
using Kino;
using TMPro;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by name when SceneManager activates it, turns typed lines into frames and
/// reads the shown texts back; the console loop and the tests drive the game only through open,
/// play and status.
/// </summary>
public static class Scenes {
    /// <summary>
    /// One frame's length in seconds; wait N becomes round(N / frameTime) frames, so wait 1 plays
    /// 30 frames and wait 0.2 plays 6.
    /// </summary>
    public const float frameTime = 1 / 30f;
    public static readonly string[] races = { "TutorialRace", "Race1", "Race2", "Race3", "Race4", "Race5" };
    public static readonly string[] checkpoints = { "switchEngines", "turnLeft", "turnRight", "jump", "panic1", "panic2", "panic3", "panic5", "endTutorial", "brake" };

    public static void register() {
        // Each iteration's closure keeps its own race name, so "Race3" builds with scene ==
        // "Race3" and only TutorialRace gets the tutorial parts.
        foreach (string race in races)
            SceneManager.register(race, () => buildRace(race));
        SceneManager.register("01_Main", buildMain);
        SceneManager.register("03_ArcadeMode", () => { });
        SceneManager.register("14_EndProto", () => { });
    }

    // Opens a scene as the engine would: it is built at the next frame.
    public static void open(string scene) {
        // Engine.frame activates the queued load before it lists the behaviours, so the new
        // objects get Start and Update in this same frame.
        SceneManager.LoadSceneAsync(scene);
        Engine.frame(frameTime);
    }

    static T make<T>(string name, string tag = "Untagged") where T : Component, new() {
        return new GameObject(name) { tag = tag }.AddComponent<T>();
    }

    // What the inspector sets on a [SerializeField] private field.
    static void serialize(object target, string field, object value) {
        // Looks only for a non-public instance field declared on the target's own type; an unknown
        // name gives null from GetField, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Find, FindGameObjectWithTag, FindObjectOfType and the frame loop all skip inactive objects
    /// until something activates them.
    /// </summary>
    static GameObject hidden(string name) {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static SceneLoader sceneLoader() {
        SceneLoader loader = make<SceneLoader>("SceneLoader");
        // The loading image starts hidden; the tests see it shown after a scene-change call.
        serialize(loader, "loadingImage", hidden("Loading").AddComponent<Image>());
        return loader;
    }

    static GameObject camera() {
        GameObject camera = make<Camera>("Camera", "MainCamera").gameObject;
        camera.AddComponent<PostProcessingBehaviour>();
        return camera;
    }

    static void buildRace(string scene) {
        GameObject cam = camera();
        cam.AddComponent<AnalogGlitch>();
        cam.AddComponent<DigitalGlitch>();
        // Tagged Player so that play finds it for hit and crash; the PlayerController shares the
        // object with the Rigidbody that it reads in Start.
        GameObject ship = make<Collider>("Ship", "Player").gameObject;
        ship.AddComponent<Rigidbody>();
        PlayerController player = ship.AddComponent<PlayerController>();

        RaceController race = make<RaceController>("RaceController");
        race.white = make<Animator>("White");
        race.player = ship;
        race.tutorial = scene == "TutorialRace";
        race.sceneLoader = sceneLoader();
        RaceUI ui = race.raceUI = make<RaceUI>("RaceUI");
        ui.gameOverText = make<Text>("GameOverText");
        ui.restartText = make<Text>("RestartText");
        ui.watermark = make<Text>("Watermark");
        ui.dashStructure = make<Image>("Dash").gameObject;
        ui.Dash100_90 = new Sprite { name = "Dash100_90" };
        ui.Dash90_70 = new Sprite { name = "Dash90_70" };
        ui.Dash69_40 = new Sprite { name = "Dash69_40" };
        ui.Dash39_10 = new Sprite { name = "Dash39_10" };
        ui.Dash9_0 = new Sprite { name = "Dash9_0" };
        make<TextMeshProUGUI>("Sync").gameObject.AddComponent<syncUI>();
        make<TextMeshProUGUI>("Speed").gameObject.AddComponent<Speedometer>().ship = ship;
        make<TextMeshProUGUI>("Timer").gameObject.AddComponent<Timer>();
        make<Collider>("Finish").gameObject.AddComponent<RaceEnd>();
        // Tagged Obstacle: crash sends a collision with this object, and only that tag counts as a
        // crash in PlayerController.
        make<Collider>("Obstacle", "Obstacle");
        if (!race.tutorial)
            return;

        TutorialController tutorial = make<TutorialController>("Tutorial");
        tutorial.alarm = make<AudioSource>("Alarm");
        // An asset is not in the scene, so this RaceMessage never runs itself; Instantiate copies
        // it and points the copy's fields at the copy's own components.
        GameObject prefab = GameObject.asset("RaceMessage");
        RaceMessage message = prefab.AddComponent<RaceMessage>();
        message.charName = prefab.AddComponent<TextMeshProUGUI>();
        message.message = prefab.AddComponent<TextMeshProUGUI>();
        message.continueButton = prefab.AddComponent<Button>();
        tutorial.raceMessagePrefab = prefab;
        tutorial.uiRoot = new GameObject("UI");
        tutorial.playerController = player;
        tutorial.keysUI = make<TutorialKeysUI>("Keys");
        // Each public GameObject field of TutorialKeysUI gets a hidden object named after it, so a
        // field named e becomes "Key e".
        foreach (FieldInfo key in typeof(TutorialKeysUI).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            key.SetValue(tutorial.keysUI, hidden("Key " + key.Name));
        foreach (string checkpoint in checkpoints)
            make<Collider>(checkpoint).gameObject.AddComponent<TutorialTriggers>().tutorialController = tutorial;
    }

    static void buildMain() {
        make<Flowchart>("Flowchart");
        // The Traits_Manager tag is how GameState.loadGameState finds the TraitsManager to restore
        // traits.
        make<TraitsManager>("Traits", "Traits_Manager");
        make<StateHelper>("StateHelper");
        make<TurnManager>("TurnManager");
        sceneLoader();
        SettingsScript settings = make<SettingsScript>("Settings");
        settings.graphicsmenu = new GameObject("GraphicsMenu");
        settings.audiomenu = new GameObject("AudioMenu");
        settings.settingsBG = make<Image>("SettingsBG");
        settings.audioBG = new Sprite { name = "audioBG" };
        settings.graphicsBG = new Sprite { name = "graphicsBG" };
        settings.resolutiondropdown = make<Dropdown>("ResolutionDropdown");
        settings.graphicsdropdown = make<Dropdown>("QualityDropdown");
        settings.PPE = make<Toggle>("PPEToggle");
        settings.Vsync = make<Toggle>("VsyncToggle");
        PostProcessingSetup setup = camera().AddComponent<PostProcessingSetup>();
        setup.baseProfile = new PostProcessingProfile { name = "base" };
        setup.baseProfileWblur = new PostProcessingProfile { name = "baseWblur" };
        setup.altProfile = new PostProcessingProfile { name = "alt" };
        setup.altProfileWblur = new PostProcessingProfile { name = "altWblur" };
    }

    // One typed line: a frame, after the physics event or call that the line names.
    public static void play(string line) {
        // An empty or blank line gives no words, so it falls to the default case and plays one
        // frame with every key released.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject ship = GameObject.FindGameObjectWithTag("Player");
        switch (words.FirstOrDefault()) {
            case "wait":
                // Frames only, with no key held; for example, wait 2.9 plays 87 frames, and no
                // extra frame follows.
                for (int i = (int)Math.Round(float.Parse(words[1]) / frameTime); i > 0; i--)
                    Engine.frame(frameTime);
                return;
            case "hit":
                // Every MonoBehaviour on the named object gets OnTriggerEnter with the ship's
                // collider, as a physics trigger would.
                GameObject.Find(words[1]).SendMessage("OnTriggerEnter", ship.GetComponent<Collider>());
                break;
            case "crash":
                ship.SendMessage("OnCollisionEnter", new Collision(GameObject.FindGameObjectWithTag("Obstacle")));
                break;
            case "call":
                call(GameObject.Find(words[1]), words[2], words.Skip(3).ToArray());
                break;
            default:
                // Keys are held for this frame only, so a key on one line counts as pressed down
                // there and released on the next; names ignore case.
                Engine.frame(frameTime, words.Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
                return;
        }
        // The frame after a hit, crash or call lets Update and the coroutines react before status
        // is printed.
        Engine.frame(frameTime);
    }

    /// <summary>
    /// Calls the public method on the first component that has one by that name, converting each
    /// word to its parameter type, so "call Traits toggleTrait 2 true" passes 2 and true; without
    /// such a component nothing happens.
    /// </summary>
    static void call(GameObject target, string method, string[] args) {
        foreach (Component component in target.GetComponents<Component>()) {
            MethodInfo m = component.GetType().GetMethod(method);
            if (m == null) continue;
            m.Invoke(component, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
            return;
        }
    }

    public static string shown<T>() where T : Component {
        // Null when no active object has a T component; otherwise the text of the TextMeshProUGUI
        // on the same object.
        return UnityEngine.Object.FindObjectOfType<T>()?.GetComponent<TextMeshProUGUI>().text;
    }

    // What a player would see.
    public static string status() {
        RaceController race = UnityEngine.Object.FindObjectOfType<RaceController>();
        RaceMessage message = UnityEngine.Object.FindObjectOfType<RaceMessage>();
        // The race part is added only while a RaceController is active, and the message part only
        // while a RaceMessage is.
        string line = "[" + SceneManager.GetActiveScene().name + "]";
        if (race != null)
            line += " sync " + shown<syncUI>() + " speed " + shown<Speedometer>() + " time " + shown<Timer>()
                + " | " + race.raceUI.gameOverText.text + " " + race.raceUI.restartText.text;
        if (message != null)
            line += " | " + message.charName.text + " " + message.message.text.Replace("\n", " ");
        return line;
    }
}

public static class Program {
    public static void Main(string[] args) {
        Application.persistentDataPath = Environment.GetEnvironmentVariable("SAVE_DIR") ?? Directory.GetCurrentDirectory();
        Scenes.register();
        string scene = args.FirstOrDefault() ?? "01_Main";
        // A race opened directly plays as that step of a new game.
        GameState.initializeDefaultState();
        // The race scenes share their names with GameProgress values, so "Race3" sets Race3, while
        // "01_Main" does not parse and leaves TutorialRace.
        if (Enum.TryParse(scene, out GameState.GameProgress progress))
            GameState.currentState = progress;
        Scenes.open(scene);
        Console.WriteLine(Scenes.status());
        for (string line; (line = Console.ReadLine()) != null; ) {
            Scenes.play(line);
            Console.WriteLine(Scenes.status());
        }
    }
}
