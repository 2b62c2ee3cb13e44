/*
 * Shows a skull icon for the saved life-essence count. On start it reads the save slot, shows the
 * count and attaches a particle effect to the player. The icon fades in at once, and after two
 * seconds it starts sliding toward a fixed screen corner. glowEyes lights the eyes for a second,
 * then either restores the normal texture or fades out and destroys the icon when no essence is
 * left.
 */
using UnityEngine;
using System.Collections;

public class deerSkull : MonoBehaviour {

	public Texture			offTxtr;
	public Texture			onTxtr;
	public GameObject		skullParticle;
	public GUIText			amountText;
	private float			goTime;
	private bool			canMove;
	/// <summary>
	/// Starts true so the fade-in begins on the first frame.
	/// </summary>
	private bool			fadeIn = true;
	private bool			fadeOut;
	private int				amount;
	private int				saveNum;

	public IEnumerator Start () {
		// Must be read before updateAmount, because the essence key is built from it.
		saveNum = PlayerPrefs.GetInt("saveNum");
		updateAmount();

		GameObject player = GameObject.Find("Player");
		GameObject ptc = Instantiate(skullParticle, player.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
		ptc.transform.parent = player.transform;
		yield return new WaitForSeconds(2);
		canMove = true;
	}
	public void Update () {
		if(fadeIn == true) {
			Color tempColor = GetComponent<GUITexture>().color;
			// Alpha rises by half a unit per second, so from 0 it passes 0.5 after about one
			// second and the fade-in stops.
			tempColor.a = GetComponent<GUITexture>().color.a + Time.deltaTime/2;
			GetComponent<GUITexture>().color = tempColor;
			if(GetComponent<GUITexture>().color.a > 0.5f) {
				fadeIn = false;
			}
		}
		if(fadeOut == true) {
			Color tempColor = GetComponent<GUITexture>().color;
			tempColor.a = GetComponent<GUITexture>().color.a - Time.deltaTime/2;
			GetComponent<GUITexture>().color = tempColor;
			// Alpha falls at the same rate, and the object is destroyed once it drops below zero.
			if(GetComponent<GUITexture>().color.a < 0) {
				Destroy (gameObject);
			}
		}
		if(canMove == true) {
			// Lerp starts from the current position each frame, so the icon eases in and settles
			// exactly on the target once goTime reaches 1, four seconds after moving begins.
			goTime += Time.deltaTime/4;
			transform.position = Vector3.Lerp(transform.position, new Vector3(0.06f, 0.1f, -10), goTime);
		}
	}

	public void quickMove() {
		canMove = true;
	}

	public IEnumerator glowEyes() {
		canMove = false;
		GetComponent<GUITexture>().texture = onTxtr;
		yield return new WaitForSeconds(1);
		// At zero or below the icon fades out; otherwise it returns to the unlit texture.
		int checkAmount = PlayerPrefs.GetInt("lifeEssence"+saveNum);
		if(checkAmount <= 0) {
			fadeOut = true;
		}else{
			GetComponent<GUITexture>().texture = offTxtr;
		}
	}

	public void updateAmount () {
		amount = PlayerPrefs.GetInt("lifeEssence"+saveNum);
		// A count of one or less hides the text, and ten or more checks the achievement.
		if(amount > 1) {
			amountText.text = amount.ToString();
			amountText.enabled = true;
			if(amount >= 10) {
				checkAchieve();
			}
		}else{
			amountText.enabled = false;
		}
	}

	public void checkAchieve () {
		int hasAchieve = PlayerPrefs.GetInt("oneUpper");
		if(hasAchieve == 0) {
			GameObject gameManager = GameObject.Find("achievementManager");
			if(gameManager != null) {
				gameManager.SendMessage("completedAchievement", "oneUpper");
			}
			// The flag is set even when no manager is found, so later calls skip the message.
			PlayerPrefs.SetInt("oneUpper", 1);
		}
	}
}
