/*
 * Swaps an eagle's texture by vertical motion: rising cycles textures at frameRate, falling holds
 * the first frame, and standing still shows idle. It also destroys the object when a downward
 * raycast finds nothing.
 */
using UnityEngine;

[System.Serializable]
public class eagleAnimator : MonoBehaviour {

	public float frameRate = 8f;
	public Texture idle;
	public Texture[] textures;
	
	private CharacterController controller;
	private float counter = 0;
	private RaycastHit hit;
	private int i = 0;

	public void Start (){

		controller = GetComponent<CharacterController>();
		
	}
	
	public void Update (){

		if (Physics.Raycast(transform.position, -transform.up, out hit)) {

		}else{

			Destroy(gameObject);

		}
		
		counter += Time.deltaTime * frameRate;
		if (controller.velocity.y > 0){
			// Frame i shows once counter passes i; reaching the texture count restarts the cycle.
			if (counter < textures.Length && counter > i){
				GetComponent<Renderer>().material.mainTexture = textures[i];
				i++;
			}
			if (counter >= textures.Length){
				counter = 0;
				i = 0;
			}
			
		}
		

		if (controller.velocity.y < 0){
			GetComponent<Renderer>().material.mainTexture = textures[0];
		}

		if (controller.velocity == new Vector3(0,0,0)){
			GetComponent<Renderer>().material.mainTexture = idle;
		}
		
	}
	
}
