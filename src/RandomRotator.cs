/*
 * Sets a random angular velocity once at start, with a magnitude no greater than tumble.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour 
{
    private Rigidbody rb;
    public float tumble;

	void Start ()
    {
        rb = GetComponent<Rigidbody>();
        rb.angularVelocity = Random.insideUnitSphere * tumble;
    }
}
