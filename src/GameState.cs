using System;
using UnityEngine;

/// <summary>
/// The game's static state: story progress, the Nirvana Synchronization and the arcade flag.
/// </summary>
public static class GameState {

    // The story's order, which advanceState walks.
    public enum GameProgress {
        TutorialRace, CrashEvent, Story1, Race1, Story2, Race2, Story3, Race3, Story4, Race4,
        Story5, Race5, Story6, Story7, Story8, Story9, Story10
    }

    public static GameProgress currentState;
    public static bool arcadeMode;
    public static int currentRaceNirvanaSync;
    public static int lastEventNirvanaSync;
    // What a crash or a tutorial checkpoint takes from the race's sync.
    public const int nsyncFailRaceMalus = 10;

    public static void initializeDefaultState() {
        currentState = GameProgress.TutorialRace;
        currentRaceNirvanaSync = 100;
        lastEventNirvanaSync = 100;
    }

    public static int getCurrentRaceNirvanaSync() {
        return currentRaceNirvanaSync;
    }

    public static bool canDecreaseNirvanaSync() {
        return currentRaceNirvanaSync >= nsyncFailRaceMalus;
    }

    public static void decreaseNirvanaSync() {
        currentRaceNirvanaSync -= nsyncFailRaceMalus;
    }

    public static void giveEndRaceBonus() {
        currentRaceNirvanaSync = Math.Min(currentRaceNirvanaSync + 10, 100);
    }

    /// <summary>
    /// Moves to the next story step (the last one stays) and saves, so that Continue can resume it.
    /// </summary>
    public static void advanceState() {
        if (currentState < GameProgress.Story10)
            currentState++;
        SaveLoad.Save();
    }

    public static void gameOverInRace() {
        SaveLoad.ClearSave();
        initializeDefaultState();
    }

    /// <summary>
    /// Restores the saved traits only where the scene has a TraitsManager, which must have started.
    /// </summary>
    public static void loadGameState() {
        SaveLoad.Load();
        TMCSaveData data = SaveLoad.getLoadedData();
        currentState = data.gameProgress;
        lastEventNirvanaSync = data.lastEventNirvanaSync;
        currentRaceNirvanaSync = data.currentRaceNirvanaSync;
        GameObject traitsManager = GameObject.FindGameObjectWithTag("Traits_Manager");
        if (traitsManager != null)
            traitsManager.GetComponent<TraitsManager>().restoreTraits(data.traits);
        Debug.Log("game state loaded: " + currentState);
    }
}
