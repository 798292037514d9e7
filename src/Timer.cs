/*
 * Shows whole elapsed seconds while started is true; 12.7 s, for example, displays 12. reset stops
 * the timer and zeroes the count, and setting started again counts up from zero.
 */
using UnityEngine;
using TMPro;

public class Timer : MonoBehaviour
{
    public bool started;
    private float timer;

    // Update is called once per frame
    void Update()
    {
        if (started) {
            timer += Time.deltaTime;
            GetComponent<TextMeshProUGUI>().text = Mathf.Floor(timer).ToString();
        }
    }


    public void reset(){
        this.started = false;
        this.timer = 0;
    }
}
