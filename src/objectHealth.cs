/*
 * Tracks hit points for a breakable object and runs its death sequence. Hits from gotHit,
 * networkHit, razorHit, projectileHit, turtleBite and the touch-triggered delay RPC all start the
 * reduceHealth coroutine. Once health reaches zero, that coroutine hides the object, spawns the
 * death effect, waits dropDelay, spawns random drops, can shake the camera, counts treasure blocks
 * and then destroys the object. Start must run first, because it reads the save slot index used in
 * the PlayerPrefs keys and fixes dropLimit. The separate destroy coroutine repeats the drop
 * sequence without checking health, and when networked it sends the final removal to the server.
 */
using System;

public class objectHealth : UnityEngine.MonoBehaviour {
	public int health;
	public  bool needsDash;
	public  bool needsRazorHoof;
	public  bool destroyOnTouch;
	public  float destroyDelay;
	public  UnityEngine.GameObject deathPrefab;
	public  UnityEngine.GameObject[] itemDrop;
	public  float dropDelay;
	public  bool useDropLimit;
	public  bool exactLimit;
	public  int dropLimit;
	public  bool useCameraShake;
	/// <summary>
	/// Set by alreadyUsed. When it is true and useDropLimit is on, reduceHealth sets both dropLimit
	/// and luck to zero, so nothing drops.
	/// </summary>
	private  bool cantUse;
	/// <summary>
	/// Save slot index. It is appended to the "dashPower", "luck" and "treasureCount" keys so that
	/// each slot keeps its own values.
	/// </summary>
	private  int saveNum;
	
	public objectHealth()
	{
		health = 1;
		needsDash = true;
		destroyDelay = 1f;
		useDropLimit = true;
		dropLimit = 2;
	}
	
	public virtual void  Start ()
	{
		saveNum = UnityEngine.PlayerPrefs.GetInt("saveNum");
		if (useDropLimit)
		{
			if (!exactLimit)
			{
				// The integer Random.Range excludes its maximum, so the +1 keeps the configured
				// value reachable. A dropLimit of 2 becomes 0, 1 or 2.
				dropLimit = UnityEngine.Random.Range(0, dropLimit+1);
			}
		} else
		{
			// With no limit there is one drop per itemDrop entry. Each drop is still picked at
			// random, so the same item can repeat.
			dropLimit = itemDrop.Length;
		}
	}
	
	[UnityEngine.RPC()]
	public virtual void  networkHit ( int amount  ){
		// Unlike gotHit, this path does not check needsRazorHoof. Only the dash requirement
		// applies: either the slot's dashPower is nonzero or needsDash is false.
		if (UnityEngine.PlayerPrefs.GetInt("dashPower" + saveNum) != 0 || (!needsDash))
		{
			StartCoroutine_Auto(reduceHealth(amount));
		}
	}
	
	[UnityEngine.RPC()]
	public virtual void  networkDamage ( bool  mine , int  amount  ){
	}
	
	public virtual void  gotHit ( int  amount  ){
		// Objects that need the razor hoof ignore ordinary hits entirely. They can be damaged
		// through razorHit, which skips both checks.
		if (!needsRazorHoof)
		{
			if (UnityEngine.PlayerPrefs.GetInt("dashPower" + saveNum) != 0 || (!needsDash))
			{
				StartCoroutine_Auto(reduceHealth(amount));
			}
		}
	}
	
	public virtual void  razorHit ( int  amount  ){
		StartCoroutine_Auto(reduceHealth(amount));
	}
	
	public virtual System.Collections.IEnumerator reduceHealth ( int  amount  ){
		health -= amount;
		if (health <= 0)
		{
			int luck = 0;
			// Luck only adds to random limits. For example, a rolled dropLimit of 1 plus a stored
			// luck of 2 gives 3 drops in the loop below.
			if (useDropLimit && (!exactLimit))
			{
				luck = UnityEngine.PlayerPrefs.GetInt("luck" + saveNum);
			}
			if (cantUse && useDropLimit)
			{
				dropLimit = 0;
				luck = 0;
			}
			// Collider and renderer are turned off at once, so the object looks gone and stops
			// colliding while the coroutine waits out dropDelay on the still-living GameObject.
			if (GetComponent<UnityEngine.Collider>() != null)
			{
				GetComponent<UnityEngine.Collider>().enabled = false;
			}
			if (GetComponent<UnityEngine.Renderer>() != null)
			{
				GetComponent<UnityEngine.Renderer>().enabled = false;
			}
			if (deathPrefab != null)
			{
				 UnityEngine.Object.Instantiate(deathPrefab, transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
			}
			yield return new UnityEngine.WaitForSeconds(dropDelay);
			for (int i = 0; (i < (dropLimit + luck)); i++)
			{
				if (itemDrop.Length > 0)
				{
					UnityEngine.Vector3 randVel = new UnityEngine.Vector3(UnityEngine.Random.Range(-14f, 14f), UnityEngine.Random.Range(10f, 22f), 0);
					int randItem = UnityEngine.Random.Range(0, itemDrop.Length);
					// When offline, drops are spawned locally. On a network only the server spawns
					// them, with Network.Instantiate, and clients spawn nothing here.
					if (!UnityEngine.Network.isServer && !UnityEngine.Network.isClient)
					{
						UnityEngine.Object.Instantiate(itemDrop[randItem], transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
					} else
					{
						if (UnityEngine.Network.isServer)
						{
							UnityEngine.Network.Instantiate(itemDrop[randItem], transform.position, UnityEngine.Quaternion.Euler(0, 0, 0), 0);
						}
					}
				}
			}
			if (useCameraShake)
			{
				UnityEngine.GameObject cam = UnityEngine.GameObject.Find("001 - Camera/Gameplay Camera");
				cam.BroadcastMessage("startShaking", 0.33f, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			// Matches the exact name Unity gives an instantiated copy of the treasure-block
			// prefab. A renamed or placed-in-scene block is not counted.
			if (transform.name == "treasure-block(Clone)")
			{
				int tAmount = (UnityEngine.PlayerPrefs.GetInt("treasureCount" + saveNum)) + 1;
				UnityEngine.PlayerPrefs.SetInt("treasureCount" + saveNum, tAmount);
				// Because the test is >= 10, every break after the tenth calls
				// checkTreasureAchieve. The stored flag keeps the award to one time.
				if (tAmount >= 10)
				{
					checkTreasureAchieve();
				}
			}
			doDestroy();
		}
	}
	
	public virtual void  checkTreasureAchieve (){
		// This key has no slot suffix, so the achievement is shared by all save slots. The flag is
		// stored even when no achievementManager is found.
		int hasTreasureAchieve = UnityEngine.PlayerPrefs.GetInt("treasureHunter");
		if (hasTreasureAchieve == 0)
		{
			UnityEngine.GameObject achieveManager = UnityEngine.GameObject.Find("achievementManager");
			if (achieveManager != null)
			{
				achieveManager.SendMessage("completedAchievement", "treasureHunter");
			}
			UnityEngine.PlayerPrefs.SetInt("treasureHunter", 1);
		}
	}
	
	public virtual void  projectileHit ( int  amount  ){
		// The flag is cleared on this object for good, so later plain gotHit calls also skip the
		// dash check.
		needsDash = false;
		gotHit(amount);
	}
	
	/// <summary>
	/// Repeats the drop sequence without touching health. It ignores cantUse, spawns deathPrefab
	/// only if a Renderer exists, and always instantiates drops locally.
	/// </summary>
	public virtual System.Collections.IEnumerator destroy (){
		int luck = 0;
		if (useDropLimit && (!exactLimit))
		{
			luck = UnityEngine.PlayerPrefs.GetInt("luck" + saveNum);
		}
		if (GetComponent<UnityEngine.Collider>() != null)
		{
			GetComponent<UnityEngine.Collider>().enabled = false;
		}
		if (useCameraShake)
		{
			UnityEngine.GameObject cam = UnityEngine.GameObject.Find("001 - Camera/Gameplay Camera");
			cam.BroadcastMessage("startShaking", 0.33f, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		if (GetComponent<UnityEngine.Renderer>() != null)
		{
			GetComponent<UnityEngine.Renderer>().enabled = false;
			if (deathPrefab != null)
			{
				 UnityEngine.Object.Instantiate(deathPrefab, transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
			}
		}
		yield return new UnityEngine.WaitForSeconds(dropDelay);
		for (int i = 0; (i < (dropLimit + luck)); i++)
		{
			if (itemDrop.Length > 0)
			{
				UnityEngine.Vector3 randVel = new UnityEngine.Vector3(UnityEngine.Random.Range(-14f, 14f), UnityEngine.Random.Range(10f, 22f), 0);
				int randItem = UnityEngine.Random.Range(0, itemDrop.Length);
				UnityEngine.Object.Instantiate(itemDrop[randItem], transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
			}
		}
		// The final removal depends on role: offline and server destroy directly, while a client
		// asks the server to run doDestroy by RPC.
		if (!UnityEngine.Network.isServer && !UnityEngine.Network.isClient)
		{
			doDestroy();
		} else
		{
			if (UnityEngine.Network.isServer)
			{
				doDestroy();
			}
			if (UnityEngine.Network.isClient)
			{
				GetComponent<UnityEngine.NetworkView>().RPC("doDestroy", UnityEngine.RPCMode.Server);
			}
		}
	}
	
	public virtual void  OnTriggerEnter ( UnityEngine.Collider other  ){
		if (other.tag == "Player" || other.tag == "invisible")
		{
			if (destroyOnTouch)
			{
				// The flag is cleared before the delay starts, so repeated trigger entries start
				// only one countdown.
				destroyOnTouch = false;
				if (!UnityEngine.Network.isServer && !UnityEngine.Network.isClient)
				{
					StartCoroutine_Auto(delay());
				} else
				{
					if (UnityEngine.Network.isServer)
					{
						// The server sends the delay RPC to every peer including itself. A client
						// that is touched starts nothing on its own.
						GetComponent<UnityEngine.NetworkView>().RPC("delay", UnityEngine.RPCMode.All);
					}
				}
			}
		}
	}
	
	public virtual void  turtleBite (){
		// Dealing the full current health as damage brings a positive health to exactly zero in
		// one call.
		StartCoroutine_Auto(reduceHealth(health));
	}
	
	[UnityEngine.RPC()]
	public virtual System.Collections.IEnumerator delay (){
		yield return new UnityEngine.WaitForSeconds(destroyDelay);
		StartCoroutine_Auto(reduceHealth(health));
	}
	
	public virtual void  alreadyUsed (){
		cantUse = true;
	}
	
	[UnityEngine.RPC()]
	public virtual void  doDestroy (){
		 UnityEngine.Object.Destroy(gameObject);
	}
	
	public static void  Main (){
	}
}
