/*
 * Animates the fish's renderer from texture arrays. A looping swim cycle is paced by horizontal
 * speed. For one second after doingAttack an attack sequence plays instead, using attackUp while
 * rising faster than 5 units per second. canSwim and cantSwim, broadcast by piranhaBehavior at the
 * water's surface, switch between animating and holding the first swim frame.
 */
using UnityEngine;
using System.Collections;

public class piranhaAnimator : MonoBehaviour
{
	public Texture[] swim;
	public Texture[] attack;
	public Texture[] attackUp;
	CharacterController controller;
	//Movement
	bool isAttacking = false;
	float counter = 0;
	private int i = 0;
	private bool canAnimate = true;

	// Use this for initialization
	public virtual void Start ()
	{
		controller = (CharacterController)GetComponent (typeof(CharacterController));
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		var speedH = controller.velocity.x;
		if (speedH < 0) {
			speedH *= -1;
		}
		if (canAnimate == true) {
			if (isAttacking == false) {
				// Each frame shows once counter passes its index: at rest counter gains 5 per
				// second, a frame every 0.2 s; at horizontal speed 5 it gains 10, a frame every
				// 0.1 s.
				counter += Time.deltaTime * (speedH + 5.0f);
				if (counter > i) {
					GetComponent<Renderer>().material.mainTexture = swim [i];
					i += 1;
					if (i > swim.Length - 1) {
						i = 0;
						counter = 0;
					}

				}
			}
			if (isAttacking == true) {
				counter += Time.deltaTime * 8.0f;
				if (controller.velocity.y > 5) {
					// Attack frames advance at 8 per second while i stays below the last index,
					// then hold until the coroutine's second ends.
					if (counter > i && i < attackUp.Length - 1) {
						GetComponent<Renderer>().material.mainTexture = attackUp [i];
						i += 1;
					}
				} else {
					if (counter > i && i < attack.Length - 1) {
						GetComponent<Renderer>().material.mainTexture = attack [i];
						i += 1;
					}
				}
			}
		} else {
			GetComponent<Renderer>().material.mainTexture = swim [0];
		}
	}

	public virtual IEnumerator doingAttack ()
	{
		isAttacking = true;
		i = 0;
		counter = 0;
		yield return new WaitForSeconds (1.0f);
		isAttacking = false;
		i = 0;
		counter = 0;
	}

	public virtual void canSwim ()
	{
		canAnimate = true;
	}

	public virtual void cantSwim ()
	{
		canAnimate = false;
	}
}
