/*
 * Runs an eagle boss in two phases. Before babiesGone, getPlayer makes it fly at the player, carry
 * them past nestPointOne to nestPointTwo, drop them and return to its start. After babiesDied it
 * hovers toward a random point high above the player, then dives at them, and gotHit can hurt it.
 * Movement blends from oldVel to a unit direction times speed as goTime rises. newTarget starts
 * the health bar and boss music; death or an empty downward raycast tears them down.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class eagleBehavior : MonoBehaviour {

	public Transform nestPointOne;
	public Transform nestPointTwo;
	public float speed = 12f;
	public AudioClip eagleSound;
	public int health = 20;
	public Material hurtMaterial;
	public GameObject rewardItem;
	public GameObject deathAnim;
	public GameObject healthBar;

	private bool grabbingPlayer = false;
	private bool havePlayerOne = false;
	private bool havePlayerTwo = false;
	private bool goHome = false;
	private GameObject target;
	private CharacterController controller;
	private Vector3 origPos;
	private float origX;
	private Vector3 vel;
	private Vector3 oldVel;
	private float goTime = 0;
	private float transSpeed = 1.5f;
	private bool babiesGone = false;
	private bool isAttacking = false;
	private float attackCounter = 0;
	private bool switchDir = false;
	private Vector3 attackPoint;
	private Material origMaterial;
	private bool canHurt = false;
	private bool isDead = false;
	private RaycastHit hit;
	private GameObject bossBar;
	private GameObject music;

	public void Start (){
		origPos = transform.position;
		origX = transform.localScale.x;
		controller = GetComponent<CharacterController>();
		origMaterial = GetComponent<Renderer>().material;
		music = GameObject.Find("Music");
	}

	public void Update (){

		// Velocity at or below 0.5 keeps the original scale and at or above flips it; at exactly
		// 0.5 both run and the flip wins.
		if (controller.velocity.x <= 0.5f){
			transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
		}
		if (controller.velocity.x >= 0.5f){
			transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
		}


		if (!isDead){
			if (target != null){
				if (!babiesGone){
					if (grabbingPlayer){
						vel = (target.transform.position - transform.position).normalized;
					}
					if (havePlayerOne){
						vel = (nestPointOne.position - transform.position).normalized;
						float distOne = Vector3.Distance(nestPointOne.transform.position, transform.position);
						// A waypoint counts as reached within 0.33 units; updateOldVel with
						// transSpeed 1 makes the turn to the next leg ease over one second.
						if (distOne < 0.33f){
							transSpeed = 1;
							updateOldVel();
							havePlayerOne = false;
							havePlayerTwo = true;
						}
					}
					if (havePlayerTwo){
						vel = (nestPointTwo.position - transform.position).normalized;
						float distTwo = Vector3.Distance(nestPointTwo.transform.position, transform.position);
						if (distTwo < 0.33f){
							transSpeed = 1;
							// Unparenting before eagleLetGo releases the carried player at the
							// second nest point.
							target.transform.parent = null;
							target.BroadcastMessage("eagleLetGo", SendMessageOptions.DontRequireReceiver);
							updateOldVel();
							havePlayerTwo = false;
							goHome = true;
							GetComponent<AudioSource>().PlayOneShot(eagleSound);
						}
					}
					if (goHome){
						vel = (origPos - transform.position).normalized;
						float distHome = Vector3.Distance(origPos, transform.position);
						if (distHome < 0.33f){
							// Zero old and new velocity with goTime 1 stops the eagle dead at
							// home.
							oldVel = new Vector3(0,0,0);
							vel = new Vector3(0, 0, 0);
							goTime = 1;
							goHome = false;
						}
					}


				}else{

					if (!isAttacking){
						vel = (attackPoint - transform.position).normalized;
						attackCounter += Time.deltaTime;
						// Phase-two cycle: hover toward attackPoint, shift it up to 20 units
						// sideways at 3.5 s, then dive at 5.5 s. babiesDied sets attackCounter to
						// 1, so the first shift comes 2.5 s later.
						if (attackCounter > 3.5f && !switchDir){
							switchDir = true;
							goTime = 0;
							oldVel = controller.velocity;
							attackPoint.x = attackPoint.x + Random.Range(-20f, 20f);
						}
						if (attackCounter > 5.5f){
							attackCounter = 0;
							isAttacking = true;
						}
					}else{
						vel = (target.transform.position - transform.position).normalized;
				
					}	

				}
			
		}

		// Movement runs only while alive, so the eagle holds still during the death flashes.
		goTime += Time.deltaTime * transSpeed;
		// Only the new direction is scaled by speed, because oldVel is already a controller
		// velocity; with transSpeed 1.5 a blend completes in about 0.67 s.
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime * speed, goTime));
		}

		// With nothing below, the eagle removes its health bar, stops the boss music and destroys
		// itself.
		if (!Physics.Raycast(transform.position, -transform.up, out hit)) {
			if (bossBar != null){
				Destroy(bossBar);
			}
			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);

		}
		
	}

	/// <summary>
	/// Restarts the grab from any phase-one leg, easing from the current velocity.
	/// </summary>
	public void getPlayer(GameObject other){
		if (!babiesGone){
			target = other;
			grabbingPlayer = true;
			goHome = false;
			havePlayerOne = false;
			havePlayerTwo = false;
			updateOldVel();
		}
	}

	/// <summary>
	/// The player is parented to the eagle at a fixed offset, and the blend starts from an upward 4
	/// so it lifts first; transSpeed 4 finishes that blend in a quarter second.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		if (grabbingPlayer){
			if (other.tag == "Player" || other.tag == "invisible"){
				GetComponent<AudioSource>().PlayOneShot(eagleSound);
				other.BroadcastMessage("grabbedByEagle", SendMessageOptions.DontRequireReceiver);
				target.transform.parent = transform;
				oldVel = new Vector3(0, 4, 0);
				goTime = 0;
				transSpeed = 4;
				target.transform.localPosition = new Vector3(-0.1f, -0.175f, 0);
				havePlayerOne = true;
				grabbingPlayer = false;
			}
		}

		if (isAttacking){
			if (other.tag == "Player" || other.tag == "invisible"){
				resetAttack(true);
			}
		}

	}

	/// <summary>
	/// Ends a dive, dealing 3 damage when attacked is true, and picks a new hover point up to 20
	/// units to either side and 25 above the target. It reads target, so it needs one.
	/// </summary>
	public void resetAttack(bool attacked){
		if (!isDead){
			GetComponent<AudioSource>().PlayOneShot(eagleSound);
			if (attacked){
				target.BroadcastMessage("OnDamage", 3,SendMessageOptions.DontRequireReceiver);
			}
			isAttacking = false;
			attackCounter = 0;
			goTime = 0;
			oldVel = controller.velocity;
			switchDir = false;
			attackPoint = new Vector3(target.transform.position.x + Random.Range(-20f, 20f), target.transform.position.y + 25, 0);
			
		}
	}

	/// <summary>
	/// canHurt starts false, so hits do nothing before babiesDied; resetHurt re-enables them after
	/// 0.25 s. Each accepted hit also cancels any dive.
	/// </summary>
	public void gotHit(int amount){
		if (canHurt && !isDead){
			canHurt = false;
			health -= amount;
			resetAttack(false);
			bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			if (health <= 0){
				bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);
				music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
				isDead = true;
				StartCoroutine(deathAnimation());
			}
			StartCoroutine(resetHurt());
		}
	}

	public IEnumerator deathAnimation() {
	
		Texture getTxtr;
		oldVel = new Vector3(0,0,0);
		vel = new Vector3(0, 0.1f, 0);
		goTime = 1;
		// Twenty flashes alternate the original and hurt materials, waiting 0.6/(i+1) seconds:
		// 0.6, 0.3, 0.2 and so on, about 2.2 s in all.
		for (int i = 0;i < 20; i++){
			if (GetComponent<Renderer>().material != origMaterial){
				getTxtr = GetComponent<Renderer>().material.mainTexture;
				GetComponent<Renderer>().material = origMaterial;
				GetComponent<Renderer>().material.mainTexture = getTxtr;
			}else{
				getTxtr = GetComponent<Renderer>().material.mainTexture;
				GetComponent<Renderer>().material = hurtMaterial;
				GetComponent<Renderer>().material.mainTexture = getTxtr;
			}

			yield return new WaitForSeconds (0.6f / (i+1));
		}
		
		Instantiate(rewardItem, transform.position, Quaternion.Euler(0, 0, 0));
		Instantiate(deathAnim, transform.position, Quaternion.Euler(0, 0, 0));
		// The achievement is granted once; PlayerPrefs keeps 1 under "eagleEye" afterwards.
		int checkAchieve = PlayerPrefs.GetInt("eagleEye");
        if (checkAchieve == 0){
        	GameObject achObj = GameObject.Find("achievementManager");
        	if (achObj != null){

        		achObj.SendMessage("completedAchievement", "eagleEye");

        	}
        	PlayerPrefs.SetInt("eagleEye", 1);
        }
		// The boss check comes after "eagleEye" is set, so the eagle can be the fifth boss.
		GameObject achSet = GameObject.Find("achievementManager");
		if (achSet != null)
		achSet.SendMessage("checkBossesAchieve", SendMessageOptions.DontRequireReceiver);

		Destroy(gameObject);

	}
	
	public IEnumerator resetHurt(){
	
		// Each material swap copies the current texture across so the shown frame survives the
		// flash.
		Texture getTxtr = GetComponent<Renderer>().material.mainTexture;
		GetComponent<Renderer>().material = hurtMaterial;
		GetComponent<Renderer>().material.mainTexture = getTxtr;
		yield return new WaitForSeconds (0.25f);
		getTxtr = GetComponent<Renderer>().material.mainTexture;
		GetComponent<Renderer>().material = origMaterial;
		GetComponent<Renderer>().material.mainTexture = getTxtr;
		canHurt = true;
	}
		
	/// <summary>
	/// Starts a new blend from the controller's actual velocity.
	/// </summary>
	public void updateOldVel(){
		oldVel = controller.velocity;
		goTime = 0;
	}

	/// <summary>
	/// The health bar and boss song start only on the first call; later calls just change target.
	/// </summary>
	public void newTarget(GameObject other){
		if (!babiesGone){
			target = other;
			if (bossBar == null){
				bossBar = (Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0), Quaternion.Euler(0, 0, 0)) as GameObject);
				bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
				music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
			}
		
		}
	}

	/// <summary>
	/// Switches to phase two: speed 16, a first hover point 30 units straight up, and the eagle
	/// becomes hurtable; its cry plays one second later.
	/// </summary>
	public IEnumerator babiesDied(){
		babiesGone = true;
		speed = 16;
		transSpeed = 1.5f;
		attackCounter = 1;
		goTime = 0;
		attackPoint = transform.position + new Vector3(0, 30, 0);
		oldVel = controller.velocity;
		canHurt = true;
		yield return new WaitForSeconds (1f);
		GetComponent<AudioSource>().PlayOneShot(eagleSound);
	}
	
}
