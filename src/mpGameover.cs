/*
 * Builds the multiplayer results screen. On the server, Start reads the run's stats from slot-0
 * PlayerPrefs keys and sends each through a buffered RPC that fills a GUIText label. Buffered RPCs
 * also reach peers that connect later. It then computes a score from four parts, each scaled by
 * 25. After three seconds, any confirm input returns to the main menu.
 */
using UnityEngine;

public class mpGameover : MonoBehaviour {

	 float traveledFloat;
	 int powersInt;
	 int skillsInt;
	 int enemiesInt;
	 float totalScore;	
	 public GUIText traveled;
	 public GUIText powers;
	 public GUIText skills;
	 public GUIText enemies;
	 public GUIText score;
	
	float counter;
	
	public void Start () {
	
		  
	
	
	if(Network.isServer)
	{
	
	traveledFloat = PlayerPrefs.GetFloat("playerDistance");
	GetComponent<NetworkView>().RPC("updateTraveled",RPCMode.AllBuffered,traveledFloat);

	powersInt =  PlayerPrefs.GetInt("darkPowerRank0") + PlayerPrefs.GetInt("lightPowerRank0");
	GetComponent<NetworkView>().RPC("updatePowers",RPCMode.AllBuffered,powersInt);

	skillsInt = PlayerPrefs.GetInt("dashPower0")+ PlayerPrefs.GetInt("jumpPower0")+
				PlayerPrefs.GetInt("razorPower0")+PlayerPrefs.GetInt("antlerPower0");
	GetComponent<NetworkView>().RPC("updateSkills",RPCMode.AllBuffered,skillsInt);

	enemiesInt = PlayerPrefs.GetInt("enemyCount0");
	GetComponent<NetworkView>().RPC("updateEnemies",RPCMode.AllBuffered,enemiesInt);	
	
	// Distance is capped at 50000 before scaling, so 20000 meters gives 0.4 × 25 = 10 points.
	float traveledScore =  traveledFloat / 50000.0f ;
	if (traveledScore > 1)
		traveledScore = 1;
	
	traveledScore*=25.0f;
	 print (traveledScore);
	 
	// Powers and skills are not capped: 4 powers give 10 points, and 2 skills give 12.5.
	float powersScore =  (powersInt * 1.0f/10) ;
	
	
	powersScore*=25.0f;
	print (powersScore);
	
	float skillsScore = (skillsInt * 1.0f/4);
	skillsScore *=25.0f;
	
	print (skillsScore);
	
	// Kills cap at 200, so 100 kills give 12.5 points.
	float enemiesScore = (enemiesInt * 1.0f /200);
	if (enemiesScore > 1)
		enemiesScore = 1;

	enemiesScore *= 25.0f;	
print (enemiesScore);
	
	totalScore = traveledScore + powersScore + skillsScore + enemiesScore;
	GetComponent<NetworkView>().RPC("updateScore",RPCMode.AllBuffered,totalScore);
	}	
		
	
	
	}
	
	// Update is called once per frame
	public void Update () {
	counter += Time.deltaTime;
	// Input is ignored for the first three seconds.
	if (counter > 3)
	{	  
	if (Input.GetKeyDown(KeyCode.Return)|| Input.GetKeyDown(KeyCode.Space)
			|| Input.GetButtonDown("p1jump")||  Input.GetButtonDown("p1skill")
			|| Input.GetButtonDown("p1power")||  Input.GetMouseButtonDown(0)
			)	
			Application.LoadLevel("mainMenu");
	}	
	}
	

	[RPC]
	public void updateTraveled(float amount)
	{
	
	// The "#" format rounds to a whole number, so 1234.6 shows as "1235", and 0 shows as an empty
	// string.
	traveled.text = "You traveled "+amount.ToString("#")+" meters.";
	}

	[RPC]
	public void updatePowers(int amount)
	{
	powers.text = "You found "+amount.ToString()+ " of 10 powers.";
	}

	[RPC]
	public void updateSkills(int amount)
	{
	skills.text = "You found "+amount.ToString()+" of 4 skills.";
	}

	[RPC]
	public void updateEnemies(int amount)
	{
	enemies.text = "You collectively killed "+amount.ToString()+" enemies.";
	}

	[RPC]
	public void updateScore(float amount)
	{
		string criticism = null;
		// Each band includes its upper bound. A score of 0 or less, between 99 and 100, or above
		// 100 leaves criticism null, which concatenation prints as nothing.
		if ( amount > 0 && amount <= 30) 
			criticism = "Ouch.";
			
					if ( amount > 30 && amount <= 40)
			criticism = "You did OK...";
		
  		 
		 
		 if ( amount > 40 && amount <= 50) 
			 criticism = "Pretty good.";
		
 
		 
		 if ( amount > 50 && amount <= 65) 
			 criticism = "Nice work.";
 
		
		if ( amount > 65 && amount <= 75) 
			criticism = "Very nice!";
 
 		
		 if ( amount > 75 && amount <= 90) 
			 criticism =  "You're a master!";
		 
		 
		 if ( amount > 90 && amount <= 99 ) 
			 criticism =  "Absolutely amazing!";
		
		if ( amount == 100)
			criticism = "YOU MUST BE THE DEER GOD.";
		
		
		// The displayed number is floored, but the band was picked from the raw value, so 89.9
		// shows "89" with "You're a master!".
		int newAmount = Mathf.FloorToInt(amount); 
		score.text = "You scored "+newAmount.ToString()+" out of 100. \n"+criticism;
	}	
	
	
}
