/*
 * Drives the race flow. RaceFailed sets the animator's dead flag and then either ends the game or
 * arms a restart. Update clears that state when R is pressed, and endRace picks the next scene
 * through SceneLoader according to GameState. The restart flag links RaceFailed to Update. The
 * tutorial flag skips the sync penalty and game over, and it re-triggers the engine prompt on
 * restart.
 */
using System;
using UnityEngine;

public class RaceController : MonoBehaviour {
    public Animator white;
    public bool restart;
    public bool pause;
    public bool tutorial;
    public GameObject player;
    private Vector3 startpos;
    public RaceUI raceUI;

    public SceneLoader sceneLoader;

    // Start is called before the first frame update
    void Start() {
        white.SetBool("dead", false);
        restart = false;
    }

    // Update is called once per frame
    void Update() {
        // Acts only after RaceFailed has set restart; clearing the flag here keeps R from
        // repeating the reset.
        if (restart && Input.GetKeyDown(KeyCode.R)) {
            Debug.Log("setting bool false");
            white.SetBool("dead", false);
            raceUI.gameOverText.text = String.Empty;
            raceUI.restartText.text = String.Empty;
            restart = false;
            if (tutorial) {
                TutorialController tutorial = FindObjectOfType<TutorialController>();
                tutorial.canBlinkEngines = true;
                tutorial.switchEngines();
            }
        }
    }

    public void endRace() {
        Debug.Log("ending race");
        player.GetComponent<PlayerController>().stopPlayer();
        // CompareTo returning 0 means the state is exactly Race1, and that state ends the promo
        // instead of advancing.
        if (GameState.currentState.CompareTo(GameState.GameProgress.Race1) == 0) {
            sceneLoader.quitPromo();
        } else {
            if (!GameState.arcadeMode) {
                GameState.giveEndRaceBonus();
                GameState.advanceState();
                sceneLoader.changeScene("01_Main");
            }
            else {
                sceneLoader.changeScene("03_ArcadeMode");
            }
        }
    }

    public void Explosion(float intensity) {
        Camera.main.Shake(intensity);
    }

    public void GameOver() {

        GameState.gameOverInRace();
        sceneLoader.quitPromo();
    }
    public void pauseGame() {
        pause = true;
        Time.timeScale = 0;
    }

    public void RaceFailed() {
        player.GetComponent<PlayerController>().resetPlayer();
        white.SetBool("dead", true);
        // Outside the tutorial, a failure is final once sync can no longer be decreased; otherwise
        // one malus is taken and a restart is offered.
        if (!tutorial && !GameState.canDecreaseNirvanaSync()) {
            raceUI.gameOverText.text = "Game Over!";
            Debug.Log("can't decrease nsinc");
            GameOver();
        }
        else {
            Debug.Log("nsinc decreasable");
            raceUI.restartText.text = "Press 'R' for restart";
            if (!tutorial)
                GameState.decreaseNirvanaSync();
            restart = true;
        }        
    }
     public void unPauseGame() {
        pause = false;
        Time.timeScale = 1;
    }
}
