using System;

/// <summary>
/// Background layer that follows the camera height and wraps horizontally to stay near it.
/// </summary>
public class parallax : UnityEngine.MonoBehaviour {
	public bool canScroll;
	public bool lockX;
	public  bool lockY;
	public  float scrollSpeed;
	public  UnityEngine.Texture[] randomTextures;
	private  UnityEngine.GameObject target;
	private  float origY;
	
	public parallax()
	{
		lockY = true;
		scrollSpeed = -0.5f;
	}
	
	public virtual void  Start ()
	{
		target = UnityEngine.GameObject.Find("001 - Camera/Gameplay Camera");
		origY = transform.position.y;
		int randTex;
		if (((System.Array) randomTextures).Length > 0)
		{
			randTex = UnityEngine.Random.Range(0, ((System.Array) randomTextures).Length);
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
			// Negative scrollSpeed drifts left; -0.5 moves half a unit per second.
			float _tmp0 = transform.position.x + (scrollSpeed * UnityEngine.Time.deltaTime);
			UnityEngine.Vector3 _tmp1 = transform.position;
			float _tmp2;
			float _tmp3 = _tmp2 = _tmp0;
_tmp1.x = _tmp2;
			transform.position = _tmp1;
		}
		if (target != null)
		{
			if (!(lockY))
			{
				// Unlocked layers move at a third less than the camera for depth; a camera at y 15
				// puts the layer at origY + 10.
				float _tmp4 = (target.transform.position.y / 1.5f) + origY;
				UnityEngine.Vector3 _tmp5 = transform.position;
				float _tmp6;
				float _tmp7 = _tmp6 = _tmp4;
_tmp5.y = _tmp6;
				transform.position = _tmp5;
			} else
			{
				float _tmp8 = target.transform.position.y + origY;
				UnityEngine.Vector3 _tmp9 = transform.position;
				float _tmp10;
				float _tmp11 = _tmp10 = _tmp8;
_tmp9.y = _tmp10;
				transform.position = _tmp9;
			}
		}
		if (!(lockX))
		{
			if (target != null)
			{
				// The layer jumps 800 units when more than 400 away, so copies spaced 800 apart
				// keep covering the view; each jump can pick a new texture.
				if (!(((transform.position.x - target.transform.position.x) >= -400)))
				{
					float _tmp12 = transform.position.x + 800;
					UnityEngine.Vector3 _tmp13 = transform.position;
					float _tmp14;
					float _tmp15 = _tmp14 = _tmp12;
_tmp13.x = _tmp14;
					transform.position = _tmp13;
					if (((System.Array) randomTextures).Length > 0)
					{
						randomTex1 = UnityEngine.Random.Range(0, ((System.Array) randomTextures).Length);
						GetComponent<UnityEngine.Renderer>().material.mainTexture = randomTextures[randomTex1];
					}
				}
				if (!(((transform.position.x - target.transform.position.x) <= 400)))
				{
					float _tmp16 = transform.position.x - 800;
					UnityEngine.Vector3 _tmp17 = transform.position;
					float _tmp18;
					float _tmp19 = _tmp18 = _tmp16;
_tmp17.x = _tmp18;
					transform.position = _tmp17;
					if (((System.Array) randomTextures).Length > 0)
					{
						randomTex2 = UnityEngine.Random.Range(0, ((System.Array) randomTextures).Length);
						GetComponent<UnityEngine.Renderer>().material.mainTexture = randomTextures[randomTex2];
					}
				}
			} else
			{
				// With no camera found the wrap is measured from world x 0.
				if (!(((transform.position.x) >= -400)))
				{
					float _tmp20 = transform.position.x + 800;
					UnityEngine.Vector3 _tmp21 = transform.position;
					float _tmp22;
					float _tmp23 = _tmp22 = _tmp20;
_tmp21.x = _tmp22;
					transform.position = _tmp21;
					if (((System.Array) randomTextures).Length > 0)
					{
						randomTex3 = UnityEngine.Random.Range(0, ((System.Array) randomTextures).Length);
						GetComponent<UnityEngine.Renderer>().material.mainTexture = randomTextures[randomTex3];
					}
				}
				if (!(((transform.position.x) <= 400)))
				{
					float _tmp24 = transform.position.x - 800;
					UnityEngine.Vector3 _tmp25 = transform.position;
					float _tmp26;
					float _tmp27 = _tmp26 = _tmp24;
_tmp25.x = _tmp26;
					transform.position = _tmp25;
					if (((System.Array) randomTextures).Length > 0)
					{
						randomTex4 = UnityEngine.Random.Range(0, ((System.Array) randomTextures).Length);
						GetComponent<UnityEngine.Renderer>().material.mainTexture = randomTextures[randomTex4];
					}
				}
			}
		} else
		{
			// This branch reads target without a null check, so a locked layer needs the camera to
			// exist.
			float _tmp28 = target.transform.position.x;
			UnityEngine.Vector3 _tmp29 = transform.position;
			float _tmp30;
			float _tmp31 = _tmp30 = _tmp28;
_tmp29.x = _tmp30;
			transform.position = _tmp29;
		}
	}
	
	public static void  Main (){
	}
}
