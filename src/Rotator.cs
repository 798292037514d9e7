using UnityEngine;

public class Rotator : MonoBehaviour
{
    //rotation speeds
    public float xBaseRotation;
    public float yBaseRotation;
    public float zBaseRotation;

    //rotation mutipliers 
    public float xRotationSpeed;
    public float yRotationSpeed;
    public float zRotationSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates by base times multiplier every frame rather than per second, so the turn rate
        // follows the frame rate. For example, 2 × 3 turns 6 degrees each frame.
        this.gameObject.transform.Rotate(xBaseRotation * xRotationSpeed , yBaseRotation * yRotationSpeed , zBaseRotation * zRotationSpeed);
    }
}
