/*
 * Moves a light between a day pose and a night pose, which set its angle, color and intensity.
 * Start picks the pose from the saved start hour of the current save slot. On quality levels below
 * 2 it turns the light and this script off instead. doDay or doNight starts a blend that Update
 * advances each frame, and the Lerp calls hold at the goal once goTime passes 1.
 */
using UnityEngine;

public class shadowAnimator : MonoBehaviour {
    public float speed=30f;
    public float max=75f;
    public float min;
    public float dayIntensity=0.25f;
    public float nightIntensity=0.4f;
    private bool doingDay;
    private bool doingNight;
    private float dayDir;
    private float nightDir;
    private float currentDir;
    private Vector4 currentColor;
    private float goTime;
    private Vector4 dayColor;
    private Vector4 nightColor;
    private int saveNum;
    
    public virtual void Start() {
        saveNum=PlayerPrefs.GetInt("saveNum");
        int qualityLevel=QualitySettings.GetQualityLevel();
        if(qualityLevel<2){
            GetComponent<Light>().enabled=false;
            enabled=false;
        }
        dayDir=max;
        nightDir=min;
        dayColor=new Vector4(0.95f,0.65f,0.41f,1);
        nightColor=new Vector4(0.43f,0.47f,0.64f,1);
        // The stored hour divided by 24 gives a fraction of the day; for example, 13 gives about
        // 0.54, which is not above 0.55, so the day pose is used.
        float time=PlayerPrefs.GetFloat("startTime"+saveNum)/24;
        if(time<=0.55f){
            GetComponent<Light>().color=dayColor;
            currentColor=dayColor;
            GetComponent<Light>().intensity=dayIntensity;
            Vector3 newRotation = transform.eulerAngles;
            newRotation.x = dayDir;
            transform.eulerAngles = newRotation;
            // This full rotation replaces the angle set just above and fixes y and z at 180.
            transform.rotation=Quaternion.Euler(dayDir,180,180);
        }
        if(time>0.55f){
            GetComponent<Light>().color=nightColor;
            currentColor=nightColor;
            GetComponent<Light>().intensity=nightIntensity;
            Vector3 newRotation2 = transform.eulerAngles;
            newRotation2.x = nightDir;
            transform.eulerAngles = newRotation2;
            transform.rotation=Quaternion.Euler(nightDir,180,180);
        }
			
    }
	
    public virtual void Update() {
        if(doingDay){
            // With speed 30 a blend lasts 30 seconds, because goTime grows by deltaTime/30 each
            // frame.
            goTime+=Time.deltaTime/speed;
            transform.rotation=Quaternion.Euler(Mathf.LerpAngle(currentDir,dayDir,goTime),180,180);
            GetComponent<Light>().color=Vector4.Lerp(currentColor,dayColor,goTime);
            GetComponent<Light>().intensity=Mathf.Lerp(nightIntensity,dayIntensity,goTime);
        }
        if(doingNight){
            goTime+=Time.deltaTime/speed;
            transform.rotation=Quaternion.Euler(Mathf.LerpAngle(currentDir,nightDir,goTime),180,180);
            GetComponent<Light>().color=Vector4.Lerp(currentColor,nightColor,goTime);
            GetComponent<Light>().intensity=Mathf.Lerp(dayIntensity,nightIntensity,goTime);
        }
    }
	
    public virtual void doDay() {
        doingDay=true;
        doingNight=false;
        // The turn always starts from the night angle and the intensity from nightIntensity, but
        // the color starts from whatever the light shows now.
        currentDir=nightDir;
        currentColor=GetComponent<Light>().color;
        goTime=0;
    }
	
    public virtual void doNight() {
        doingNight=true;
        doingDay=false;
        // The day-to-night blend likewise starts from the fixed day angle and the live color.
        currentDir=dayDir;
        currentColor=GetComponent<Light>().color;
        goTime=0;
    }
}
