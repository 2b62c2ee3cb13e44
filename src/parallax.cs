/*
 * Moves a background layer along with the gameplay camera. It can scroll at a constant horizontal
 * speed and follows the camera vertically, fully when lockY is set and at two-thirds otherwise.
 * When the layer drifts more than 400 units from the camera horizontally, it jumps 800 units back
 * and picks a new random texture from randomTextures. With lockX set, the layer copies the
 * camera's x instead of wrapping.
 */
using System;

public class parallax : UnityEngine.MonoBehaviour {
	public bool canScroll;
	public bool lockX;
	public  bool lockY;
	public  float scrollSpeed;
	public  UnityEngine.Texture[] randomTextures;
	private  UnityEngine.GameObject target;
	/// <summary>
	/// Starting height, added as an offset to the camera height on every frame.
	/// </summary>
	private  float origY;
	
	public parallax()
	{
		lockY = true;
		// The negative default scrolls the layer toward lower x.
		scrollSpeed = -0.5f;
	}
	
	public virtual void  Start ()
	{
		target = UnityEngine.GameObject.Find("001 - Camera/Gameplay Camera");
		origY = transform.position.y;
		int randTex;
		if (randomTextures.Length > 0)
		{
			randTex = UnityEngine.Random.Range(0, randomTextures.Length);
			GetComponent<UnityEngine.Renderer>().material.mainTexture = randomTextures[randTex];
		}
	}
	
	public virtual void  Update ()
	{
		int randomTex1;
		int randomTex2;
		int randomTex3;
		int randomTex4;
		if (canScroll)
		{
			UnityEngine.Vector3 position = transform.position;
			position.x = transform.position.x + (scrollSpeed * UnityEngine.Time.deltaTime);
			transform.position = position;
		}
		if (target != null)
		{
			if (!(lockY))
			{
				UnityEngine.Vector3 position = transform.position;
				// A camera y of 30 gives 20 + origY, so the layer moves two-thirds as far as the
				// camera and appears more distant.
				position.y = (target.transform.position.y / 1.5f) + origY;
				transform.position = position;
			} else
			{
				UnityEngine.Vector3 position = transform.position;
				position.y = target.transform.position.y + origY;
				transform.position = position;
			}
		}
		if (!(lockX))
		{
			if (target != null)
			{
				// Example: a layer 410 units left of the camera moves +800 and ends 390 units
				// right of it. The jump is twice the threshold, so the layer lands just inside the
				// opposite edge of the band.
				if (!(((transform.position.x - target.transform.position.x) >= -400)))
				{
					UnityEngine.Vector3 position = transform.position;
					position.x = transform.position.x + 800;
					transform.position = position;
					if (randomTextures.Length > 0)
					{
						randomTex1 = UnityEngine.Random.Range(0, randomTextures.Length);
						GetComponent<UnityEngine.Renderer>().material.mainTexture = randomTextures[randomTex1];
					}
				}
				if (!(((transform.position.x - target.transform.position.x) <= 400)))
				{
					UnityEngine.Vector3 position = transform.position;
					position.x = transform.position.x - 800;
					transform.position = position;
					if (randomTextures.Length > 0)
					{
						randomTex2 = UnityEngine.Random.Range(0, randomTextures.Length);
						GetComponent<UnityEngine.Renderer>().material.mainTexture = randomTextures[randomTex2];
					}
				}
			} else
			{
				// Without a camera, the wrap band is measured around world x 0 instead.
				if (!(((transform.position.x) >= -400)))
				{
					UnityEngine.Vector3 position = transform.position;
					position.x = transform.position.x + 800;
					transform.position = position;
					if (randomTextures.Length > 0)
					{
						randomTex3 = UnityEngine.Random.Range(0, randomTextures.Length);
						GetComponent<UnityEngine.Renderer>().material.mainTexture = randomTextures[randomTex3];
					}
				}
				if (!(((transform.position.x) <= 400)))
				{
					UnityEngine.Vector3 position = transform.position;
					position.x = transform.position.x - 800;
					transform.position = position;
					if (randomTextures.Length > 0)
					{
						randomTex4 = UnityEngine.Random.Range(0, randomTextures.Length);
						GetComponent<UnityEngine.Renderer>().material.mainTexture = randomTextures[randomTex4];
					}
				}
			}
		} else
		{
			UnityEngine.Vector3 position = transform.position;
			position.x = target.transform.position.x;
			transform.position = position;
		}
	}
	
	public static void  Main (){
	}
}
