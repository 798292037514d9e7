/*
 * Plays the game's scenes under xUnit, built by the same Scenes code as the console host and
 * driven by the same typed lines, then checks GameState, the save file and what the UI holds. The
 * engine's scene list, Time, Input and GameState are static and shared, so parallel runs are
 * turned off and the constructor resets what the tests change. Each test gets its own save
 * directory, which Dispose removes.
 */
using System;
using System.IO;
using Fungus;
using Kino;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test opens the game's scenes as example/ builds them and plays typed frames.
public class GameTests : IDisposable {
    readonly string saves = Directory.CreateTempSubdirectory().FullName;

    public GameTests() {
        Application.persistentDataPath = saves;
        // register overwrites the builders by name, so calling it for every test does no harm.
        Scenes.register();
        Time.timeScale = 1;
        GameState.initializeDefaultState();
        GameState.arcadeMode = false;
    }

    public void Dispose() { Directory.Delete(saves, true); }

    static void play(params string[] lines) { foreach (string line in lines) Scenes.play(line); }
    static T find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
    static string scene { get { return SceneManager.GetActiveScene().name; } }
    static string message { get { return find<RaceMessage>()?.message.text; } }
    /// <summary>
    /// GameObject.Find skips inactive objects, so this is false for a hidden object just as for a
    /// missing one.
    /// </summary>
    static bool active(string name) { return GameObject.Find(name) != null; }

    static void openRace(string race, int sync = 100) {
        GameState.currentState = Enum.Parse<GameState.GameProgress>(race);
        GameState.currentRaceNirvanaSync = sync;
        Scenes.open(race);
    }

    [Fact]
    public void menuStartLoadsTheSavedStoryAndTellsTheFlowchart() {
        Scenes.open("01_Main");
        play("call StateHelper canContinue");
        // With no save yet, canContinue reports false and the state stays a new game.
        Assert.False(find<Flowchart>().GetBooleanVariable("canContinue"));
        Assert.Equal(GameState.GameProgress.TutorialRace, GameState.currentState);

        play("call Traits toggleTrait 2 true");
        GameState.currentState = GameState.GameProgress.Story1;
        GameState.currentRaceNirvanaSync = 60;
        GameState.lastEventNirvanaSync = 80;
        // advanceState moves Story1 to Race1 and saves; initializeDefaultState then wipes memory,
        // so the asserts below pass only if the menu loads that save.
        GameState.advanceState();
        GameState.initializeDefaultState();

        Scenes.open("01_Main");
        play("call StateHelper canContinue");
        Assert.True(find<Flowchart>().GetBooleanVariable("canContinue"));
        Assert.Equal(GameState.GameProgress.Race1, GameState.currentState);
        Assert.Equal(60, GameState.currentRaceNirvanaSync);
        Assert.Equal(80, GameState.lastEventNirvanaSync);
        Assert.True(find<TraitsManager>().hasTrait(2));
        Assert.False(find<TraitsManager>().hasTrait(3));
    }

    [Fact]
    public void newGameFromTheMenuOverAnOldSaveAndTheArcadeFlag() {
        GameState.currentState = GameState.GameProgress.Story2;
        // Story2 advances to Race2 and is saved, and opening the menu restores it before any call.
        GameState.advanceState();
        Scenes.open("01_Main");
        Assert.Equal(GameState.GameProgress.Race2, GameState.currentState);
        GameState.currentRaceNirvanaSync = 40;

        // A new game from the menu drops the loaded progress and sync: the state is TutorialRace
        // again and the sync is back to 100.
        play("call StateHelper startFromMenu", "call StateHelper setArcadeMode");
        Assert.Equal(GameState.GameProgress.TutorialRace, GameState.currentState);
        Assert.Equal(100, GameState.currentRaceNirvanaSync);
        Assert.True(GameState.arcadeMode);
        play("call StateHelper unsetArcadeMode");
        Assert.False(GameState.arcadeMode);
    }

    [Fact]
    public void sceneChangesWaitThreeSecondsAndNotWhilePaused() {
        Scenes.open("01_Main");
        // With timeScale 0 each frame's deltaTime is 0, so the three-second wait never elapses:
        // 150 frames later the scene has not changed.
        Time.timeScale = 0;
        play("call SceneLoader changeSceneAsArcade Race1");
        Assert.True(active("Loading"));
        play("wait 5");
        Assert.Equal("01_Main", scene);
        Time.timeScale = 1;
        // 2.9 s is 87 frames, just short of three seconds; 6 more frames pass it.
        play("wait 2.9");
        Assert.Equal("01_Main", scene);
        play("wait 0.2");
        Assert.Equal("Race1", scene);
        Assert.True(GameState.arcadeMode);

        GameState.currentState = GameState.GameProgress.Race3;
        // resumeGame opens the scene named by currentState, here Race3, and clears the arcade
        // flag.
        play("call SceneLoader resumeGame", "wait 3.1");
        Assert.Equal("Race3", scene);
        Assert.False(GameState.arcadeMode);
        play("call SceneLoader quitPromo", "wait 3.1");
        Assert.Equal("14_EndProto", scene);
    }

    [Fact]
    public void settingsPageSwitchesPagesAndAppliesItsControls() {
        Resolution before = Screen.currentResolution;
        Scenes.open("01_Main");
        SettingsScript settings = find<SettingsScript>();
        Assert.Equal(3, settings.resolutiondropdown.options.Count);
        Assert.Equal(before, Screen.currentResolution);
        Assert.True(active("AudioMenu") && !active("GraphicsMenu"));

        // A frame follows each setter call before the asserts below read the camera and
        // QualitySettings.
        play("call Settings Graphics_Click", "call PPEToggle set_isOn False", "call VsyncToggle set_isOn False");
        Assert.True(active("GraphicsMenu") && !active("AudioMenu"));
        Assert.Equal("graphicsBG", settings.settingsBG.sprite.name);
        Assert.False(Camera.main.GetComponent<PostProcessingBehaviour>().enabled);
        Assert.Equal(0, QualitySettings.vSyncCount);
        play("call VsyncToggle set_isOn True", "call PPEToggle set_isOn True");
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.True(Camera.main.GetComponent<PostProcessingBehaviour>().enabled);

        // Setting value calls the dropdown's listeners: resolution option 0 applies 1280 wide in
        // full screen, and quality option 2 sets level 2.
        play("call ResolutionDropdown set_value 0", "call QualityDropdown set_value 2");
        Assert.Equal(1280, Screen.currentResolution.width);
        Assert.True(Screen.fullScreen);
        Assert.Equal(2, QualitySettings.GetQualityLevel());

        play("call Settings Controls_Click");
        Assert.False(active("GraphicsMenu") || active("AudioMenu"));
        play("call Settings Audio_Click");
        Assert.Equal("audioBG", settings.settingsBG.sprite.name);
    }

    [Fact]
    public void postProcessingSettersSwapTheWholeProfile() {
        Scenes.open("01_Main");
        foreach (string profile in new[] { "base", "baseWblur", "alt", "altWblur" }) {
            // For example, "baseWblur" becomes "setPPtoBaseWblur"; each setter puts that whole
            // profile on the camera's behaviour.
            play("call Camera setPPto" + char.ToUpper(profile[0]) + profile.Substring(1));
            Assert.Equal(profile, Camera.main.GetComponent<PostProcessingBehaviour>().profile.name);
        }
    }

    [Fact]
    public void drivingWithTheEnginesOn() {
        openRace("Race2");
        PlayerController player = find<PlayerController>();
        Rigidbody ship = player.GetComponent<Rigidbody>();
        play("");
        Assert.Equal("0", Scenes.shown<Speedometer>());

        // E only turns the engines on in that frame's Update, and the velocity is first set in the
        // next frame, where baseSpeed 500 reads 50 and the braked 250 reads 25.
        play("E", "");
        Assert.Equal("50", Scenes.shown<Speedometer>());
        play("S");
        Assert.Equal("25", Scenes.shown<Speedometer>());
        player.canBrake = false;
        play("S");
        Assert.Equal("50", Scenes.shown<Speedometer>());
        play("A");
        Assert.Equal(-player.slideSpeed, ship.velocity.x);
        play("RightArrow");
        Assert.Equal(player.slideSpeed, ship.velocity.x);
        play("Space");
        Assert.Equal(player.jumpSpeed, ship.velocity.y);
        // About 1.2 s have passed since E (37 frames), and the timer shows 1.
        play("wait 1");
        Assert.Equal("1", Scenes.shown<Timer>());
    }

    [Fact]
    public void crashSpendsSyncUntilNoneIsLeftThenTheGameIsOver() {
        openRace("Race2", 10);
        Transform camera = Camera.main.transform;
        RaceController race = find<RaceController>();
        play("R");
        Assert.False(race.restart);

        // A sync of 10 still covers one crash: 10 - 10 leaves 0, the race waits for R and the
        // camera is shaken.
        play("E", "crash");
        Assert.NotEqual(Vector3.zero, camera.position);
        Assert.Equal(0, GameState.currentRaceNirvanaSync);
        Assert.Equal("Press 'R' for restart", race.raceUI.restartText.text);
        Assert.True(race.white.GetBool("dead"));
        Assert.False(find<PlayerController>().enginesOn);
        // 0.5 s is 15 frames, the shake's duration, after which the camera is back at its home
        // position.
        play("wait 0.5");
        Assert.Equal(Vector3.zero, camera.position);
        play("R");
        Assert.Equal(string.Empty, race.raceUI.restartText.text);
        Assert.False(race.white.GetBool("dead"));

        SaveLoad.Save();
        // A sync of 0 is below the malus of 10, so this crash ends the game: the save is cleared,
        // the sync is reset to 100 and the end scene follows after three seconds.
        play("crash", "R");
        Assert.Equal("Game Over!", race.raceUI.gameOverText.text);
        Assert.True(race.white.GetBool("dead"));
        Assert.False(SaveLoad.isSavedDataAvailable());
        Assert.Equal(100, GameState.currentRaceNirvanaSync);
        play("wait 3");
        Assert.Equal("14_EndProto", scene);
    }

    /// <summary>
    /// Race1 outside arcade goes to the end scene with no save and no bonus; Race4 advances to
    /// Story5, gains min(95 + 10, 100) = 100 and saves before returning to the menu; an arcade race
    /// leaves the state and sync alone.
    /// </summary>
    [Theory]
    [InlineData("Race1", false, 95, "14_EndProto", "Race1", 95)]
    [InlineData("Race4", false, 95, "01_Main", "Story5", 100)]
    [InlineData("Race3", true, 50, "03_ArcadeMode", "Race3", 50)]
    public void finishLine(string race, bool arcade, int sync, string next, string state, int syncAfter) {
        openRace(race, sync);
        GameState.arcadeMode = arcade;
        play("E", "hit Finish");
        Assert.False(find<PlayerController>().enginesOn);
        Assert.Equal(state, GameState.currentState.ToString());
        Assert.Equal(syncAfter, GameState.currentRaceNirvanaSync);
        // A save exists only in the row whose next scene is the menu.
        Assert.Equal(next == "01_Main", SaveLoad.isSavedDataAvailable());
        play("wait 3");
        Assert.Equal(next, scene);
    }

    [Fact]
    public void advanceStateStaysAtTheLastState() {
        GameState.currentState = GameState.GameProgress.Story10;
        GameState.advanceState();
        Assert.Equal(GameState.GameProgress.Story10, GameState.currentState);
    }

    [Fact]
    public void raceMessagePausesUntilClosed() {
        openRace("TutorialRace");
        play("hit turnLeft");
        // The message pauses the race and stops scaled time until Return closes it.
        Assert.True(find<RaceController>().pause);
        Assert.Equal(0, Time.timeScale);
        play("Return");
        Assert.Null(message);
        Assert.Equal(1, Time.timeScale);
        // The copied message is named "RaceMessage(Clone)", which is how call finds it; its
        // continue button has the same effect as Return.
        play("hit turnRight", "call RaceMessage(Clone) continueClicked");
        Assert.Null(message);
        Assert.False(find<RaceController>().pause);
    }

    [Fact]
    public void tutorialCheckpointByCheckpoint() {
        openRace("TutorialRace");
        TutorialController tutorial = find<TutorialController>();
        // In the tutorial, E before the first checkpoint does not start the engines, and the
        // checkpoint's message comes about one second later: nothing after 0.9 s, then shown after
        // 0.1 s more.
        play("E", "hit switchEngines", "wait 0.9");
        Assert.False(find<PlayerController>().enginesOn);
        Assert.Null(message);
        play("wait 0.1");
        Assert.Contains("[Press E to turn on the engines]", message);
        Assert.True(active("Key e"));
        play("E");
        Assert.False(active("Key e") || active("Key eOver"));
        play("Space", "");
        Assert.Equal("100", Scenes.shown<Speedometer>());

        foreach ((string checkpoint, string key) in new[] { ("turnLeft", "a"), ("turnRight", "d"), ("jump", "space") }) {
            play("hit " + checkpoint);
            Assert.NotNull(message);
            Assert.True(active("Key " + key));
            play("Space");
        }
        play("hit brake");
        Assert.True(active("Key s"));
        play("Space", "hit panic1", "Space");
        Assert.Equal("80%", Scenes.shown<syncUI>());
        Assert.Equal(0.2f, find<AnalogGlitch>().scanLineJitter);
        // After panic2, S does not brake: the speedometer still reads 100.
        play("hit panic2", "S");
        Assert.Equal(0.2f, find<DigitalGlitch>().intensity);
        Assert.True(tutorial.alarm.isPlaying);
        Assert.Equal("100", Scenes.shown<Speedometer>());
        play("hit panic3", "Space");
        Assert.Equal(0.4f, find<DigitalGlitch>().intensity);
        Assert.Equal(60, GameState.currentRaceNirvanaSync);
        play("hit panic5", "Space");
        Assert.True(tutorial.raceController.white.GetBool("dead"));

        play("crash");
        // A crash in the tutorial takes no sync: it stays at 60.
        Assert.Equal(60, GameState.currentRaceNirvanaSync);
        play("R", "wait 1");
        Assert.Contains("[Press E to turn on the engines]", message);
        play("Space", "hit endTutorial");
        // Finishing the tutorial adds the end bonus, 60 + 10 = 70, and moves TutorialRace on to
        // CrashEvent; by the next frame the menu is open.
        Assert.Equal(70, GameState.currentRaceNirvanaSync);
        Assert.Equal(GameState.GameProgress.CrashEvent, GameState.currentState);
        play("");
        Assert.Equal("01_Main", scene);
    }

    [Fact]
    public void dashboardBlinksTheSyncBandsSpritesAndSwitchesAtOnce() {
        // A sync of 75 alternates Dash100_90 and Dash90_70 every 0.2 s, which is 6 frames.
        openRace("Race2", 75);
        Image dash = GameObject.Find("Dash").GetComponent<Image>();
        Assert.Equal("Dash100_90", dash.sprite.name);
        play("wait 0.2");
        Assert.Equal("Dash90_70", dash.sprite.name);
        play("wait 0.2", "");
        Assert.Equal("Dash100_90", dash.sprite.name);
        // A change of sync shows the new band's first sprite at once, without waiting for the
        // blink.
        GameState.currentRaceNirvanaSync = 50;
        play("");
        Assert.Equal("Dash90_70", dash.sprite.name);
        Assert.Equal("50%", Scenes.shown<syncUI>());
    }

    /// <summary>
    /// Each sync shows two sprites in turn, 0.2 s apart. For example, 70 alternates Dash100_90 and
    /// Dash90_70, while 69 alternates Dash90_70 and Dash69_40. A sync of 90 keeps Dash100_90 in
    /// both frames, and -10 shows the same pair as 10.
    /// </summary>
    [Theory]
    [InlineData(90, "Dash100_90", "Dash100_90")]
    [InlineData(70, "Dash100_90", "Dash90_70")]
    [InlineData(69, "Dash90_70", "Dash69_40")]
    [InlineData(40, "Dash90_70", "Dash69_40")]
    [InlineData(39, "Dash69_40", "Dash39_10")]
    [InlineData(11, "Dash69_40", "Dash39_10")]
    [InlineData(10, "Dash39_10", "Dash9_0")]
    [InlineData(-10, "Dash39_10", "Dash9_0")]
    public void dashboardBandEdges(int sync, string first, string second) {
        openRace("Race2", sync);
        Image dash = GameObject.Find("Dash").GetComponent<Image>();
        Assert.Equal(first, dash.sprite.name);
        play("wait 0.2");
        Assert.Equal(second, dash.sprite.name);
    }

    [Fact]
    public void traitsAndStoryTurns() {
        Scenes.open("01_Main");
        TraitsManager traits = find<TraitsManager>();
        Assert.Equal(new[] { "Costume2", "Passionate", "Mentor", "YumeRefused" }, Array.ConvertAll(new[] { 1, 2, 3, 4 }, id => traits.traits[id].getName()));
        // Adding an id that already exists keeps the old trait: the name is still YumeRefused and
        // the trait is not owned.
        traits.addTrait(4, "Again", "Invisible", "-", string.Empty, true);
        Assert.Equal("YumeRefused", traits.traits[4].getName());
        Assert.False(traits.hasTrait(4));
        play("call Traits toggleTrait 4 true");
        Assert.True(traits.hasTrait(4));

        Assert.Equal(1, find<TurnManager>().getTurnCount());
        play("call TurnManager endTurn");
        Assert.Equal(2, find<TurnManager>().getTurnCount());
    }

    [Fact]
    public void shakeCameraDoesNothingWhilePaused() {
        openRace("TutorialRace");
        // While the message holds the race paused, shakeCamera leaves the camera at zero; after
        // Space, the same call moves it.
        play("hit turnLeft", "call Tutorial shakeCamera");
        Assert.Equal(Vector3.zero, Camera.main.transform.position);
        play("Space", "call Tutorial shakeCamera");
        Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
    }

    [Fact]
    public void rotatorTurnsBaseTimesMultiplierEachFrame() {
        // Opening a scene clears the previous test's objects; the rotator added after that starts
        // on the first frame.
        Scenes.open("14_EndProto");
        Rotator rotator = new GameObject("Rotator").AddComponent<Rotator>();
        rotator.yBaseRotation = 2;
        rotator.yRotationSpeed = 3;
        play("", "");
        // 2 times 3 is 6 degrees a frame, so two frames give 12.
        Assert.Equal(12, rotator.transform.eulerAngles.y);
    }
}
