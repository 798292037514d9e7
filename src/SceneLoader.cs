/*
 * Switches scenes behind a loading screen. changeScene and changeSceneAsArcade set GameState's
 * arcade flag, show the loading image (or the loading sprite when no image is assigned), and start
 * a coroutine that waits three seconds and then loads the scene asynchronously. resumeGame maps
 * the saved progress state to the scene to reopen, and quitPromo routes to the end scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {

    [SerializeField]
    private Image loadingImage;


    [SerializeField]
    private GameObject loadingSprite;

    /// <summary>
    /// WaitForSeconds runs in scaled time, so while Time.timeScale is 0 the load does not begin.
    /// </summary>
    IEnumerator LoadNewScene(string sceneToLoad) {
        yield return new WaitForSeconds(3f);
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneToLoad);

        // Yields one frame at a time until loading completes; the new scene activates on its own
        // once it is ready.
        while (!async.isDone) {
            yield return null;
        }
    }

    public void changeScene(string sceneName) {
        GameState.arcadeMode = false;
        if (loadingImage == null)
            loadingSprite.SetActive(true);
        else
            loadingImage.gameObject.SetActive(true);
        StartCoroutine(LoadNewScene(sceneName));
    }

    public void changeSceneAsArcade(string sceneName) {
        GameState.arcadeMode = true;
        if (loadingImage == null)
            loadingSprite.SetActive(true);
        else
            loadingImage.gameObject.SetActive(true);
        StartCoroutine(LoadNewScene(sceneName));
    }

    public void resumeGame() {
        // Every story state and the crash event return to the main scene, and each race state
        // reopens its own race scene; any other state does nothing.
        switch (GameState.currentState) {
            case GameState.GameProgress.CrashEvent:
            case GameState.GameProgress.Story1:
            case GameState.GameProgress.Story2:
            case GameState.GameProgress.Story3:
            case GameState.GameProgress.Story4:
            case GameState.GameProgress.Story5:
            case GameState.GameProgress.Story6:
            case GameState.GameProgress.Story7:
            case GameState.GameProgress.Story8:
            case GameState.GameProgress.Story9:
            case GameState.GameProgress.Story10:
                changeScene("01_Main");
            break;
            case GameState.GameProgress.TutorialRace:
                changeScene("TutorialRace");
            break;
            case GameState.GameProgress.Race1:
                changeScene("Race1");
            break;
            case GameState.GameProgress.Race2:
                changeScene("Race2");
            break;
            case GameState.GameProgress.Race3:
                changeScene("Race3");
            break;
            case GameState.GameProgress.Race4:
                changeScene("Race4");
            break;
            case GameState.GameProgress.Race5:
                changeScene("Race5");
            break;
        }
    }

    public void quitPromo() {
        changeScene("14_EndProto");
    }
}
