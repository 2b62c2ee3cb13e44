/// <summary>
/// Pushes rigidbodies sideways. When this object's CharacterController bumps a non-kinematic body,
/// that body's velocity becomes the horizontal move direction times pushPower. On a server, for
/// copies this peer does not own, Update samples a velocity from objectNetUpdate every frame.
/// OnTriggerStay then uses its sign to push "triggerobject" bodies away from this object.
/// </summary>
public class objectPusher : UnityEngine.MonoBehaviour {
	public float pushPower;
	private UnityEngine.Vector3 checkVel;
	
	public objectPusher()
	{
		pushPower = 4f;
	}
	
	public virtual void  OnControllerColliderHit ( UnityEngine.ControllerColliderHit hit  ){
		UnityEngine.Rigidbody body = hit.collider.attachedRigidbody;
		if ((body != null) && (!(body.isKinematic)))
		{
			// Contacts moving steeply downward, such as landing on top of the body, push nothing.
			if (hit.moveDirection.y < -0.3f)
			{
				return;
			}
			UnityEngine.Vector3 pushDir = new UnityEngine.Vector3(hit.moveDirection.x, 0, 0);
			body.velocity = pushDir * pushPower;
		}
	}
	
	[UnityEngine.RPC()]
	public virtual void  networkHit ( int  amount  ){
	}
	
	public virtual void  Update ()
	{
		if (UnityEngine.Network.isServer && (!(GetComponent<UnityEngine.NetworkView>().isMine)))
		{
			objectNetUpdate netIns = (objectNetUpdate) GetComponent(typeof(objectNetUpdate));
			if (netIns != null)
			{
				checkVel = netIns.checkVelocity();
			}
		}
	}
	
	public virtual void  OnTriggerStay ( UnityEngine.Collider other  ){
		if ((other.tag == "triggerobject") && (other.transform.GetComponent<UnityEngine.Rigidbody>() != null))
		{
			if (UnityEngine.Network.isServer && (!(GetComponent<UnityEngine.NetworkView>().isMine)))
			{
				// Trace: a sampled x velocity above 0 with the other body to the right gives 1,
				// and with the body to the left gives 0. Negative velocity is the mirror case.
				// Zero stays 0.
				float direction = checkVel.x;
				if (!(direction <= 0))
				{
					if (!(other.transform.position.x <= transform.position.x))
					{
						direction = 1;
					} else
					{
						direction = 0;
					}
				}
				if (!(direction >= 0))
				{
					if (!(other.transform.position.x >= transform.position.x))
					{
						direction = -1;
					} else
					{
						direction = 0;
					}
				}
				float power = direction * pushPower;
				UnityEngine.Vector3 otherVel = other.transform.GetComponent<UnityEngine.Rigidbody>().velocity;
				// The body's x velocity is replaced, not added to, so a direction of 0 stops its
				// sideways motion.
				otherVel.x = power;
				other.transform.GetComponent<UnityEngine.Rigidbody>().velocity = otherVel;
			}
		}
	}
	
	public static void  Main (){
	}
}
