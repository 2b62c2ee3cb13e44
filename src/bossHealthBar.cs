/*
 * Animates a boss health bar. getBossHealth sets the maximum and current health, and updateHealth
 * sets a new value. Each frame, the bar's x scale and position ease from the previous value to the
 * new one over a quarter second, because goTime grows by 4 per second. The bar destroys itself one
 * second after deleteBar. It also destroys itself once a target handed over through getTarget no
 * longer exists.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class bossHealthBar : MonoBehaviour {

	public GameObject healthBar;
	
	private int health = 0;
	private int oldHealth = 0;
	private int total = 0;
	private float goTime = 0.0F;
	
	private GameObject target;
	
	private bool canDelete = false;
	
	 public virtual void Start(){
	 
	 }

	// Update is called once per frame
	 public virtual void Update () {
	
		goTime += Time.deltaTime * 4;
	
		float healthMath = Mathf.Lerp(oldHealth, health, goTime);
	
		// Full width is 0.9375, and the left edge stays at -0.46875. At half health the scale is
		// 0.46875 and the x position is 0.46875/2 - 0.46875 = -0.234375.
		float newScaleX = healthMath/total * 0.9375F;
	
		Vector3 newScale = healthBar.transform.localScale;
		newScale.x = newScaleX;
		healthBar.transform.localScale = newScale;
		
		float newPosX = healthBar.transform.localScale.x/2 - 0.46875F;
		Vector3 newPos = healthBar.transform.localPosition;
		newPos.x = newPosX;
		healthBar.transform.localPosition = newPos;
		
		if(canDelete == true && target == null){
		
			Destroy(gameObject);	
		
		}
	
	}
	
	[RPC]
	public virtual void getBossHealth(int amount){
	
		total = amount;
		
		updateHealth(amount);
	
	}
	
	[RPC]
	public virtual void updateHealth(int amount){
	
		oldHealth = health;
		health = amount;
		
		if(health < 0){
		
			health = 0;
		
		}
		
		goTime = 0;
	
	}
	
	[RPC]
	public virtual IEnumerator deleteBar(){
	
		print("bar received message");
	
		yield return new WaitForSeconds(1);
	
		Destroy(gameObject);
	
	}
	
	public virtual void getTarget(GameObject other){
	
		target = other;
		canDelete = true;
	
	}
	
}
