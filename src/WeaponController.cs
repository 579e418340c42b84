/*
 * Fires a shot prefab on a repeating timer, using one spawn point below difficulty level 8 and
 * every spawn point from level 8 up.
 */
using UnityEngine;

public class WeaponController: MonoBehaviour
{
	public GameObject shot;
	public Transform[] shotSpawns;
	public float fireRate;
	public float delay;
	GameController mygControl;

	private void Start()
	{
		// The first Fire runs after delay seconds, then again every fireRate seconds.
		InvokeRepeating("Fire", delay, fireRate);

		GameObject gameControllerObject = GameObject.FindWithTag("GameController");
		mygControl = gameControllerObject.GetComponent<GameController>();
	}


	void Fire()
	{
		if (mygControl.levelOfDifficulty < 8)
		{
			Transform shotSpawn = shotSpawns[0];
			Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
		}
		else
		{
			foreach(Transform shotSpawn in shotSpawns)
			{
				Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
			}
		}


	}


}
