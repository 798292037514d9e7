using UnityEngine;

public class TurnManager : MonoBehaviour
{
    int turnCount;
    // Start is called before the first frame update
    void Start()
    {
        // Counting starts at 1, so the first endTurn reports 2.
        turnCount = 1;
    }

    public void endTurn() {
        turnCount++;
        Debug.Log("turncount " + turnCount);
    }

    public int getTurnCount() {
        return turnCount;
    }
}
