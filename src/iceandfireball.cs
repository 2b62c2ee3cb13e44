/*
 * Charges a fire or ice projectile while the power button is held, growing it and raising its
 * speed. On release it launches left or right according to the parent's facing and falls under
 * gravity. Release can come from the keyboard or p1power button, an Ouya button, or
 * mobilePowerButtonUp. In a networked game the owner broadcasts setBlast so every peer stops
 * charging, but only the owner runs doBlast. Hits deal damage or freeze time derived from speed,
 * and landing on the ground or striking a solid collider spawns an explosion and destroys the
 * projectile.
 */
using System;
using UnityEngine;

[Serializable]
public class iceandfireball : MonoBehaviour
{
	public Texture[] chargeTextures;

	public Texture[] blastTextures;

	public float maxSize = 2f;

	public float chargeSpeed = 2f;

	public float speedIncrease = 2f;

	public GameObject explosionParticle;

	public bool isIce;

	private float goTime;

	private float counter;

	private bool charging = true;

	private bool goingRight;

	private bool goingLeft;

	private int frame;

	private float speed = 12f;

	private CharacterController controller;

	private Vector3 vel;

	public virtual void Awake()
	{
		base.GetComponent<Renderer>().material.mainTexture = null;
		base.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		controller = (CharacterController)base.GetComponent(typeof(CharacterController));
	}

	public virtual void Update()
	{
		if ((Input.GetKeyUp("left shift") || Input.GetButtonUp("p1power")) && charging)
		{
			if (Network.isServer || Network.isClient)
			{
				if (base.GetComponent<NetworkView>().isMine)
				{
					base.GetComponent<NetworkView>().RPC("setBlast", RPCMode.All);
				}
			}
			else
			{
				charging = false;
				setBlast();
			}
		}
		if (OuyaSDK.OuyaInput.GetButtonUp(0, 97) && charging)
		{
			charging = false;
			setBlast();
		}
		if (charging)
		{
			// With chargeSpeed 2, goTime grows by 1/6 per second, so the scale reaches the lerp
			// end of 2 after 6 s. Speed starts at 12 and rises by speedIncrease*chargeSpeed, 4 per
			// second by default.
			goTime += Time.deltaTime / (12f / chargeSpeed);
			speed += Time.deltaTime * (speedIncrease * chargeSpeed);
			base.transform.localScale = Vector3.Lerp(new Vector3(0.35f, 0.35f, 0.35f), new Vector3(2f, 2f, 2f), goTime);
			counter += Time.deltaTime * 16f;
			// counter rises at 16 frames per second. Wrapping to 0 once counter passes Length-1
			// keeps frame inside the array.
			if (counter > frame && base.GetComponent<Renderer>().material.mainTexture != chargeTextures[frame])
			{
				base.GetComponent<Renderer>().material.mainTexture = chargeTextures[frame];
				frame++;
			}
			if (counter > chargeTextures.Length - 1)
			{
				counter = 0f;
				frame = 0;
			}
			// With maxSize 2 the charge ends on its own at scale 1.98, about 5.9 s in at default
			// rates.
			if (!(base.transform.localScale.x < maxSize * 0.99f))
			{
				charging = false;
				setBlast();
			}
		}
		else
		{
			counter += Time.deltaTime * 16f;
			if (counter > frame && base.GetComponent<Renderer>().material.mainTexture != blastTextures[frame])
			{
				base.GetComponent<Renderer>().material.mainTexture = blastTextures[frame];
				frame++;
			}
			if (counter > blastTextures.Length - 1)
			{
				counter = 0f;
				frame = 0;
			}
			Quaternion rotation = base.transform.rotation;
			rotation.z = Quaternion.LookRotation(controller.velocity).z;
			base.transform.rotation = rotation;
			// Gravity pulls 50 units per second squared against a launch of only 3 upward, so the
			// shot arcs down quickly.
			vel.y -= 50f * Time.deltaTime;
			controller.Move(new Vector3(vel.x * Time.deltaTime, vel.y * Time.deltaTime, 0f));
		}
		if (controller.isGrounded)
		{
			UnityEngine.MonoBehaviour.print("fire was grounded");
			doDestroy();
		}
	}

	public virtual void mobilePowerButtonUp()
	{
		if (!charging)
		{
			return;
		}
		charging = false;
		setBlast();
	}

	[RPC]
	public virtual void setBlast()
	{
		charging = false;
		if (Network.isServer || Network.isClient)
		{
			if (base.GetComponent<NetworkView>().isMine)
			{
				doBlast();
			}
			return;
		}
		doBlast();
	}

	public virtual void doBlast()
	{
		// The parent's x scale gives the facing: positive launches right, and zero or negative
		// launches left. Both branches unparent, so the shot no longer follows its holder.
		if (!(base.transform.parent.transform.localScale.x <= 0f))
		{
			base.transform.parent = null;
			goingRight = true;
			vel = new Vector3(speed * 1.5f, 3f, 0f);
		}
		else
		{
			base.transform.parent = null;
			goingLeft = true;
			vel = new Vector3(-speed * 1.5f, 3f, 0f);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			Physics.IgnoreCollision(other.GetComponent<Collider>(), base.GetComponent<Collider>());
		}
		if (charging || other.tag == "Player" || other.tag == "invisible" || other.name == "fireball(Clone)" || other.name == "iceball(Clone)")
		{
			return;
		}
		// Speed stops changing after launch, so damage reflects the charge: the starting 12 gives
		// 2, and 36 after a full default charge gives 6. Freeze time is three times that.
		int damage = Mathf.FloorToInt(speed / 6f);
		// When networked, only the owner's copy sends hit RPCs, so each hit is reported once.
		if (Network.isServer || Network.isClient)
		{
			if (base.GetComponent<NetworkView>().isMine)
			{
				if (!isIce)
				{
					if (other.gameObject.GetComponent<NetworkView>() != null)
					{
						other.gameObject.GetComponent<NetworkView>().RPC("networkHit", RPCMode.All, damage);
					}
				}
				else if (other.gameObject.GetComponent<NetworkView>() != null)
				{
					float freezeTime = damage * 3;
					other.gameObject.GetComponent<NetworkView>().RPC("networkFrozen", RPCMode.All, freezeTime);
				}
			}
		}
		else if (!isIce)
		{
			other.BroadcastMessage("hitWithFire", SendMessageOptions.DontRequireReceiver);
			other.BroadcastMessage("gotHit", damage, SendMessageOptions.DontRequireReceiver);
			other.BroadcastMessage("projectileHit", damage, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			other.BroadcastMessage("gotFrozen", damage * 3f, SendMessageOptions.DontRequireReceiver);
		}
		// Destroy is deferred to the end of the frame, so the triggerobject check below still runs
		// after a solid hit.
		if (!other.GetComponent<Collider>().isTrigger)
		{
			UnityEngine.MonoBehaviour.print("fire hit " + other.GetComponent<Collider>().name);
			doDestroy();
		}
		if (!(other.tag == "triggerobject"))
		{
			return;
		}
		if (!Network.isServer && !Network.isClient)
		{
			other.BroadcastMessage("lightFire", SendMessageOptions.DontRequireReceiver);
		}
		else if (base.GetComponent<NetworkView>().isMine)
		{
			other.GetComponent<NetworkView>().RPC("networkLightFire", RPCMode.All);
		}
	}

	public virtual void doDestroy()
	{
		if (explosionParticle != null)
		{
			GameObject explosion = (GameObject)UnityEngine.Object.Instantiate(explosionParticle, base.transform.position + new Vector3(0f, 0.65f, 0f), Quaternion.Euler(0f, 0f, 0f));
			Transform child = explosion.transform.GetChild(0);
			ParticleSystem particleSystem = (ParticleSystem)child.GetComponent(typeof(ParticleSystem));
			// Explosion size follows the charge: goTime 0.5 gives a particle start size of 7.
			particleSystem.startSize = goTime * 12f + 1f;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void Main()
	{
	}
}
