//deerGuiManager.cs
//displays the statbars, exp star, and target object

using System.Collections;
using UnityEngine;

/// <summary>
/// Animates three horizontal status bars, a flashing hunger background and an experience icon shown
/// on this object's own GUITexture. Other code pushes new values in through updateHealth,
/// updateHunger, updateEnergy and updateExp. Each bar update stores the previous value and zeroes a
/// timer, and Update then lerps the bar's width from the old value to the new one over about 0.2
/// seconds. Energy regains one point per second only while a target set by guiTarget is held;
/// loseTarget stops that. The experience thresholds scale with a per-save value keyed on the
/// saveNum that Start reads.
/// </summary>
public class deerGuiManager : MonoBehaviour
{
	public GUITexture healthBar;
	public GUITexture hungerBar;
	public GUITexture energyBar;
	public GUITexture hungerBg;
	public Texture[] invTextures;

	/// <summary>
	/// Stats use a 0–10 scale, and Update divides by 10 to get a width fraction, so 10 is a full
	/// bar of width 1 and 4 is 0.4.
	/// </summary>
	private float healthAmount = 10;
	private float hungerAmount = 10;
	private float energyAmount = 10;
	private float oldHealth;
	private float oldHunger;
	private float oldEnergy;
	/// <summary>
	/// Each timer is a lerp progress from 0 to 1; setting it back to 0 restarts that bar's
	/// animation.
	/// </summary>
	private float healthTime;
	private float hungerTime;
	private float energyTime;
	private int expAmount;
	private float energyCounter;
	private int saveNum;
	private GameObject target;
	private bool increase;
	/// <summary>
	/// Drives the green and blue channels of the hunger background while hunger is empty; increase
	/// holds the direction of the swing.
	/// </summary>
	private float flashAmount;

	void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
	}

	void Update()
	{
		if(target != null)
		{
			if(energyAmount < 10)
			{
				// Each full second with a target adds one point through updateEnergy, which also
				// starts the bar animation; resetting to 0 drops any leftover fraction of a
				// second.
				energyCounter += Time.deltaTime;
				if(energyCounter >= 1)
				{
					energyCounter = 0;
					updateEnergy(energyAmount+1);
				}
			}
			else
			{
				energyAmount = 10;
			}
		}
		
		if(healthTime < 1)
		{
			// Scaling by 5 finishes the lerp in 0.2 seconds, about 12 frames at 60 fps; Mathf.Lerp
			// clamps t above 1, so overshoot on the last frame is harmless.
			healthTime += (Time.deltaTime*5);
			if(healthAmount >= 0)
			{
				Vector3 hVector = healthBar.transform.localScale;
				hVector.x = Mathf.Lerp((oldHealth/10),(healthAmount/10),healthTime);
				healthBar.transform.localScale = hVector;
				Vector3 hPosition = healthBar.transform.localPosition;
				// Shifting the x position by half the width gives a fixed left end at 0.215 if the
				// texture is centred on its position: health 6 gives width 0.6 and x 0.515.
				hPosition.x = 0.215f+(healthBar.transform.localScale.x/2);
				healthBar.transform.localPosition = hPosition;
			}
		}
		
		if(hungerTime < 1)
		{
			// Hunger is not clamped when set, so a negative value fails the check below and leaves
			// the bar at its last drawn width.
			hungerTime += (Time.deltaTime*5);
			if(hungerAmount >= 0)
			{
				Vector3 fVector = hungerBar.transform.localScale;
				fVector.x = Mathf.Lerp((oldHunger/10),(hungerAmount/10),hungerTime);
				hungerBar.transform.localScale = fVector;
				Vector3 fPosition = hungerBar.transform.localPosition;
				fPosition.x = 0.215f+(hungerBar.transform.localScale.x/2);
				hungerBar.transform.localPosition = fPosition;
			}
		}
		
		if(energyTime < 1)
		{
			energyTime += (Time.deltaTime*5);
			if(energyAmount >= 0)
			{
				Vector3 eVector = energyBar.transform.localScale;
				eVector.x = Mathf.Lerp((oldEnergy/10),(energyAmount/10),energyTime);
				energyBar.transform.localScale = eVector;
				Vector3 ePosition = energyBar.transform.localPosition;
				ePosition.x = 0.215f+(energyBar.transform.localScale.x/2);
				energyBar.transform.localPosition = ePosition;
			}
		}
		
		// Red stays at 0.5 while green and blue move at one unit per second between about 0 and
		// 0.5, so the tint pulses between red and grey roughly once per second.
		if(hungerAmount <= 0)
		{
			if(increase == true)
			{
				flashAmount += Time.deltaTime;
				hungerBg.GetComponent<GUITexture>().color = new Vector4(0.5f,flashAmount,flashAmount,0.5f);
				if(flashAmount > 0.5f)
				{
					increase = false;
				}
			}
			else
			{
				flashAmount -= Time.deltaTime;
				hungerBg.GetComponent<GUITexture>().color = new Vector4(0.5f,flashAmount,flashAmount,0.5f);
				if(flashAmount <= 0)
				{
					increase = true;
				}
			}
		}
		else
		{
			// Restores neutral grey and sets the direction to falling, so the next empty-hunger
			// pulse starts by fading toward red.
			flashAmount = 0.5f;
			increase = false;
			hungerBg.GetComponent<GUITexture>().color = new Vector4(0.5f,flashAmount,flashAmount,0.5f);
		}
	}

	public void updateHealth(int health)
	{
		// Clamping keeps the bar width from going negative; hunger and energy get no such clamp.
		if(health < 0)
		{
			health = 0;
		}
		healthTime = 0;
		// The old value is the previous target, not the width on screen, so a second call
		// mid-animation makes the bar jump to the earlier target first.
		oldHealth = healthAmount;
		healthAmount = health;
	}

	public void updateHunger(float hunger)
	{
		hungerTime = 0;
		oldHunger = hungerAmount;
		hungerAmount = hunger;
	}

	public void updateEnergy(float energy)
	{
		energyTime = 0;
		oldEnergy = energyAmount;
		energyAmount = energy;
	}

	public void updateExp(int exp)
	{
		// The stored type is incremented so type 0 gives a multiplier of 1; a result of 5 or more
		// leaves the icon unchanged.
		int reincarnationType = PlayerPrefs.GetInt("deerType"+saveNum);
		reincarnationType++;
		if(reincarnationType < 5)
		{
			expAmount = exp;
			// Each of the ten bands spans eleven points times the multiplier. With multiplier 2,
			// exp 30 falls in 24–44 and picks texture 1, while exp 23 sits between 22 and 24,
			// matches no band and keeps the previous texture.
			if(expAmount >= 0*reincarnationType && expAmount <= 11*reincarnationType)
			{
				GetComponent<GUITexture>().texture = invTextures[0];
			}
			if(expAmount >= 12*reincarnationType && expAmount <= 22*reincarnationType)
			{
				GetComponent<GUITexture>().texture = invTextures[1];
			}
			if(expAmount >= 23*reincarnationType && expAmount <= 33*reincarnationType)
			{
				GetComponent<GUITexture>().texture = invTextures[2];
			}
			if(expAmount >= 34*reincarnationType && expAmount <= 44*reincarnationType)
			{
				GetComponent<GUITexture>().texture = invTextures[3];
			}
			if(expAmount >= 45*reincarnationType && expAmount <= 55*reincarnationType)
			{
				GetComponent<GUITexture>().texture = invTextures[4];
			}
			if(expAmount >= 56*reincarnationType && expAmount <= 66*reincarnationType)
			{
				GetComponent<GUITexture>().texture = invTextures[5];
			}
			if(expAmount >= 67*reincarnationType && expAmount <= 77*reincarnationType)
			{
				GetComponent<GUITexture>().texture = invTextures[6];
			}
			if(expAmount >= 78*reincarnationType && expAmount <= 88*reincarnationType)
			{
				GetComponent<GUITexture>().texture = invTextures[7];
			}
			if(expAmount >= 89*reincarnationType && expAmount <= 99*reincarnationType)
			{
				GetComponent<GUITexture>().texture = invTextures[8];
			}
			// From 100 times the multiplier upward the final texture shows, and resetExp then
			// zeroes the count and, a second later, calls updateExp(0), which brings back texture
			// 0.
			if(expAmount >= 100*reincarnationType)
			{
				//the final texture indicates the animal is ready to reincarnate
				GetComponent<GUITexture>().texture = invTextures[9];
				StartCoroutine(resetExp());
			}
		}
	}

	public IEnumerator resetExp()
	{
		expAmount = 0;
		yield return new WaitForSeconds(1);
		updateExp(expAmount);
	}

	public void guiTarget(GameObject other)
	{
		// The target is only checked against null here, as the switch for energy regeneration.
		target = other;
	}

	public void loseTarget()
	{
		target = null;
	}
}
