/*
 * Any collider entering this object's trigger ends the race through the scene's RaceController.
 */
using UnityEngine;

public class RaceEnd : MonoBehaviour
{
    void OnTriggerEnter() {
        Debug.Log("race over");
        RaceController rc = FindObjectOfType<RaceController>();
        rc.endRace();
    }
}
