/*
 * Applies gravity to a CharacterController and lets players pass through this object.
 */
using UnityEngine;

[System.Serializable]
public class elderGravity : MonoBehaviour {

	private CharacterController controller;
	private float yVel = 0;

	public virtual void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public virtual void Update () {
	
		// Falling speed grows by 50 units per second each second while airborne; when grounded, a
		// small downward speed keeps the controller pressed to the ground.
		if (!controller.isGrounded)
			yVel -= Time.deltaTime * 50;
		else
			yVel = -1;
		
		controller.Move(new Vector3(0,yVel * Time.deltaTime,0));
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" || other.tag == "invisible") {
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		}
	}
}
