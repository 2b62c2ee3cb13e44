/*
 * Fires random lightning while enabled: Update counts down a 6-17 second timer, starts doThunder
 * when it runs out, and feeds the fading lightFloat into the light's intensity every frame.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class thunderManager : MonoBehaviour
{
    // thunder setting
    public GameObject thunderLight;
    public AudioClip thunderSound;
    private float lightFloat = 0f;
    private float thunderTime;
    private bool usingThunder = false;
    // Use this for initialization
    public void Start () {
        thunderTime = UnityEngine.Random.Range(6f, 17f);
    }

    // Update is called once per frame
    public void Update () 
    {
        // Thunder
        if (usingThunder)
        {
            thunderTime -= Time.deltaTime;
            if(thunderTime <= 0)
            {
                thunderTime = UnityEngine.Random.Range(6f, 17f);
                StartCoroutine(doThunder());
            }
        }

        // Decays at 2.5 per second, so the final 0.6 flash fades in about 0.24 seconds.
        if (lightFloat > 0)
            lightFloat -= Time.deltaTime * 2.5f;

        thunderLight.GetComponent<Light>().intensity = lightFloat;

    }

    public void startParticle()
    {
        usingThunder = true;
    }

    public void stopParticle()
    {
        // Only halts the timer; a running flicker and the fade still finish.
        usingThunder = false;
    }


    public IEnumerator doThunder()
    {
        // flickering
        for (int i = 0, flickers = UnityEngine.Random.Range(8, 30); i < flickers; i++)
        {
            lightFloat = UnityEngine.Random.Range(0.3f, 0.6f);
            yield return new WaitForSeconds(0.025f);
        }
        
        // Make thunderlight illuminate
        lightFloat = 0.6f;

        // Play Thunder sound
        GetComponent<AudioSource>().PlayOneShot(thunderSound);
    }
}
