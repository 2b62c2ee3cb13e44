/*
 * Lets a player tagged Player or invisible eat this food while inside its trigger. It can eat by
 * pressing up, pushing the controller stick up, tapping the middle third of the screen, pulling
 * the on-screen stick down, or on contact when eatOnTouch is set. eatPlant acts only for the
 * locally owned player object or offline, and only when the slot's isCarnivore value is 0. It then
 * counts meals and mushrooms in PlayerPrefs, awards two one-time achievements, sends gotFood with
 * healthAmount to the player, and destroys the food. Destruction calls doDestroy directly offline
 * or as an RPC to all peers when networked.
 */
using UnityEngine;

public class food : MonoBehaviour {
	public int healthAmount = 1;
	
	public GameObject eatParticles;
	
	public bool eatOnTouch;
	
	private bool canEat = false;
	private GameObject target;
	
	private bool mobilePressed;
	
	private GameObject joyIn;
	private GameObject joyOut;
	
	/// <summary>
	/// Save slot read once at Start; the per-slot PlayerPrefs keys append it.
	/// </summary>
	private int saveNum;
	
	void Start(){
		saveNum = PlayerPrefs.GetInt("saveNum");
		joyIn = GameObject.Find("GUI/joystickinner");
		joyOut = GameObject.Find("GUI/joystickouter");
	}
	
	void Update () {
		RaycastHit hit;
		// The downward raycast runs every frame; networked, only the server removes unsupported
		// food through Network.Destroy, and clients leave it.
		if(Physics.Raycast (transform.position, -transform.up, out hit) == true){
			//fine
		} else {
			if(Network.isServer || Network.isClient){
				if(Network.isServer){
					Network.Destroy(gameObject);
				}
			} else {
				Destroy(gameObject);
			}
		}
		if(Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") > 0.75f||Input.GetAxis("win-dpad-vert") > 0.75f||Input.GetAxis("lin-dpad-vert") > 0.75f||Input.GetKeyDown(KeyCode.Menu)){
			// canEat is true only between trigger enter and exit, so target then holds the player.
			if(canEat == true){
				eatPlant(target);
			}
		}
		if(OuyaSDK.OuyaInput.GetAxis(0,OuyaSDK.OuyaController.AXIS_LS_Y) > 0.5f){
			if(canEat == true){
				eatPlant(target);
			}
		}
		if(Input.touchCount > 0){
			if(mobilePressed == false){
				//mobile controls
				foreach(Touch touch in Input.touches){
					//left
					if(touch.position.x > Screen.width / 3){
						//right
						if(touch.position.x < Screen.width / 3 * 2){
							//middle
							mobilePressed = true;
							if(canEat == true){
								eatPlant(target);
							}
						}
					}
				}
			}
		} else {
			mobilePressed = false;
		}
		// Pulling the on-screen stick down, below the outer ring's centre, also counts as eating.
		if(joyIn.transform.position.y < joyOut.transform.position.y){
			if(canEat == true){
				eatPlant(target);
			}
		}
	}
	
	void OnTriggerEnter (Collider other){
		if(other.tag == "Player" || other.tag == "invisible"){
			target = other.gameObject;
			canEat = true;
			if(eatOnTouch == true){
				eatPlant(other.gameObject);
			}
		}
	}
	void OnTriggerExit (Collider other){
		if(other.tag == "Player" || other.tag == "invisible"){
			target = null;
			canEat = false;
		}
	}
	void eatPlant (GameObject other){
		// GetComponent<NetworkView>() is reached only while networked; offline the third clause
		// passes without it.
		if((Network.isServer && other.GetComponent<NetworkView>().isMine) || (Network.isClient && other.GetComponent<NetworkView>().isMine) || (Network.isServer == false && Network.isClient == false)){
			var isCarn = PlayerPrefs.GetInt("isCarnivore"+saveNum);
			// Any nonzero isCarnivore value leaves the food uneaten and canEat unchanged.
			if(isCarn == 0){
				// One meal per food: the other eat inputs of this frame find it eaten.
				canEat = false;
				var foodAchieve = PlayerPrefs.GetInt("foodAchieve"+saveNum) + 1;
				PlayerPrefs.SetInt("foodAchieve"+saveNum,foodAchieve);
				// Using >= means checkFoodAchieve runs on the 100th meal and every one after; its
				// hungryJack flag awards the achievement once.
				if(foodAchieve >= 100){
					checkFoodAchieve();
				}
				// Only an object named exactly mushroom counts toward the 25 needed for foodie.
				if(transform.name == "mushroom"){
					//check for foodie
					var mushroomCount = PlayerPrefs.GetInt("mushroomCount"+saveNum) + 1;
					PlayerPrefs.SetInt("mushroomCount"+saveNum,mushroomCount);
					
					if(mushroomCount >= 25){
						checkMushroomAchieve();
					}
				}
				other.BroadcastMessage("gotFood",healthAmount,SendMessageOptions.DontRequireReceiver);
				if(Network.isServer == false && Network.isClient == false){
					doDestroy();
				} else {
					GetComponent<NetworkView>().RPC("doDestroy",RPCMode.All);
				}
			}
		}
	}
	void checkFoodAchieve(){
		// The achievement flags have no saveNum suffix, so they are shared by every save slot.
		var achieve = PlayerPrefs.GetInt("hungryJack");
		if(achieve == 0){
			var manager = GameObject.Find("achievementManager");
			if(manager != null){
				manager.SendMessage("completedAchievement","hungryJack");
			}
			PlayerPrefs.SetInt("hungryJack",1);
		}
	}
	void checkMushroomAchieve(){
		var achieve = PlayerPrefs.GetInt("foodie");
		if(achieve == 0){
			var manager = GameObject.Find("achievementManager");
			if(manager != null){
				manager.SendMessage("completedAchievement","foodie");
			}
			PlayerPrefs.SetInt("foodie",1);
		}
	}
	/// <summary>
	/// Removes the food without feeding, counting or awarding, with the same offline or RPC split
	/// as eatPlant.
	/// </summary>
	void stoleFood(){
		if(Network.isServer == false && Network.isClient == false){
			doDestroy();
		} else {
			GetComponent<NetworkView>().RPC("doDestroy",RPCMode.All);
		}
	}
	[RPC] void doDestroy(){
		// The particle prefab is optional; the food is destroyed either way.
		if(eatParticles != null){
			Instantiate(eatParticles,transform.position,Quaternion.Euler(0,0,0));
		}
		Destroy(gameObject);
	}
}
