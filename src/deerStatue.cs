/*
 * Runs a statue that grants a power. A collider tagged Player or invisible that stays in its
 * trigger for over two seconds activates it, and updatePowers records the new power rank in
 * PlayerPrefs for the current save slot. Start reads the saved dark and light ranks to disable a
 * statue whose power is already owned, Update counts the stay time, and the trigger callbacks
 * start and reset that count. Networked games run updatePowers on every peer through an RPC, and
 * enemies inside the trigger are sent a hit each physics step.
 */
using System;
using UnityEngine;

[System.Serializable]
public class deerStatue : MonoBehaviour
{
    /// <summary>
    /// Matched against ten names. fire, ice, hailstorm, fireshield and lightning are dark ranks 1
    /// to 5, and light, vine, teleport, divine and tame are light ranks 1 to 5.
    /// </summary>
    public string statuePower;
    public Material offMat;
    public Material onMat;
    public GameObject chargeParticle;
    public GameObject addPowerGUI;
    public bool eyesActive;
    /// <summary>
    /// Cleared once the power is owned or granted. While false, entering the trigger does nothing
    /// and Update returns at once.
    /// </summary>
    private bool canUse;
    private bool isActivating;
    private float activateCounter;
    /// <summary>
    /// Save slot index, appended to every per-slot PlayerPrefs key.
    /// </summary>
    private int saveNum;
    public deerStatue()
    {
        this.canUse = true;
    }
    
    
    public virtual void Start()
    {
        this.saveNum = PlayerPrefs.GetInt("saveNum");
        int darkRank = PlayerPrefs.GetInt("darkPowerRank" + this.saveNum);
        int lightRank = PlayerPrefs.GetInt("lightPowerRank" + this.saveNum);
        // A statue is disabled when its track's saved rank is at or above its tier. For example,
        // hailstorm is tier 3, so darkRank 3 or 4 disables it, while darkRank 2 leaves it usable.
        // The eye material below is set either way.
        if ((((((((((this.statuePower == "fire") && (darkRank >= 1)) || ((this.statuePower == "ice") && (darkRank >= 2))) || ((this.statuePower == "hailstorm") && (darkRank >= 3))) || ((this.statuePower == "fireshield") && (darkRank >= 4))) || ((this.statuePower == "lightning") && (darkRank >= 5))) || ((this.statuePower == "light") && (lightRank >= 1))) || ((this.statuePower == "vine") && (lightRank >= 2))) || ((this.statuePower == "teleport") && (lightRank >= 3))) || (((this.statuePower == "divine") && (lightRank >= 4)) || ((this.statuePower == "tame") && (lightRank >= 5))))
        {
            this.canUse = false;
        }
        if (!this.eyesActive)
        {
            this.GetComponent<Renderer>().material = this.offMat;
        }
        else
        {
            this.GetComponent<Renderer>().material = this.onMat;
        }
        // chargeParticle must be assigned and must carry a ParticleSystem.
        this.chargeParticle.GetComponent<ParticleSystem>().Stop();
    }
    
    public virtual void Update()
    {
        if ((!this.canUse) || (!this.isActivating))
        {
            return;
        }
        this.activateCounter = this.activateCounter + Time.deltaTime;
        // Fires on the first frame the counter passes 2 seconds. Setting canUse false below makes
        // this happen only once.
        if (!(this.activateCounter <= 2f))
        {
            this.GetComponent<Renderer>().material = this.onMat;
            this.chargeParticle.GetComponent<ParticleSystem>().Stop();
            GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
            cam.SendMessage("startShaking", 2f, SendMessageOptions.DontRequireReceiver);
            this.canUse = false;
            if ((!Network.isServer) && (!Network.isClient))
            {
                this.updatePowers();
            }
            else
            {
                // RPCMode.All also runs updatePowers on this peer, so each peer writes its own
                // PlayerPrefs.
                this.GetComponent<NetworkView>().RPC("updatePowers", RPCMode.All, new object[0]);
            }
        }
    }
    
    public virtual void OnTriggerEnter(Collider other)
    {
        // && binds before ||, so either tag starts charging only while canUse is true.
        if ((other.tag == "Player") && this.canUse || ((other.tag == "invisible") && this.canUse))
        {
            this.isActivating = true;
            this.chargeParticle.GetComponent<ParticleSystem>().Play();
        }
    }
    
    public virtual void OnTriggerExit(Collider other)
    {
        // Leaving resets the count without checking canUse, so a partial charge restarts from
        // zero.
        if ((other.tag == "Player") || (other.tag == "invisible"))
        {
            this.isActivating = false;
            this.chargeParticle.GetComponent<ParticleSystem>().Stop();
            this.activateCounter = 0;
        }
    }
    
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.tag == "Enemy")
        {
            // Sent every physics step an enemy stays inside, each time with 100.
            other.SendMessage("gotHit", 100, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    [RPC]
    public virtual void updatePowers()
    {
        this.canUse = false;
        if (!(this.statuePower == null))
        {
            int powerIndex = 0;
            int darkRank = PlayerPrefs.GetInt("darkPowerRank" + this.saveNum);
            int lightRank = PlayerPrefs.GetInt("lightPowerRank" + this.saveNum);
            // Before any power is owned, the tutorial is shown once per slot. The firstPower flag
            // is set only if tutorialBox is found, so a missing box leaves the tutorial to be
            // tried again next time.
            if ((darkRank == 0) && (lightRank == 0))
            {
                int firstPower = PlayerPrefs.GetInt("firstPower" + this.saveNum);
                if (firstPower == 0)
                {
                    GameObject tutorialBox = GameObject.Find("tutorialBox");
                    if (tutorialBox != null)
                    {
                        tutorialBox.BroadcastMessage("setTutorial", new Vector2(9f, 4f), SendMessageOptions.DontRequireReceiver);
                        PlayerPrefs.SetInt("firstPower" + this.saveNum, 1);
                    }
                }
            }
            if (this.statuePower == "fire")
            {
                powerIndex = 1;
                // Each rank is set to the statue's tier rather than incremented.
                PlayerPrefs.SetInt("darkPowerRank" + this.saveNum, 1);
                MonoBehaviour.print("got fire");
            }
            if (this.statuePower == "ice")
            {
                powerIndex = 2;
                PlayerPrefs.SetInt("darkPowerRank" + this.saveNum, 2);
                MonoBehaviour.print("got ice");
            }
            if (this.statuePower == "hailstorm")
            {
                powerIndex = 3;
                PlayerPrefs.SetInt("darkPowerRank" + this.saveNum, 3);
                MonoBehaviour.print("got hail");
            }
            if (this.statuePower == "fireshield")
            {
                powerIndex = 4;
                PlayerPrefs.SetInt("darkPowerRank" + this.saveNum, 4);
                MonoBehaviour.print("got shield");
            }
            if (this.statuePower == "lightning")
            {
                powerIndex = 5;
                PlayerPrefs.SetInt("darkPowerRank" + this.saveNum, 5);
                MonoBehaviour.print("got lightning");
            }
            if (this.statuePower == "light")
            {
                powerIndex = 6;
                PlayerPrefs.SetInt("lightPowerRank" + this.saveNum, 1);
                MonoBehaviour.print("got light");
            }
            if (this.statuePower == "vine")
            {
                powerIndex = 7;
                PlayerPrefs.SetInt("lightPowerRank" + this.saveNum, 2);
                MonoBehaviour.print("got vine");
            }
            if (this.statuePower == "teleport")
            {
                powerIndex = 8;
                PlayerPrefs.SetInt("lightPowerRank" + this.saveNum, 3);
                MonoBehaviour.print("got teleport");
            }
            if (this.statuePower == "divine")
            {
                powerIndex = 9;
                PlayerPrefs.SetInt("lightPowerRank" + this.saveNum, 4);
                MonoBehaviour.print("got divine");
            }
            if (this.statuePower == "tame")
            {
                powerIndex = 10;
                PlayerPrefs.SetInt("lightPowerRank" + this.saveNum, 5);
                MonoBehaviour.print("got tame");
            }
            GameObject icon = (GameObject) UnityEngine.Object.Instantiate(this.addPowerGUI, new Vector3(0.5f, 0.15f, 0f), Quaternion.Euler(0f, 0f, 0f));
            // The icon index is zero-based, so fire gives 0 and tame gives 9. A name matching none
            // of the ten leaves powerIndex at 0 and sends -1.
            icon.SendMessage("updateIcon", powerIndex - 1, SendMessageOptions.DontRequireReceiver);
            int gameMode = PlayerPrefs.GetInt("gameMode" + this.saveNum);
            // In game mode 1 the player's current position and block become the save point, and
            // the GUI shows its save fade.
            if (gameMode == 1)
            {
                PlayerPrefs.SetFloat("saveX" + this.saveNum, PlayerPrefs.GetFloat("playerX" + this.saveNum));
                PlayerPrefs.SetFloat("saveY" + this.saveNum, PlayerPrefs.GetFloat("playerY" + this.saveNum));
                PlayerPrefs.SetInt("saveBlock" + this.saveNum, PlayerPrefs.GetInt("playerBlock" + this.saveNum));
                GameObject gui = GameObject.Find("GUI");
                gui.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
            }
            int newDarkRank = PlayerPrefs.GetInt("darkPowerRank" + this.saveNum);
            int newLightRank = PlayerPrefs.GetInt("lightPowerRank" + this.saveNum);
            int totalRank = newDarkRank + newLightRank;
            // Ten is reached only with both ranks at 5, that is, with all ten powers owned.
            if (totalRank == 10)
            {
                // This flag has no slot suffix, so the achievement is sent once across all save
                // slots.
                int achieved = PlayerPrefs.GetInt("powersThatBe");
                if (achieved == 0)
                {
                    GameObject achievementManager = GameObject.Find("achievementManager");
                    if (achievementManager != null)
                    {
                        achievementManager.SendMessage("completedAchievement", "powersThatBe");
                    }
                    PlayerPrefs.SetInt("powersThatBe", 1);
                }
            }
        }
    }
}
