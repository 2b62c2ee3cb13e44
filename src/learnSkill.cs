/*
 * Runs the same charge-up pickup as learnElder, without the quest fields. increase starts a
 * counter and decrease resets it; Update steps the counter through six texture frames. Past 6,
 * Update sends the grant through doLearn, as a buffered RPC to all peers when networked or as a
 * direct call otherwise, then marks itself finished either way. doLearn always plays the light ray
 * and hides the effect, but calls learnedSkill only if the flagged skill is not yet saved for the
 * slot. learnedSkill then writes the flag, shows feedback and asks the players to add the power.
 */
using System;
using UnityEngine;

[Serializable]
public class learnSkill : MonoBehaviour
{
    // learn skill bool check
    public bool firstElder = false;
    public bool secondElder = false;
    public bool thirdElder = false;
    public bool fourthElder = false;

    // texture array
    public Texture[] textures;

    // light ray animation
    public GameObject lightRay;

    // Gui text display
    public GUIText learnText;

    /// <summary>
    /// Placed at the pickup's viewport position by learnedSkill.
    /// </summary>
    public GUITexture learnGUI;

    private bool isActivated = false;
    private bool isFinished = false;

    /// <summary>
    /// Fills at 3 per second while active, so about two seconds of holding crosses the threshold of
    /// 6.
    /// </summary>
    private float counter;

    //target
    private GameObject target;

    //audio
    public AudioClip heartSound;

    //save slot num

    private int saveNum;

    // Use this for initialization
    public void Start ()
    {
        // Slot index appended to every PlayerPrefs key here, so each save slot keeps its own
        // skills.
        saveNum = PlayerPrefs.GetInt("saveNum");
        decrease();
    }
	
	// Update is called once per frame
	public void Update ()
    {
        if (!isFinished)
        {
            // Keep object in front and follow the parent's facing
            Vector3 pos = transform.position;
            pos.z = -0.5f;
            transform.position = pos;
            Vector3 scale = transform.localScale;
            // Flips with the parent so the effect faces the same way as the object it hangs from.
            if (transform.parent.localScale.x >= 0)
            {
                scale.x = 0.25f;
            } else
            {
                scale.x = -0.25f;
            }
            transform.localScale = scale;

            // Activated
            if (isActivated)
                counter += Time.deltaTime * 3f;
            else
            {
                counter -= Time.deltaTime;

                if (counter < 0)
                    counter = 0;
            }

            // One texture per one-unit band, so textures[0..5] must exist; exact integers such as
            // 3.0 fall between bands and keep the current frame.
            if (counter > 0 && counter < 1)
            {
                if (GetComponent<Renderer>().material.mainTexture != textures[0])
                {
                    GetComponent<Renderer>().material.mainTexture = textures[0];
                }
            }

            if (counter > 1 && counter < 2)
            {
                if (GetComponent<Renderer>().material.mainTexture != textures[1])
                {
                    GetComponent<Renderer>().material.mainTexture = textures[1];
                }
            }

            if (counter > 2 && counter < 3)
            {
                if (GetComponent<Renderer>().material.mainTexture != textures[2])
                {
                    GetComponent<Renderer>().material.mainTexture = textures[2];
                }
            }

            if (counter > 3 && counter < 4)
            {
                if (GetComponent<Renderer>().material.mainTexture != textures[3])
                {
                    GetComponent<Renderer>().material.mainTexture = textures[3];
                }
            }

            if (counter > 4 && counter < 5)
            {
                if (GetComponent<Renderer>().material.mainTexture != textures[4])
                {
                    GetComponent<Renderer>().material.mainTexture = textures[4];
                }
            }

            if (counter > 5 && counter < 6)
            {
                if (GetComponent<Renderer>().material.mainTexture != textures[5])
                {
                    GetComponent<Renderer>().material.mainTexture = textures[5];
                }
            }
            
            if (counter > 6)
            {
                // When networked, every peer runs doLearn and checks its own PlayerPrefs;
                // RPCMode.AllBuffered also replays the call to players who join later.
                if (Network.isServer || Network.isClient)
                    GetComponent<NetworkView>().RPC("doLearn", RPCMode.AllBuffered);
                else
                    doLearn();
                // Set here even when doLearn declines because the skill is known, so the pickup
                // stops updating and ignores increase and decrease from then on.
                isFinished = true;
            }
            
        }
	}

    public void increase() 
	{
        if (!isFinished)
        {
            isActivated = true;
            GetComponent<ParticleSystem>().Play();
            GetComponent<Renderer>().enabled = true;
            GetComponent<AudioSource>().PlayOneShot(heartSound);
        }
    }
    
	public void decrease() 
	{
        if (!isFinished)
        {
            isActivated = false;
            GetComponent<ParticleSystem>().Stop();
            GetComponent<Renderer>().enabled = false;
            // Drops the charge straight to 0, so the next activation starts from frame 0.
            counter = 0;
        }
    }

    public void playerTarget(GameObject tg)
    {
        // Needed by learnedSkill's single-player branch, so set it before the charge completes.
        target = tg;
    }

    [RPC]
    public void doLearn()
    {
        // These steps run before the known-skill check, so the light ray plays and the effect
        // hides even when nothing is learned.
        Instantiate(lightRay, transform.position, Quaternion.Euler(90, 0, 0));
        GetComponent<ParticleSystem>().Stop();
        GetComponent<Renderer>().enabled = false;
        // whether the skill is not known yet
        bool canLearn = true;

        // Reads this slot's saved flags; a stored 1 for any flagged skill sets canLearn to false.
        if (firstElder && PlayerPrefs.GetInt("jumpPower" + saveNum) == 1)
            canLearn = false;

        if (secondElder && PlayerPrefs.GetInt("dashPower" + saveNum) == 1)
            canLearn = false;

        if (thirdElder && PlayerPrefs.GetInt("razorPower" + saveNum) == 1)
            canLearn = false;

        if (fourthElder && PlayerPrefs.GetInt("antlerPower" + saveNum) == 1)
            canLearn = false;

        if (canLearn)
        {
            learnedSkill();
            GetComponent<ParticleSystem>().Stop();
            GetComponent<Renderer>().enabled = false;
            isFinished = true;
        }
    }

    public void learnedSkill()
    {
        // set skill condition
        bool active = false;

        // recognize completion of the task
        SendMessageUpwards("finished", SendMessageOptions.DontRequireReceiver);

        // set display information at once
        GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
        // Pixel coordinates divided by the screen size give viewport fractions, e.g. (480, 540) on
        // 960x1080 becomes (0.5, 0.5).
        Vector3 newPosition = cam.GetComponent<Camera>().WorldToScreenPoint ( transform.position );

        // adjust information coordinates
        newPosition.x = newPosition.x / Screen.width;
        newPosition.y = newPosition.y / Screen.height;
        newPosition.z = 0;
        Instantiate(learnGUI, newPosition, Quaternion.Euler(0, 0, 0));

        // display info text and elder found text
        GUIText textOut = Instantiate(learnText, new Vector3(0.5f, 0.15f, 0), Quaternion.Euler(0, 0, 0)) as GUIText;

        // learn skill
        if (firstElder && active == false)
        {
            // display text
            textOut.GetComponent<GUIText>().text = "Learned Double Jump";

            // learn ability
            PlayerPrefs.SetInt("jumpPower" + saveNum, 1);

            // Later checks test active, so only the first set flag writes its key and text.
            active = true;
        }

        if (secondElder && active == false)
        {
            // display text
            textOut.GetComponent<GUIText>().text = "Learned Dash";

            // learn ability
            PlayerPrefs.SetInt("dashPower" + saveNum, 1);

            active = true;
        }

        if (thirdElder && active == false)
        {
            // display text
            textOut.GetComponent<GUIText>().text = "Learned Razor Hoof";

            // learn ability
            PlayerPrefs.SetInt("razorPower" + saveNum, 1);

            active = true;
        }

        if (fourthElder && active == false)
        {
            // display text
            textOut.GetComponent<GUIText>().text = "Learned Piercing Antler";

            // learn ability
            PlayerPrefs.SetInt("antlerPower" + saveNum, 1);

            active = true;
        }

        // multiplayer update
        if (Network.isServer || Network.isClient)
        {
            GameObject[] player;
            // Each Player-tagged object sends a buffered addPower RPC to all peers, so the power
            // also reaches players who join later.
            player = GameObject.FindGameObjectsWithTag("Player");

            for (int i = 0; i < player.Length; i++)
            {
                // add the power on every player
                player[i].GetComponent<NetworkView>().RPC("addPower", RPCMode.AllBuffered);
            }
        }
        else
        {
            // activate addPower function
            target.SendMessage("addPower", SendMessageOptions.DontRequireReceiver);
        }

        // calling of the GUI draw function
        GameObject gui = GameObject.Find("GUI");
        // Refreshes any skill display under the GUI object after the saved flags change.
        gui.BroadcastMessage("updateSkills", SendMessageOptions.DontRequireReceiver);
    }

    // If the elder already learnt, it would work
    public void alreadyUsed()
    {
        // recognize completion of the task
        SendMessageUpwards("finished", SendMessageOptions.DontRequireReceiver);
    }
}
