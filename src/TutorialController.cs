/*
 * Scripts the tutorial race. Start locks the engines, sets the player's base speed, and preloads
 * the main scene without activating it. switchEngines runs blinkEngines once each time
 * canBlinkEngines is armed, showing a pausing message and blinking the E key before the engines
 * are allowed; RaceController re-arms it on restart. endTutorial sets race sync to 70, advances
 * GameState and releases the preloaded scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialController : MonoBehaviour
{
    public AsyncOperation asyncOperation;
    
    public AudioSource alarm;

    public bool endScene;
    public GameObject raceMessagePrefab;
    public GameObject uiRoot;
    public PlayerController playerController;
    public RaceController raceController;
    public bool canBlinkEngines = true;
    public TutorialKeysUI keysUI;

    // Start is called before the first frame update
    void Start()
    {
        this.playerController.canTurnOnEngines = false;
        raceController = FindObjectOfType<RaceController>();
        playerController.tutorial = true;
        playerController.baseSpeed = 1000;
        asyncOperation = SceneManager.LoadSceneAsync("01_Main");
        // Holding activation keeps the preloaded scene from replacing the tutorial until
        // endTutorial sets this true.
        asyncOperation.allowSceneActivation = false;
    }

    public IEnumerator blinkEngines() {
        yield return new WaitForSeconds(1f);
        playerController.canTurnOnEngines = false;
        spawnMessage("Mitur, you looked troubled today. I need you to be calm! If we lose the Nirvana Synchronization, I will not be able to pilot the Ultra-Ship. When you are ready let's turn on the engines! \n" +
            "</i><b>[Press E to turn on the engines]</b>");
        keysUI.blinkEkey();
        playerController.canTurnOnEngines = true;
    }

    public void decreaseNirvanaSync() {
        GameState.currentRaceNirvanaSync -= GameState.nsyncFailRaceMalus;
    }

    public void endTutorial() {
        GameState.currentRaceNirvanaSync = 70;
        GameState.advanceState();
        this.raceController.sceneLoader.changeScene("01_Main");
        asyncOperation.allowSceneActivation = true;
    }

    public void shakeCamera() {
        // Skips the shake while a message has the race paused.
        if (raceController.pause == false)
            Camera.main.Shake(1f);
    }

    public void spawnMessage(string msg) {
        GameObject go = Instantiate(raceMessagePrefab, uiRoot.transform);
        RaceMessage raceMsg = go.GetComponent<RaceMessage>();
        // Every message is attributed to Celeste and pauses the race until RaceMessage's continue
        // unpauses it.
        raceMsg.showMessage("Celeste", msg);
        raceController.pauseGame();
    }
    public void switchEngines() {
        if (canBlinkEngines) {
            canBlinkEngines = false;
            StartCoroutine("blinkEngines");
        }
        
    }
}
