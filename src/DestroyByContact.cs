using UnityEngine;

/// <summary>
/// On an enemy or an enemy bolt: meeting the player costs a life and destroys the enemy; meeting
/// anything else but the boundary or another enemy, a player's shot, scores and destroys both.
/// </summary>
public class DestroyByContact : MonoBehaviour
{
    public int scoreValue;

    private GameController gameController;

	void Start ()
    {
		GameObject gameControllerObject = GameObject.FindWithTag("GameController");
		gameController = gameControllerObject.GetComponent<GameController>();
	}

	void OnTriggerEnter (Collider other)
    {
		if (other.tag == "Boundary" || other.tag == "Enemy")
        {
			return;
		}

		if (other.tag == "Player")
        {
			gameController.RemLives(1);
		}
		else
        {
			gameController.AddScore(scoreValue);
			Destroy(other.gameObject);
		}
		Destroy(gameObject);
	}
}
