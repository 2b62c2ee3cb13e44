/*
 * Picks a bird's texture each frame from its velocity, read from the sync script on a remote
 * network copy and from the CharacterController otherwise. Falling faster than 2 units per second
 * cycles the textures at frameRate, slower vertical motion shows the glide frame, and zero
 * velocity shows perch; the perch check runs last, so it wins.
 */
using UnityEngine;

[System.Serializable]
public class cardinalAnimator : MonoBehaviour {

	public float frameRate = 8f;
	public Texture[] textures;
	public int glideNum = 4;
	public Texture perch;
	public objectNetUpdate syncScript;

	private float counter = 0;
	private CharacterController controller;
	private Vector3 vel;
	private bool checkGrounded = false;
	private int i = 0;

	public void Start (){
		controller = GetComponent<CharacterController>();
		if (syncScript == null){
			syncScript = GetComponent<objectNetUpdate>();
		}
	}
	
	public void Update (){
		if (Network.isClient || Network.isServer){
			if (!GetComponent<NetworkView>().isMine){
				vel = syncScript.checkVelocity();
			}else{
				vel = controller.velocity;
			}
		}else{
			vel = controller.velocity;
		}

		if (vel.y < -2){
			counter += Time.deltaTime * frameRate;
			// Frame i shows once counter passes i, so 8 frames per second by default.
			if (counter > i){
				GetComponent<Renderer>().material.mainTexture = textures[i];
				i++;
				if (i >= textures.Length){
					i = 0;
					counter = 0;
				}
			}
			
		}

		if (vel.y >= -2 && GetComponent<Renderer>().material.mainTexture != textures[glideNum]){
			GetComponent<Renderer>().material.mainTexture = textures[glideNum];
		}

		if (vel.x == 0 && vel.y == 0 && GetComponent<Renderer>().material.mainTexture != perch){
			GetComponent<Renderer>().material.mainTexture = perch;
		}
		
	}
	
}
