/*
 * For the local player, finds another object tagged "Player" and keeps the multiplayer GUI's left
 * and right arrows and this object's name display in step with that player's position. An arrow
 * turns on when the other player is more than 20 units away on that side. The name shows within 4
 * units. The using flags make each change send one broadcast, to the GUI or to this object's
 * children.
 */
using UnityEngine;

public class locatePlayer : MonoBehaviour {

	GameObject target;
	GameObject arrowGUI;

	bool usingLeft;
	bool usingRight;
	bool usingName;
	
	public void Start () {
	// With no "multiplayerGUI" object, or when networked and the NetworkView is not this
	// instance's own, the component removes itself.
	arrowGUI = GameObject.Find("multiplayerGUI");
	if (arrowGUI == null)
		Destroy (this);

	if(Network.isServer || Network.isClient)
	{
		if (GetComponent<NetworkView>().isMine != true)
			Destroy(this);
	}	

	}
	
	// Update is called once per frame
	public void Update () {
	// When the target is gone, any lit arrow is switched off so it is not left showing.
	if (target == null)
	  {
		  findTarget(); 
			if (usingLeft == true)
			{
				usingLeft = false;
				turnOffLeft();
			} 
			if (usingRight == true)
			{
				usingRight = false;
				turnOffRight();
			}
	  }
	if (target == gameObject)
		target = null;
	
	
	if (target != null)
	{	
	if (usingLeft == false)
		if (target.transform.position.x < transform.position.x-20)
		{ usingLeft = true;
		 turnOnLeft();
		}	
	
	if (usingRight == false)
		if (target.transform.position.x > transform.position.x+20)
		{ usingRight = true;
		 turnOnRight();
		}	
	// The left arrow turns off once the target is back within 20 units. With this object at x 0, a
	// target at -25 lights it, and the target moving to -15 clears it.
	if (usingLeft == true)
		if (target.transform.position.x > transform.position.x - 20)
		{
			usingLeft = false;
			turnOffLeft();
		}
	if (usingRight == true)
		if (target.transform.position.x < transform.position.x +20)
		{
			usingRight = false;
			turnOffRight();
		}
	   float distance = target.transform.position.x - transform.position.x;
	   if (distance < 0)
	   distance *= -1;
	   
		// A distance of exactly 4 changes neither state, so the name keeps its last setting.
		if (distance < 4)
		{
			if (usingName == false)
			{
			usingName = true;
			turnOnName();
			}	
		}
	  if (distance > 4)
	  {
			if (usingName == true)
			{
				usingName = false;
					turnOffName();
			}

	  }
	}
	}
	
	public void findTarget()
	{
	// Keeps the last tagged object in the array that is not this one; with no other player, target
	// stays null and the search repeats next frame.
	GameObject[] otherPlayers = GameObject.FindGameObjectsWithTag("Player");
	int i = 0; 
	while (i < otherPlayers.Length)
	{
		if (otherPlayers[i] != transform.gameObject)
		{
			target = otherPlayers[i];
		}
		i++;
	}
}

	public void turnOnLeft()
	{
	// DontRequireReceiver lets the broadcast go out even when no object has the handler.
	arrowGUI.BroadcastMessage("turnLeftOn",SendMessageOptions.DontRequireReceiver);
	}

	public void turnOffLeft()
	{
	arrowGUI.BroadcastMessage("turnLeftOff",SendMessageOptions.DontRequireReceiver);
	}

	public void turnOnRight()
	{
	arrowGUI.BroadcastMessage("turnRightOn",SendMessageOptions.DontRequireReceiver);
	}

	public void turnOffRight()
	{
	arrowGUI.BroadcastMessage("turnRightOff",SendMessageOptions.DontRequireReceiver);
	}

	public void turnOnName()
	{
	BroadcastMessage("turnNameOn",SendMessageOptions.DontRequireReceiver);
	}

	public void turnOffName()
	{
	BroadcastMessage("turnNameOff",SendMessageOptions.DontRequireReceiver);
	}
}
