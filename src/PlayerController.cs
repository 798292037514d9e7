using UnityEngine;

/// <summary>
/// The player's ship. E turns the engines on; then it runs forward at baseSpeed, brakes to half
/// with S or DOWN ARROW, slides with A/D or the arrows and jumps with SPACE.
/// </summary>
public class PlayerController : MonoBehaviour {
    // TutorialController locks it; Start must not set it back.
    public bool canTurnOnEngines = true;
    public bool tutorial;
    public float baseSpeed = 500;
    public bool canBrake = true;
    public float slideSpeed = 100;
    public float jumpSpeed = 50;
    public bool enginesOn;
    private Rigidbody rb;
    private Timer timer;
    private Vector3 startPosition;

    // Start is called before the first frame update
    void Start() {
        rb = GetComponent<Rigidbody>();
        timer = FindObjectOfType<Timer>();
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update() {
        if (!enginesOn) {
            if (canTurnOnEngines && Input.GetKeyDown(KeyCode.E)) {
                Debug.Log("engines on");
                enginesOn = true;
                timer.started = true;
                if (tutorial)
                    FindObjectOfType<TutorialKeysUI>().hideE();
            }
            return;
        }
        Vector3 velocity = rb.velocity;
        velocity.z = baseSpeed;
        if (canBrake && (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)))
            velocity.z = baseSpeed / 2;
        velocity.x = 0;
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            velocity.x = -slideSpeed;
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            velocity.x = slideSpeed;
        if (Input.GetKeyDown(KeyCode.Space))
            velocity.y = jumpSpeed;
        rb.velocity = velocity;
    }

    // Hitting an obstacle is a crash.
    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.CompareTag("Obstacle")) {
            Debug.Log("crash");
            RaceController raceController = FindObjectOfType<RaceController>();
            raceController.Explosion(1);
            raceController.RaceFailed();
        }
    }

    public void resetPlayer() {
        stopPlayer();
        transform.position = startPosition;
        timer.reset();
    }

    /// <summary>
    /// Stops the ship and the Timer, whose text stays.
    /// </summary>
    public void stopPlayer() {
        enginesOn = false;
        rb.velocity = Vector3.zero;
        timer.started = false;
    }
}
