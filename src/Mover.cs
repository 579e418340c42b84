/*
 * Sets the Rigidbody's velocity once at start, along the object's forward axis at speed.
 */
using UnityEngine;

public class Mover : MonoBehaviour 
{
    public float speed;
    public float countDown;
    public int slowFast;

    private Rigidbody rb;
    private GameController gController;

	void Start ()
    {
		rb = GetComponent<Rigidbody> ();
		rb.velocity = transform.forward * speed;        
	}    
}
