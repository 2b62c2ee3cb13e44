/*
 * Works as a re-arming trap trigger. A player or invisible object stepping on the plate plays
 * triggerSound and broadcasts shootArrow to each target and its children. The plate then sinks 0.5
 * units at 3 units per second and slowly rises back to its starting local height. Only then can it
 * fire again.
 */
using System;

public class pressurePlate : UnityEngine.MonoBehaviour {
	public  UnityEngine.GameObject[] targets;
	public  UnityEngine.AudioClip triggerSound;
	/// <summary>
	/// Blocks re-triggering from the moment the plate fires until it is fully back at rest.
	/// </summary>
	private  bool canShoot;
	private  float localY;
	private  bool goingDown;
	private  bool goingUp;
	
	public pressurePlate()
	{
		canShoot = true;
	}
	
	public virtual void  Start ()
	{
		localY = transform.localPosition.y;
	}
	
	public virtual void  Update ()
	{
		if (goingDown)
		{
			float sunkY = transform.localPosition.y - (UnityEngine.Time.deltaTime * 3);
			UnityEngine.Vector3 localPosition = transform.localPosition;
			localPosition.y = sunkY;
			transform.localPosition = localPosition;
			if (!(transform.localPosition.y >= (localY - 0.5f)))
			{
				goingUp = true;
				goingDown = false;
			}
		}
		if (goingUp)
		{
			// The rise is applied to the world position but checked against local y. At 0.25 units
			// per second, the 0.5 unit return takes about two seconds under an unscaled parent.
			float risenY = transform.position.y + (UnityEngine.Time.deltaTime / 4);
			UnityEngine.Vector3 position = transform.position;
			position.y = risenY;
			transform.position = position;
			if (!(transform.localPosition.y <= localY))
			{
				UnityEngine.Vector3 restPosition = transform.localPosition;
				// The plate snaps to exactly localY, so any overshoot on the last frame does not
				// build up across presses.
				restPosition.y = localY;
				transform.localPosition = restPosition;
				goingUp = false;
				canShoot = true;
			}
		}
	}
	
	public virtual void  OnTriggerEnter ( UnityEngine.Collider other  ){
		if (other.tag == "Player" || other.tag == "invisible")
		{
			if (canShoot)
			{
				canShoot = false;
				GetComponent<UnityEngine.AudioSource>().PlayOneShot(triggerSound);
				for (int i = 0; (i < targets.Length); i++)
				{
					targets[i].BroadcastMessage("shootArrow", UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
				goingDown = true;
			}
		}
	}
	
	public static void  Main (){
	}
}
