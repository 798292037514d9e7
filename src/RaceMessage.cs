/*
 * Shows a dialogue box during a race. showMessage fills in the speaker name and italic text, and
 * Space or Return calls continueClicked, which unpauses the race and destroys the box.
 */
using Fungus;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RaceMessage : MonoBehaviour {
    public TextMeshProUGUI charName;
    public TextMeshProUGUI message;
    public Button continueButton;
    public void Update() {
        if ( Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return)) {
            this.continueClicked();
        }
    }
    public void showMessage(string characterName, string message) {
        this.charName.text = characterName + ":";
        this.message.text = "<i>" + message + "</i>";
    }

    public void continueClicked() {
        FindObjectOfType<RaceController>().unPauseGame();
        Destroy(this.gameObject);
    }
}
