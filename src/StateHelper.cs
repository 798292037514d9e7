using UnityEngine;
using Fungus;

/// <summary>
/// Class provitding methods to Fungus collections to interact with GameState
/// </summary>

public class StateHelper : MonoBehaviour
{
    /* keeps track of fungus variable 'canContinue' 
     */
    private bool continueAvailable;

    /// <summary>
    /// With a save file present, loads it and allows continue; otherwise starts from defaults. Runs
    /// once when this object starts.
    /// </summary>
    public void Start()
    {
        Debug.Log("refreshing game state. Savedata available: " + SaveLoad.isSavedDataAvailable());
        if (SaveLoad.isSavedDataAvailable()) {
            this.continueAvailable = true;
            GameState.loadGameState();
        } else {
            this.continueAvailable = false;
            GameState.initializeDefaultState();
        }
    }

    public void startFromMenu() {
        GameState.initializeDefaultState();
    }

    /// <summary>
    /// Refreshes a fungus bool variable 'canContinue' true if saved data is available, false otherwise.
    /// </summary>
    public void canContinue() {
        // Sets the flag on whichever Flowchart is found first, so the scene should hold only the
        // one that uses canContinue.
        Flowchart chart = FindObjectOfType<Fungus.Flowchart>();
        chart.SetBooleanVariable("canContinue", this.continueAvailable);
    }
    /// <summary>
    /// Set arcade mode boolean flag to true.
    /// </summary>
    public void setArcadeMode() {
        GameState.arcadeMode = true;
    }

    public void unsetArcadeMode() {
        GameState.arcadeMode = false;
    }
}
