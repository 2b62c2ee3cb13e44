using UnityEngine;

[System.Serializable]
public class stalactiteSpawner : MonoBehaviour
{
	public GameObject stalactite;
	
	private GameObject obj;
	private float counter;

	public virtual void Start ()
	{
		// Rotated 180 degrees so the spike points downward.
		GameObject temp = (GameObject)Instantiate (this.stalactite, transform.position, Quaternion.Euler (0, 0, 180));
		obj = temp;
	}

	public virtual void Update ()
	{
		if (obj == null)
		{
			counter += Time.deltaTime;

			if (counter > 3)
			{
				GameObject temp = (GameObject)Instantiate (this.stalactite, transform.position, Quaternion.Euler (0, 0, 180));
				obj = temp;
				// Cleared so the next respawn waits the full 3 seconds again.
				counter = 0;
			}
		}
	}
}
