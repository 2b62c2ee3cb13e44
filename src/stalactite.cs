/*
 * Hanging hazard aimed at a boss: it settles two units below its start, shakes for two seconds
 * once a player-tagged collider enters or gotHit runs, then falls under gravity until it meets the
 * stopper, the boss's head trigger, or three seconds pass, and breaks into a particle effect.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class stalactite : MonoBehaviour
{
	public GameObject breakParticle;

	private bool falling;
	private bool shaking;
	private Vector3 vel;
	private float origY;
	private float origX;
	private float goTime;
	private CharacterController controller;
	private float counter;

	public virtual void Start ()
	{
		controller = (CharacterController)GetComponent (typeof(CharacterController));
		origY = transform.position.y;
		origX = transform.position.x;
	}

	public virtual void Update ()
	{
		if (!falling)
		{
			// goTime reaches 1 after two seconds, so the lerp from the current height ends exactly
			// at origY - 2 and holds there.
			goTime += Time.deltaTime / 2;
			float easedY = Mathf.Lerp (transform.position.y, origY - 2, goTime);
			transform.position = new Vector3 (transform.position.x, easedY, transform.position.z);
		}

		if (shaking)
		{
			// Sine offset of at most 0.1 units around the start x, at roughly 4.8 cycles per
			// second.
			float shakeX = origX + Mathf.Sin (30 * Time.time) / 10;
			transform.position = new Vector3 (shakeX, transform.position.y, transform.position.z);
		}
	
		if (falling)
		{
			vel.y -= Time.deltaTime * 50;
			controller.Move (vel * Time.deltaTime);
			counter += Time.deltaTime;
			//if time doesnt reset it ever hits the stopper, it should die due to ps3 limitations
			if (counter > 3)
			{
				Instantiate (breakParticle, transform.position, Quaternion.Euler (0, 0, 0));
				Destroy (gameObject);
			}
		}
	}
	
	public virtual IEnumerator gotHit (int amount)
	{
		shaking = true;
		yield return new WaitForSeconds (2f);
		shaking = false;
		falling = true;
	}
	
	public virtual IEnumerator OnTriggerEnter (Collider other)
	{
		//bsed on Unity fora messages
		if (other.GetComponent<Collider>() != null && other.GetComponent<Collider>() != GetComponent<Collider>())
		Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		//the above is a shortened part of the ignore collision script found on unity fora
		
		if (other.tag == "Player" || other.tag == "invisible")
		{
			shaking = true;
			yield return new WaitForSeconds (2f);
			shaking = false;
			falling = true;
		}
		if (other.name == "stalactiteStopper")
		{
			Instantiate (breakParticle, transform.position, Quaternion.Euler (0, 0, 0));
			Destroy (gameObject);
		}
		if (other.name == "headTrigger")
		{
			// The head trigger's parent gets stalactiteHit; a parent running cobraBehavior becomes
			// dazed and briefly exposes its head.
			other.transform.parent.BroadcastMessage ("stalactiteHit", SendMessageOptions.DontRequireReceiver);
			Instantiate (breakParticle, transform.position, Quaternion.Euler (0, 0, 0));
			Destroy (gameObject);
		}
	}
}
