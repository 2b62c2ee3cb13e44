/*
 * Runs the deer-or-human choice screen. After an 8-second delay, stick or key input highlights one
 * of two blocks, and a jump or skill press confirms the choice. Confirming blocks further choices,
 * fades the human figure and tells the camera to zoom on the chosen block. Two seconds later it
 * tells the fader to load the matching scene. Choosing deer writes per-slot save flags; choosing
 * human reports its achievement the first time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class choiceManager : MonoBehaviour {
	
	public GameObject deerBlock, humanBlock;
	public GameObject human;
	public GameObject cam, fader;

	
	/// <summary>
	/// These flags latch the stick: a held push selects once, and the stick must come back through
	/// center before the same direction counts again.
	/// </summary>
	private bool canChoose, canMoveLeft = true, canMoveRight = true;
	/// <summary>
	/// 0 means nothing is highlighted yet, so a confirm press does nothing; 1 is deer and 2 is
	/// human.
	/// </summary>
	private int controllerPos;
	private int saveNum;
	
	// Use this for initialization
	public virtual IEnumerator Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		yield return new WaitForSeconds(8);
		canChoose = true;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if(canChoose) {
			if(Input.GetAxis("p1horizontal")<0 && canMoveLeft) {
				setupDeer();
			}
			if(Input.GetAxis("p1horizontal")>=0) {
				canMoveLeft = true;
			}
			
			if(Input.GetAxis("p1horizontal")>0 && canMoveRight) {
				setupHuman();
			}
			if(Input.GetAxis("p1horizontal")<=0) {
				canMoveRight = true;
			}
				
			if(Input.GetButtonDown("key1left")) {
				setupDeer();
			}
			if (Input.GetButtonDown("key1right")) {
				setupHuman();
			}
			if(Input.GetButtonDown("p1jump") || Input.GetButtonDown("key1skill")) {
				if(controllerPos == 1) {
					StartCoroutine(choseDeer());
				}
				if(controllerPos == 2) {
					StartCoroutine(choseHuman());
				}
			}
		}
	}
	
	public virtual void setupDeer() {
		canMoveLeft = false;
		deerBlock.GetComponent<Renderer>().material.color = new Vector4(1,1,1,1);
		humanBlock.GetComponent<Renderer>().material.color = new Vector4(0,0,0,1);
		controllerPos = 1;
	}
	
	public virtual void setupHuman() {
		canMoveRight = false;
		deerBlock.GetComponent<Renderer>().material.color = new Vector4(0,0,0,1);
		humanBlock.GetComponent<Renderer>().material.color = new Vector4(1,1,1,1);
		controllerPos = 2;
	}
	
	public virtual IEnumerator choseDeer() {
		// canChoose is cleared before the two-second wait, so more confirm presses cannot start
		// the sequence again.
		if(canChoose==true) {
			canChoose = false;
			PlayerPrefs.SetInt("deerType"+saveNum, 5);
			PlayerPrefs.SetInt("gameFinished"+saveNum, 1);
			human.BroadcastMessage("doCustomFade", SendMessageOptions.DontRequireReceiver);
			human.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			cam.BroadcastMessage("zoomDeer", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(2);
			fader.BroadcastMessage("loadDeer", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual IEnumerator choseHuman() {
		if(canChoose==true) {
			
			// The achievement manager is looked up by name and may be absent. The flag is set
			// either way, and the manager's own sweep later reports every set flag.
			int type = PlayerPrefs.GetInt("chooseHuman");
			if(type==0) {
				GameObject achObj = GameObject.Find("achievementManager");
				if(achObj!=null) {
					achObj.SendMessage("completedAchievement", "chooseHuman");
				}
				PlayerPrefs.SetInt("chooseHuman", 1);
			}

			
			canChoose = false;
			human.BroadcastMessage("doCustomFade", SendMessageOptions.DontRequireReceiver);
			human.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			cam.BroadcastMessage("zoomHuman", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(2);
			fader.BroadcastMessage("loadHuman", SendMessageOptions.DontRequireReceiver);
		}
	}
}
