using UnityEngine;

/// <summary>
/// On the play area: whatever leaves it is destroyed.
/// </summary>
public class DestroyByBoundary : MonoBehaviour 
{
	void OnTriggerExit (Collider other)
    {
		Destroy(other.gameObject);
	}
}
