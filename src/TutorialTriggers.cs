/*
 * Reacts to the player entering a trigger collider by running the tutorial step chosen by this
 * GameObject's name, through a shared TutorialController. Most steps show a message and blink the
 * matching key hint. The panic steps lower the Nirvana Sync and strengthen camera glitch effects,
 * and endTutorial hands control back to the controller.
 */
using UnityEngine;

public class TutorialTriggers : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the Inspector, since every case dereferences it.
    /// </summary>
    public TutorialController tutorialController;

    void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged "Player" count; anything else passing through is ignored.
        if (other.CompareTag("Player"))
        {
            // The GameObject's own name picks the step, so one script serves every trigger; a name
            // with no matching case does nothing.
            switch (name)
            {
                case "switchEngines":
                    tutorialController.switchEngines();
                    break;
                case "turnLeft":
                    Debug.Log("hit turnleft");
                    // The closing </i> and the <b> span are rich-text tags that set the key prompt
                    // apart from the spoken line.
                    tutorialController.spawnMessage("There is a wall in front of us! \n</i><b>[Press A or LEFT ARROW to slide left]</b>");
                    tutorialController.keysUI.blinkAkey();
                    break;
                case "turnRight":
                    tutorialController.spawnMessage("Another obstacle to avoid. \n</i><b>[Press D or RIGHT ARROW to slide right]</b>");
                    tutorialController.keysUI.blinkDkey();
                    break;
                case "jump":
                    tutorialController.spawnMessage("Now I need to jump. \n</i><b>[Press SPACEBAR to jump]</b>");
                    tutorialController.keysUI.blinkSpaceKey();
                    break;
                case "panic1":
                    tutorialController.spawnMessage("Mitur...is getting harder to pilot the Ultra-Ship, everything is blurred, I can't see the racetrack through your telepathic vision.");
                    tutorialController.decreaseNirvanaSync();
                    // FindObjectOfType returns the first Camera found, which must carry this
                    // glitch component or the assignment throws.
                    FindObjectOfType<Camera>().GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.2f;
                    break;
                case "panic2":
                    FindObjectOfType<Camera>().GetComponent<Kino.DigitalGlitch>().intensity = 0.2f;
                    tutorialController.decreaseNirvanaSync();
                    tutorialController.endScene = true;
                    // From here on the player can no longer brake.
                    tutorialController.playerController.canBrake = false;
                    tutorialController.alarm.Play();
                    break;
                case "panic3":
                    // Doubles the digital glitch set at panic2, from 0.2 to 0.4.
                    FindObjectOfType<Camera>().GetComponent<Kino.DigitalGlitch>().intensity = 0.4f;
                    tutorialController.spawnMessage("Mitur...please...breathe evenly, we are losing the Nirvana Sync! I can't feel you anymore!");
                    tutorialController.decreaseNirvanaSync();
                    break;
                case "panic5":
                    tutorialController.spawnMessage("MITUR...");
                    // Sets the "dead" Animator parameter on the race controller's white object.
                    tutorialController.raceController.white.SetBool("dead", true);
                    break;
                case "endTutorial":
                    tutorialController.endTutorial();
                    break;
                case "brake":
                    tutorialController.spawnMessage("Better slow down a little. \n</i><b>[Press S or DOWN ARROW to slow down temporarily]</b>");
                    tutorialController.keysUI.blinkSkey();
                    tutorialController.decreaseNirvanaSync();
                    break;
            }
        }
    }
}
