/*
 * Moves the player from the input axes each physics step, keeps it inside Boundary, tilts it by
 * its sideways speed and fires one of two shot types. Each shot is logged through
 * GameController.UpdateText.
 */
using UnityEngine;

/// <summary>
/// Serializable so the four limits can be set in the Inspector.
/// </summary>
[System.Serializable]
public class Boundary
{
    public float xMin, xMax, zMin, zMax;
}

public class PlayerController : MonoBehaviour
{

	public float speed;
    public float tilt;
    public Boundary boundary;

    public GameObject shot1;
    public GameObject shot2;
    public Transform shotSpawn;
    public float fireRate;

	public GameController gControl;
    private float nextFire;
	public string write_Shot_string;

    void Update()
    {
		// The controller is looked up again every frame, and gControl keeps its old value when the
		// lookup fails.
		GameObject myObject = GameObject.FindWithTag("GameController");
        if (myObject != null)
        {
            gControl = myObject.GetComponent<GameController>();
        }

        if (gControl == null)
        {
            Debug.Log("Cannot find 'GameController' script");
        }

		// Both buttons share nextFire, so a Fire1 shot pushes nextFire past the current time and
		// blocks Fire2 in the same frame.
		if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
			
			write_Shot_string = ("Fire 1 shot at " + Time.time + "\n");
			gControl.UpdateText(write_Shot_string);

			nextFire = Time.time + fireRate;
			GameObject shot = Instantiate(shot1, shotSpawn.position, shotSpawn.rotation);
			// Every shot is scaled to 5 × 5 × 1 after it is created.
			shot.transform.localScale = new Vector3(5, 5, 1);

		}
		if (Input.GetButton("Fire2") && Time.time > nextFire)
		{
			write_Shot_string = ("Fire 2 shot at " + Time.time + "\n");
			gControl.UpdateText(write_Shot_string);

			nextFire = Time.time + fireRate;
			GameObject shot = Instantiate(shot2, shotSpawn.position, shotSpawn.rotation);
			shot.transform.localScale = new Vector3(5, 5, 1);			
		}


	}

    private Rigidbody rb;

	void Start ()
    {
		rb = GetComponent<Rigidbody>();
	}

	void FixedUpdate ()
    {

		float moveHorizontal = Input.GetAxis ("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        Vector3 movement = new Vector3(moveHorizontal, 0.0f, moveVertical);
		rb.velocity = movement * speed;

        // The position is clamped after the velocity is set, and y is forced to 0 so the player
        // stays on the plane.
        rb.position = new Vector3
        (
            Mathf.Clamp(rb.position.x, boundary.xMin, boundary.xMax),
            0.0f,
            Mathf.Clamp(rb.position.z, boundary.zMin, boundary.zMax)
        );
        // Rolls about z against the sideways speed: with an x velocity of 5 and a tilt of 4, the
        // roll is -20 degrees.
        rb.rotation = Quaternion.Euler(0.0f, 0.0f, rb.velocity.x* -tilt);
    }
}
