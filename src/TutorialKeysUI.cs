/*
 * Animates on-screen key hints for the tutorial. Each blink method starts a coroutine that
 * alternates a key's normal and highlighted objects every blinkTime seconds and then hides both.
 * The E key blinks for 20 cycles and the others for 2; hideE stops every blink running on this
 * component and hides E at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialKeysUI : MonoBehaviour
{
    public GameObject a;
    public GameObject aOver;
    public GameObject s;
    public GameObject sOver;
    public GameObject e;
    public GameObject eOver;
    public GameObject d;
    public GameObject dOver;
    public GameObject space;
    public GameObject spaceOver;

    /// <summary>
    /// Half of one cycle. At 0.2 s a cycle lasts 0.4 s, so the E blink runs about 8 s and the
    /// others about 0.8 s.
    /// </summary>
    public float blinkTime = 0.2f;

    public void blinkAkey() {
        // A second call while a blink of the same key is still running starts an overlapping
        // coroutine on the same objects.
        StartCoroutine("blinkA");
    }
    public void blinkSkey() {
        StartCoroutine("blinkS");
    }
    public void blinkEkey() {
        StartCoroutine("blinkE");
    }
    public void blinkDkey() {
        StartCoroutine("blinkD");
    }
    public void blinkSpaceKey() {
        StartCoroutine("blinkSPACE");
    }

    public void hideE() {
        // Also halts any A, S, D or space blink in progress, which then stays in whatever state it
        // last set.
        StopAllCoroutines();
        e.SetActive(false);
        eOver.SetActive(false);
    }

    public IEnumerator blinkE() {
        for (int i = 0; i < 20; i++) {
            e.SetActive(true);
            eOver.SetActive(false);
            // The waits use scaled time, so the blink freezes while Time.timeScale is 0, such as
            // while a tutorial message is showing.
            yield return new WaitForSeconds(blinkTime);
            e.SetActive(false);
            eOver.SetActive(true);
            yield return new WaitForSeconds(blinkTime);
        }
        e.SetActive(false);
        eOver.SetActive(false);
    }

    public IEnumerator blinkA() {
        for (int i = 0; i < 2; i++) {
            a.SetActive(true);
            aOver.SetActive(false);
            yield return new WaitForSeconds(blinkTime);
            a.SetActive(false);
            aOver.SetActive(true);
            yield return new WaitForSeconds(blinkTime);
        }
        a.SetActive(false);
        aOver.SetActive(false);

    }
    public IEnumerator blinkD() {
        for (int i = 0; i < 2; i++) {
            d.SetActive(true);
            dOver.SetActive(false);
            yield return new WaitForSeconds(blinkTime);
            d.SetActive(false);
            dOver.SetActive(true);
            yield return new WaitForSeconds(blinkTime);
        }
        d.SetActive(false);
        dOver.SetActive(false);
    }
    public IEnumerator blinkS() {
        for (int i = 0; i < 2; i++) {
            s.SetActive(true);
            sOver.SetActive(false);
            yield return new WaitForSeconds(blinkTime);
            s.SetActive(false);
            sOver.SetActive(true);
            yield return new WaitForSeconds(blinkTime);
        }
        s.SetActive(false);
        sOver.SetActive(false);
    }

    public IEnumerator blinkSPACE() {
        for (int i = 0; i < 2; i++) {
            space.SetActive(true);
            spaceOver.SetActive(false);
            yield return new WaitForSeconds(blinkTime);
            space.SetActive(false);
            spaceOver.SetActive(true);
            yield return new WaitForSeconds(blinkTime);
        }
        space.SetActive(false);
        spaceOver.SetActive(false);
    }

}
