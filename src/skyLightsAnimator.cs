using UnityEngine;

/// <summary>
/// Fades a sun or moon light between day and night levels, 2.5 and 0 for the sun and 0 and 1.5 for
/// the moon. Start sets the level from the saved start hour, and doDay or doNight begins a fade
/// that Update advances until it settles at the goal.
/// </summary>
public class skyLightsAnimator : MonoBehaviour {
    public bool sun;
    public bool moon;
    public float speed=40f;
    private bool apply;
    private float currentIntensity;
    private float goalIntensity;
    private float goTime;
    private int saveNum;
    
    public virtual void Start() {
        saveNum=PlayerPrefs.GetInt("saveNum");
        int qualityLevel=QualitySettings.GetQualityLevel();
        if(qualityLevel<2){
            GetComponent<Light>().enabled=false;
            enabled=false;
        }
        float time=PlayerPrefs.GetFloat("startTime"+saveNum)/24;
        // A day fraction of exactly 0.55 matches neither branch, so the light keeps the intensity
        // set in the scene.
        if(time<0.55f){
            if(sun){
                GetComponent<Light>().intensity=2.5f;
            }
            if(moon){
                GetComponent<Light>().intensity=0;
            }
        }
        if(time>0.55f){
            if(sun){
                GetComponent<Light>().intensity=0;
            }
            if(moon){
                GetComponent<Light>().intensity=1.5f;
            }
        }
        currentIntensity=GetComponent<Light>().intensity;
    }
	
    public virtual void Update() {
        if(apply){
            // With the default speed of 40 a fade lasts 40 seconds, and once goTime passes 1 the
            // light stays at the goal.
            goTime+=Time.deltaTime/speed;
            GetComponent<Light>().intensity=Mathf.Lerp(currentIntensity,goalIntensity,goTime);
        }
    }
	
    public virtual void doDay() {
        if(sun){
            goalIntensity=2.5f;
        }
        // If both sun and moon are set, the moon's goal wins because it is assigned last.
        if(moon){
            goalIntensity=0;
        }
        apply=true;
        // Starting from the live intensity means a fade that is interrupted partway carries on
        // without a jump.
        currentIntensity=GetComponent<Light>().intensity;
        goTime=0;
    }
	
    public virtual void doNight() {
        if(sun){
            goalIntensity=0;
        }
        if(moon){
            goalIntensity=1.5f;
        }
        apply=true;
        currentIntensity=GetComponent<Light>().intensity;
        goTime=0;
    }
}
