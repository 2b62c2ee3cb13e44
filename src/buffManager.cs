/*
 * Runs up to eight on-screen buff slots, each a GUITexture with its own countdown. addBuff maps a
 * buff id to a texture and duration, refreshes the slot already showing that texture or fills the
 * first empty one, and a setBuff method shows the icon and loads its timer. Update counts every
 * slot down each frame, blinks icons in their last three seconds, and on expiry clears the icon
 * and, for slots 0 to 6, pulls later slots forward through updateBuffs so active buffs stay packed
 * at the front.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class buffManager : MonoBehaviour {
	public GUITexture[] icons;
	public Texture[] textures;
	
	/// <summary>
	/// Seconds left per slot, indexed like icons; built with eight entries.
	/// </summary>
	private float[] counter;
	private float[] flashCounts;
	/// <summary>
	/// Half a blink period: visibility flips every 0.08 s, about six on/off cycles a second.
	/// </summary>
	private float flashSpeed = 0.08f;

	public virtual void Start ()
	{
		counter = (float[])(new Array(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f).ToBuiltin(typeof(float)));
		flashCounts = (float[])(new Array(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f).ToBuiltin(typeof(float)));
		// An empty texture is what marks a slot as free for addBuff.
		for(var i = 0; i < icons.Length; i++)
		{
		  	icons[i].GetComponent<GUITexture>().enabled = false;
		  	icons[i].texture = null;
		}
	}
	public virtual void Update ()
	{
		// A slot keeps ticking while its timer is zero or more; the frame it goes negative is its
		// last, and that same frame handles expiry below.
		if(!(counter[0] < 0)) {//falling edges of buff timers
			counter[0] = counter[0] - Time.deltaTime;
			
			//for buff icon falling edge
			if(!(counter[0] >= 3)) {//3 second buffer
				// Under three seconds left the blink timer runs; a 30 s buff blinks from 3 s down
				// to 0, about 37 flips at 0.08 s each.
				flashCounts[0] = flashCounts[0] - Time.deltaTime;
				if(!(flashCounts[0] > 0)) {
					flashCounts[0] = flashSpeed;
					if(icons[0].enabled)
						icons[0].GetComponent<GUITexture>().enabled = false;
					else
						icons[0].GetComponent<GUITexture>().enabled = true;
				}
			}
			
			// Clearing the texture stops addBuff from matching this slot, then the gap is closed
			// by shifting later slots down.
			if(!(counter[0] > 0)) {
				icons[0].texture = null;
				updateBuffs(0);
			}
		}
		
		if(!(counter[1] < 0)) {
			counter[1] = counter[1] - Time.deltaTime;
			
			//for buff icon falling edge
			if(!(counter[1] >= 3)) {//3 second buffer
				flashCounts[1] = flashCounts[1] - Time.deltaTime;
				if(!(flashCounts[1] > 0)) {
					flashCounts[1] = flashSpeed;
					if(icons[1].enabled)
						icons[1].GetComponent<GUITexture>().enabled = false;
					else
						icons[1].GetComponent<GUITexture>().enabled = true;
				}
			}
			
			if(!(counter[1] > 0)) {
				icons[1].texture = null;
				updateBuffs(1);
			}
		}
		
		if(!(counter[2] < 0)) {
			counter[2] = counter[2] - Time.deltaTime;
			
			//for buff icon falling edge
			if(!(counter[2] >= 3)) {//3 second buffer
				flashCounts[2] = flashCounts[2] - Time.deltaTime;
				if(!(flashCounts[2] > 0)) {
					flashCounts[2] = flashSpeed;
					if(icons[2].enabled)
						icons[2].GetComponent<GUITexture>().enabled = false;
					else
						icons[2].GetComponent<GUITexture>().enabled = true;
				}
			}
			
			if(!(counter[2] > 0)) {
				icons[2].texture = null;
				updateBuffs(2);
			}
		}
		
		if(!(counter[3] < 0)) {
			counter[3] = counter[3] - Time.deltaTime;
			
			//for buff icon falling edge
			if(!(counter[3] >= 3)) {//3 second buffer
				flashCounts[3] = flashCounts[3] - Time.deltaTime;
				if(!(flashCounts[3] > 0)) {
					flashCounts[3] = flashSpeed;
					if(icons[3].enabled)
						icons[3].GetComponent<GUITexture>().enabled = false;
					else
						icons[3].GetComponent<GUITexture>().enabled = true;
				}
			}
			
			if(!(counter[3] > 0)) {
				icons[3].texture = null;
				updateBuffs(3);
			}
		}
		
		if(!(counter[4] < 0)) {
			counter[4] = counter[4] - Time.deltaTime;
			
			//for buff icon falling edge
			if(!(counter[4] >= 3)) {//3 second buffer
				flashCounts[4] = flashCounts[4] - Time.deltaTime;
				if(!(flashCounts[4] > 0)) {
					flashCounts[4] = flashSpeed;
					if(icons[4].enabled)
						icons[4].GetComponent<GUITexture>().enabled = false;
					else
						icons[4].GetComponent<GUITexture>().enabled = true;
				}
			}
			
			if(!(counter[4] > 0)) {
				icons[4].texture = null;
				updateBuffs(4);
			}
		}
		
		if(!(counter[5] < 0)) {
			counter[5] = counter[5] - Time.deltaTime;
			
			//for buff icon falling edge
			if(!(counter[5] >= 3)) {//3 second buffer
				flashCounts[5] = flashCounts[5] - Time.deltaTime;
				if(!(flashCounts[5] > 0)) {
					flashCounts[5] = flashSpeed;
					if(icons[5].enabled)
						icons[5].GetComponent<GUITexture>().enabled = false;
					else
						icons[5].GetComponent<GUITexture>().enabled = true;
				}
			}
			
			if(!(counter[5] > 0)) {
				icons[5].texture = null;
				updateBuffs(5);
			}
		}
		
		if(!(counter[6] < 0)) {
			counter[6] = counter[6] - Time.deltaTime;
			
			//for buff icon falling edge
			if(!(counter[6] >= 3)) {//3 second buffer
				flashCounts[6] = flashCounts[6] - Time.deltaTime;
				if(!(flashCounts[6] > 0)) {
					flashCounts[6] = flashSpeed;
					if(icons[6].enabled)
						icons[6].GetComponent<GUITexture>().enabled = false;
					else
						icons[6].GetComponent<GUITexture>().enabled = true;
				}
			}
			
			if(!(counter[6] > 0)) {
				icons[6].texture = null;
				updateBuffs(6);
			}
		}
		
		// The last slot has nothing after it to shift, so expiry only clears its texture.
		if(!(counter[7] < 0)) {
			counter[7] = counter[7] - Time.deltaTime;
			
			//for buff icon falling edge
			if(!(counter[7] >= 3)) {//3 second buffer
				flashCounts[7] = flashCounts[7] - Time.deltaTime;
				if(!(flashCounts[7] > 0)) {
					flashCounts[7] = flashSpeed;
					if(icons[7].enabled)
						icons[7].GetComponent<GUITexture>().enabled = false;
					else
						icons[7].GetComponent<GUITexture>().enabled = true;
				}
			}
			
			if(!(counter[7] > 0)) {
				icons[7].texture = null;
			}
		}
	}
	public virtual void addBuff (float id)
	{
		// Each id picks a texture index and a duration in seconds, e.g. id 6 gives texture 1 and
		// 20 s; an unlisted id keeps texture 0 and zero seconds.
		int counterId = 0;
		float delayTime = 0;
		
		//30 second time
		if(id == 2) {
			counterId = 0;
			delayTime = 30;
		}
		
		//20 second time
		if(id == 6) {
			counterId = 1;
			delayTime = 20;
		}
		
		//30 second time
		if(id == 7) {
			counterId = 2;
			delayTime = 30;
		}
		
		//30 second time
		if(id == 5) {
			counterId = 3;
			delayTime = 30;
		}
		
		//20 second time
		if(id == 11) {
			counterId = 4;
			delayTime = 20;
		}
		
		//20 second time
		if(id == 3) {
			counterId = 5;
			delayTime = 20;
		}
		
		//20 second time
		if(id == 4) {
			counterId = 6;
			delayTime = 20;
		}
		
		//60 second time
		if(id == 17) {
			counterId = 7;
			delayTime = 60;
		}
		
		//45 second time
		if(id == 18) {
			counterId = 8;
			delayTime = 45;
		}
		
		//first check if exist already
		for(var j = 0; j < icons.Length; j++) {
			// A buff already on screen only has its slot timer reset to the new duration rather
			// than taking a second slot.
			if(icons[j].texture == textures[counterId]) {
				if(j == 0)
					setBuffOne(delayTime);
				if(j == 1)
					setBuffTwo(delayTime);
				if(j == 2)
					setBuffThree(delayTime);
				if(j == 3)
					setBuffFour(delayTime);
				if(j == 4)
					setBuffFive(delayTime);
				if(j == 5)
					setBuffSix(delayTime);
				if(j == 6)
					setBuffSeven(delayTime);
				if(j == 7)
					setBuffEight(delayTime);
				return;
			}
		}
		
		//then enact
		for(var i = 0; i < icons.Length; i++) {
			// Otherwise the first empty slot takes it; if none is empty nothing is shown.
			if(icons[i].texture == null) {
				icons[i].texture = textures[counterId];
				
				if(i == 0)
					setBuffOne(delayTime);
				if(i == 1)
					setBuffTwo(delayTime);
				if(i == 2)
					setBuffThree(delayTime);
				if(i == 3)
					setBuffFour(delayTime);
				if(i == 4)
					setBuffFive(delayTime);
				if(i == 5)
					setBuffSix(delayTime);
				if(i == 6)
					setBuffSeven(delayTime);
				if(i == 7)
					setBuffEight(delayTime);
				break;
			}
		}
	}
	public virtual void setBuffOne (float delay)
	{
		icons[0].GetComponent<GUITexture>().enabled = true;
		counter[0] = delay;
	}
	
	public virtual void setBuffTwo (float delay)
	{
		icons[1].GetComponent<GUITexture>().enabled = true;
		counter[1] = delay;
	}
	
	public virtual void setBuffThree (float delay)
	{
		icons[2].GetComponent<GUITexture>().enabled = true;
		counter[2] = delay;
		
		//call achievement
		int checkNow = PlayerPrefs.GetInt("jackOfAllTrades");
		// Slot index 2 is filled only when front-packed slots hold at least three buffs; the
		// PlayerPrefs flag keeps the award to once.
		if(checkNow == 0) {
			setAchieve();
		}
	}
	
	public virtual void setBuffFour (float delay)
	{
		icons[3].GetComponent<GUITexture>().enabled = true;
		counter[3] = delay;
	}
	
	public virtual void setBuffFive (float delay)
	{
		icons[4].GetComponent<GUITexture>().enabled = true;
		counter[4] = delay;
	}
	
	public virtual void setBuffSix (float delay)
	{
		icons[5].GetComponent<GUITexture>().enabled = true;
		counter[5] = delay;
	}
	
	public virtual void setBuffSeven (float delay)
	{
		icons[6].GetComponent<GUITexture>().enabled = true;
		counter[6] = delay;
	}
	
	public virtual void setBuffEight (float delay)
	{
		icons[7].GetComponent<GUITexture>().enabled = true;
		counter[7] = delay;
	}
	
	/// <summary>
	/// Slots point+1 to 7 each move down one, carrying texture and remaining time, then slot 7 is
	/// emptied. E.g. point 2: slot 2 takes slot 3, and so on up to slot 6 taking slot 7.
	/// </summary>
	public virtual void updateBuffs (int point)
	{
		for(var i = point; i < icons.Length - 1; i++) {
			icons[i].texture = icons[i + 1].texture;
			icons[i].GetComponent<GUITexture>().enabled = true;
			
			counter[i] = counter[i + 1];
		}
		
		icons[7].texture = null;
		// Zero, not negative, so slot 7 runs one more expiry pass next frame, which only clears
		// its already-empty texture.
		counter[7] = 0;
	}
	
	/// <summary>
	/// Rechecks the flag before reporting; the flag is saved even when no achievementManager object
	/// is found.
	/// </summary>
	public virtual void setAchieve ()
	{
		int check = PlayerPrefs.GetInt("jackOfAllTrades");
		if(check == 0) {
			GameObject achObj = GameObject.Find("achievementManager");
			if(achObj != null)
				achObj.SendMessage("completedAchievement", "jackOfAllTrades");
			PlayerPrefs.SetInt("jackOfAllTrades", 1);
		}
	}
}
