/*
 * Shows the race HUD: it clears the status texts, sets the watermark, and flickers a dashboard
 * image between two sprites chosen from the current race sync. Update polls GameState every frame.
 * When the value changes, it restarts the flicker with new sprites, and whenever no flicker is
 * running it starts another, so the glitch coroutine keeps looping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RaceUI : MonoBehaviour {

    /// <summary>
    /// Stays true for the length of one glitch cycle; Update starts a new cycle only when it is
    /// false.
    /// </summary>
    public bool glitching = false;
    public int cachedNsync;
    public Text gameOverText;
    public Text restartText;
    public Text watermark;
    public GameObject dashStructure;
    public Sprite Dash100_90;
    public Sprite Dash90_70;
    public Sprite Dash69_40;
    public Sprite Dash39_10;
    public Sprite Dash9_0;

    private Sprite blinkSpriteA;
    private Sprite blinkSpriteB;

    // Start is called before the first frame update
    void Start() {
        restartText.text = string.Empty;
        gameOverText.text = string.Empty;
        watermark.text = "Nirvana Pilot Yume Promo";
        cachedNsync = GameState.getCurrentRaceNirvanaSync();
        setSprites();
        StartCoroutine("glitch");
    }

    // Update is called once per frame
    void Update() {
        if (cachedNsync != GameState.getCurrentRaceNirvanaSync()) {
            Debug.Log("nsync changed");
            cachedNsync = GameState.getCurrentRaceNirvanaSync();
            // Stopping first discards a cycle that would still show the old sprites.
            StopAllCoroutines();
            setSprites();
            StartCoroutine("glitch");
        }

        if (!glitching)
            StartCoroutine("glitch");

    }
    
    public IEnumerator glitch() {
        glitching = true;
        dashStructure.GetComponent<Image>().sprite = blinkSpriteA;
        yield return new WaitForSeconds(.2f);
        dashStructure.GetComponent<Image>().sprite = blinkSpriteB;
        yield return new WaitForSeconds(.2f);
        glitching = false;
    }

    /// <summary>
    /// Maps sync to a pair of adjacent bands. For example, 75 blinks Dash100_90 then Dash90_70, and
    /// any value from 11 to 39 blinks Dash69_40 and Dash39_10.
    /// </summary>
    public void setSprites() {
        if (cachedNsync >= 90) {
            blinkSpriteA = Dash100_90;
            blinkSpriteB = Dash100_90;
        } else if (cachedNsync < 90 && cachedNsync >= 70) {
            blinkSpriteA = Dash100_90;
            blinkSpriteB = Dash90_70;
        } else if (cachedNsync <= 69 && cachedNsync >= 40) {
            blinkSpriteA = Dash90_70;
            blinkSpriteB = Dash69_40;
        } else if (cachedNsync <= 39 && cachedNsync > 10) {
            blinkSpriteA = Dash69_40;
            blinkSpriteB = Dash39_10;
        } else if (cachedNsync <= 10) {
            blinkSpriteA = Dash39_10;
            blinkSpriteB = Dash9_0;
        }
    }

}
