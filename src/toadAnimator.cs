using UnityEngine;
using System.Collections;

[System.Serializable]
public class toadAnimator : MonoBehaviour
{
	public Texture[] idleTextures;
	public Texture[] attackTextures;
	public Texture[] hurtTextures;
	
	private bool isAttacking;
	private bool open;
	private bool close;
	private float counter;
	private int i;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		if (!isAttacking)
		{
			counter += Time.deltaTime*8;
			// Frame i is shown once counter passes i, so each frame lasts 1/8 second.
			if(counter>i)
			{
				if (i < idleTextures.Length)
				{
					GetComponent<Renderer>().material.mainTexture = idleTextures[i];
					i++;
				}
			}
			
			// Idle loop restarts once the last texture has had its 1/8 second; an empty
			// idleTextures array keeps it at the start.
			if (i >= idleTextures.Length && counter > i)
			{
				counter = 0;
				i=0;
			}
		}

		if (isAttacking)
		{
			if (open)
			{
				counter += Time.deltaTime *8;
				if(counter>i)
				{
					// attackTextures needs at least 8 entries for this and the closing half.
					if (i < 4)	//4 because there are 8 textures, 4 for each side
					{
						
						GetComponent<Renderer>().material.mainTexture = attackTextures[i];
						i++;
					}
				}
				if (i > 3)
				{
					open = false;
					counter = 0;
					i=0;
				}
			}

			if (close)
			{
				counter += Time.deltaTime*8;
				if(counter>i)
				{
					if (i < 4)//4 because there are 8 textures, 4 for each side
					{
						GetComponent<Renderer>().material.mainTexture = attackTextures[i+4];	//+4 because it starts on 0, so i+4 gets the second four textures
						i++;
					}
				}
				if (i > 3)
				{
					close = false;
					open = false;
					isAttacking = false;
					counter = 0;
					i=0;
				}
			}
		}
	}

	/// <summary>
	/// Mouth holds open for 0.75 seconds before closing.
	/// </summary>
	public virtual IEnumerator tongueAttack ()
	{
		isAttacking = true;
		counter = 0;
		i=0;
		open = true;
		yield return new WaitForSeconds (.75f);
		counter = 0;
		i=0;
		close = true;
	}

	public virtual IEnumerator babyAttack ()
	{
		isAttacking = true;
		counter = 0;
		i=0;
		open = true;
		
		// Same as tongueAttack with the mouth held open for 3.4 seconds.
		yield return new WaitForSeconds (3.4f);
		counter = 0;
		i=0;
		close = true;
	}
}
