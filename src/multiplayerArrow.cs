/*
 * A GUI arrow that bobs sideways and is shown or hidden by the messages locatePlayer broadcasts;
 * each instance reacts only to the side chosen by its leftArrow or rightArrow flag.
 */
using UnityEngine;

public class multiplayerArrow : MonoBehaviour {

	public bool leftArrow;
	public bool rightArrow;
	float origPos;
	float speed;
	float distance;
	
	public multiplayerArrow()
	{
		speed = 8;
		distance = 120;
	}
	
	public void Start () {
	origPos = transform.position.x;
	}
	
	// Update is called once per frame
	public void Update () {
	// Sin divided by 120 shifts x at most about 0.008 either side of the start position, at 8
	// radians per second.
	float newX = origPos + Mathf.Sin(speed*Time.time)/distance ;
	Vector3 newPos = transform.localPosition;
	newPos.x = newX;
	transform.localPosition = newPos;
	

	
	}
	
	public void turnLeftOn()
	{
	
		if (leftArrow == true )
	 	 GetComponent<GUITexture>().enabled = true;
	}

	public void turnLeftOff()
	{
		if (leftArrow == true)
	 	  GetComponent<GUITexture>().enabled = false;
	}

	public void turnRightOn()
	{
		if (rightArrow == true)
	 	 GetComponent<GUITexture>().enabled = true;
	}

	public void turnRightOff()
	{
		if (rightArrow == true)
	 	 GetComponent<GUITexture>().enabled = false;
	}
}
