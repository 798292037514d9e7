using UnityEngine;
using TMPro;

/// <summary>
/// Shows only forward (z) speed, divided by 10 and floored: 123 units/s reads "12", and reversing
/// reads negative. Start always replaces Rb with ship's Rigidbody.
/// </summary>
public class Speedometer : MonoBehaviour
{
    //Rigidbody variable indicating the velocity
    public Rigidbody Rb;
    //Game object to contain the RB
    public GameObject ship;
    // Start is called before the first frame update
    void Start()
    {
        //Finding the RB component
        Rb = ship.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // calculates the velocity of the ship per second
        float velocity = Rb.velocity.z / 10;
        // gets text component 
        GetComponent<TextMeshProUGUI>().text = Mathf.Floor(velocity).ToString();
    }
}
