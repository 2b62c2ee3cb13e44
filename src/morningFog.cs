/*
 * Drives the global fog end distance: doDay pulls it from its resting level down to fogMin at 5
 * units per second, then Update lets it climb back toward fogMax at the same rate.
 */
using System;
using UnityEngine;

[Serializable]
public class morningFog : MonoBehaviour
{
    // fog setting
    public float fogMin = 35;
    public float fogMax = 120;
    private bool addFog = false;
    private bool removeFog = true;
    private float fogAmount = 120f;

    // Use this for initialization
    public void Start () 
    {
  
    }

    // Update is called once per frame
    public void Update () 
    {
        if(addFog && fogAmount >= fogMin)
        {
            fogAmount -= Time.deltaTime * 5f;
            
            // With the defaults, 120 down to 35 takes 17 seconds each way; the last step can
            // overshoot either bound by one frame.
            if(fogAmount <= fogMin)
            {
                addFog = false;
                removeFog = true;
            }
        }

        if(removeFog && fogAmount <= fogMax)
        {
            fogAmount += Time.deltaTime * 5f;
        }

        RenderSettings.fogEndDistance = fogAmount;

    }
    
	public void doDay() 
	{
        addFog = true;
        removeFog = false;
    }
}
