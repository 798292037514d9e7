using UnityEngine;
using TMPro;

public class syncUI : MonoBehaviour
{
    private TextMeshProUGUI syncText;
    private RaceController raceController;
    // Start is called before the first frame update
    void Start()
    {
        syncText = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if (raceController == null) {
            raceController = FindObjectOfType<RaceController>();
        }
        // Shows sync with a percent sign, for example 70 as "70%".
        syncText.text = GameState.getCurrentRaceNirvanaSync() + "%";
    }
}
