/*
 * Spawns a platform 0.75 units below this object and three vines stacked 2 units apart at
 * 1.7-second intervals. Meanwhile Update raises the platform 6.5 units over 5.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class vineSpawner : MonoBehaviour {
	
	public GameObject vine;
	public GameObject platform;
	private float goTime;
	
	private GameObject plat;
	private float origY;
	
	public IEnumerator Start ()
	{
		plat = (GameObject)Instantiate (platform, transform.position - new Vector3(0, 0.75f, 0), Quaternion.Euler(0, 0, 0));
		// origY is the platform's starting height and the fixed start point of the lift.
		origY = plat.transform.position.y;
		
		Instantiate (vine, transform.position, Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds (1.7f);
		Instantiate (vine, transform.position + new Vector3(0, 2, 0), Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds (1.7f);
		Instantiate (vine, transform.position + new Vector3(0, 4, 0), Quaternion.Euler(0, 0, 0));
	}
	
	public void Update ()
	{
		// goTime reaches 1 after 5.1 seconds; Lerp clamps, so after that the platform stays at
		// origY + 6.5.
		goTime += Time.deltaTime / 5.1f;
		float nextY = Mathf.Lerp(origY, origY + 6.5f, goTime);
		Vector3 platPos = plat.transform.position;
		platPos.y = nextY;
		plat.transform.position = platPos;
	}
}
