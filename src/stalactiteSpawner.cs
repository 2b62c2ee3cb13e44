/*
 * Keeps one stalactite hanging here, flipped 180 degrees on z: one spawns at start, and after it
 * is destroyed a replacement appears once more than three seconds pass.
 */
using UnityEngine;

[System.Serializable]
public class stalactiteSpawner : MonoBehaviour
{
	public GameObject stalactite;
	
	private GameObject spawned;
	private float counter;

	public virtual void Start ()
	{
		spawned = (GameObject)Instantiate (this.stalactite, transform.position, Quaternion.Euler (0, 0, 180));
	}

	public virtual void Update ()
	{
		if (spawned == null)
		{
			counter += Time.deltaTime;

			if (counter > 3)
			{
				spawned = (GameObject)Instantiate (this.stalactite, transform.position, Quaternion.Euler (0, 0, 180));
				counter = 0;
			}
		}
	}
}
