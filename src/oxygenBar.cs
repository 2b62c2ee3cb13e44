/*
 * Shows an oxygen bar while inside a trigger named underwater. The bar counts down from 7, damages
 * the grandparent object each second at zero and flashes red. Leaving the water hides and refills
 * it.
 */
using System;

using UnityEngine;

[System.Serializable]
public class oxygenBar : MonoBehaviour
	{
		/// <summary>
		/// Indexed by oxygenAmount, so it needs at least 8 textures, for levels 0 to 7.
		/// </summary>
		public Texture[] barTextures;
		public AudioClip bubbleSound;
		bool isOn;
		int oxygenAmount;
		float oxygenCounter;
		float hurtCounter;
		float origX;
		float flashAmount;
		bool increase;
		GameObject target;
		
		public oxygenBar ()
		{
			oxygenAmount = 7;
			increase = true;
		}
		
		public virtual void Start ()
		{
			origX = transform.localScale.x;
			GetComponent<Renderer> ().enabled = false;
			target = transform.parent.transform.parent.gameObject;
		}
		
		public virtual void Update ()
		{
			if (isOn)
			{
				oxygenCounter += UnityEngine.Time.deltaTime;
				
				// One level is lost after each 5 seconds of submersion, so a full bar empties
				// after about 35 seconds.
				if (oxygenCounter > 5)
				{
					oxygenAmount--;
					oxygenCounter = 0;
					
					if (oxygenAmount < 0)
					{
						oxygenAmount = 0;
					}
				}
				
				if (oxygenAmount == 0)
				{
					hurtCounter += UnityEngine.Time.deltaTime;
					
					// At zero oxygen the grandparent gets OnDamage 1 about once per second.
					if (hurtCounter > 1)
					{
						hurtCounter = 0;
						target.SendMessage ("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
						if (bubbleSound != null)
						{
							GetComponent<AudioSource> ().PlayOneShot (bubbleSound);
						}
					}
				}
				
				GetComponent<Renderer> ().material.mainTexture = barTextures[oxygenAmount];
				
				// Mirrors the bar when the grandparent's x scale is negative, so the bar flips
				// with it.
				if (target.transform.localScale.x < 0)
				{
					Vector3 scale = transform.localScale;
					scale.x = -origX;
					transform.localScale = scale;
				}
				
				else
				{
					Vector3 scale = transform.localScale;
					scale.x = origX;
					transform.localScale = scale;
				}
				
				if (oxygenAmount <= 0)
				{
					// Green and blue swing between 0 and 1 at 2 per second, pulsing the bar
					// between red and white.
					if (increase)
					{
						flashAmount += UnityEngine.Time.deltaTime * 2;
						GetComponent<Renderer> ().material.color = new UnityEngine.Vector4 (1, flashAmount, flashAmount, 1);
						if (flashAmount > 1)
						{
							increase = false;
						}
					}
					
					else
					{
						flashAmount -= UnityEngine.Time.deltaTime * 2;
						GetComponent<Renderer> ().material.color = new UnityEngine.Vector4 (1, flashAmount, flashAmount, 1);
						if (flashAmount <= 0)
						{
							increase = true;
						}
					}
				}
				
				else
				{
					// Resetting to white with increase false makes the flash start by fading
					// toward red.
					flashAmount = 1;
					increase = false;
					GetComponent<Renderer> ().material.color = new UnityEngine.Vector4 (1, flashAmount, flashAmount, 1);
				}
			}
		}
		
		public virtual void OnTriggerEnter (Collider other)
		{		
			if (other.name == "underwater")
			{
				isOn = true;
				GetComponent<Renderer> ().enabled = true;
			}
		}
		
		public virtual void OnTriggerExit (Collider other)
		{
			if (other.name == "underwater")
			{
				isOn = false;
				GetComponent<Renderer> ().enabled = false;
				oxygenAmount = 7;
				oxygenCounter = 0;
				hurtCounter = 0;
			}
		}
		
		public virtual void Main ()
		{
		}
	}
