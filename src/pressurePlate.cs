using System;

/// <summary>
/// Plate that fires arrows on all targets when stepped on, sinks, then rises back and re-arms.
/// </summary>
public class pressurePlate : UnityEngine.MonoBehaviour {
	public  UnityEngine.GameObject[] targets;
	public  UnityEngine.AudioClip triggerSound;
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
			// Sinks at 3 units per second until half a unit below rest, then starts rising.
			float _tmp0 = transform.localPosition.y - (UnityEngine.Time.deltaTime * 3);
			UnityEngine.Vector3 _tmp1 = transform.localPosition;
			float _tmp2;
			float _tmp3 = _tmp2 = _tmp0;
_tmp1.y = _tmp2;
			transform.localPosition = _tmp1;
			if (!(transform.localPosition.y >= (localY - 0.5f)))
			{
				goingUp = true;
				goingDown = false;
			}
		}
		if (goingUp)
		{
			// Rises at a quarter unit per second in world space while the stop check uses local y,
			// so both agree only without a rotated or scaled parent.
			float _tmp4 = transform.position.y + (UnityEngine.Time.deltaTime / 4);
			UnityEngine.Vector3 _tmp5 = transform.position;
			float _tmp6;
			float _tmp7 = _tmp6 = _tmp4;
_tmp5.y = _tmp6;
			transform.position = _tmp5;
			if (!(transform.localPosition.y <= localY))
			{
				float _tmp8 = localY;
				UnityEngine.Vector3 _tmp9 = transform.localPosition;
				float _tmp10;
				float _tmp11 = _tmp10 = _tmp8;
_tmp9.y = _tmp10;
				transform.localPosition = _tmp9;
				goingUp = false;
				// Re-arms only after it is back at rest, so a player standing on it fires once.
				canShoot = true;
			}
		}
	}
	
	public virtual void  OnTriggerEnter ( UnityEngine.Collider other  ){
		if (((other).tag == "Player" || (other).tag == "invisible"))
		{
			if (canShoot)
			{
				canShoot = false;
				GetComponent<UnityEngine.AudioSource>().PlayOneShot(triggerSound);
				for (int i = 0; (i < ((System.Array) targets).Length); i++)
				{
					// DontRequireReceiver lets targets without a shootArrow handler be listed.
					targets[i].BroadcastMessage("shootArrow", UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
				goingDown = true;
			}
		}
	}
	
	public static void  Main (){
	}
}
