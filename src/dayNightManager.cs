using UnityEngine;

/// <summary>
/// The clock of the day. It keeps the hour in "startTime" per save slot (0 to 12 is day, 12 to 24
/// night, as owlBehavior reads it), sends doNight and doDay to the sky objects below it, and addDay
/// to the GUI at each daybreak. shadowAnimator and skyLightsAnimator pick day lights at load up to
/// 13.2 h, so a level loaded between 12 h and 13.2 h gets its doNight at once.
/// </summary>
[System.Serializable]
public class dayNightManager : MonoBehaviour {
	public float dayLength = 300;
	public float nightLength = 300;

	private float startTime;
	private int saveNum;
	private bool night;

	public virtual void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		startTime = PlayerPrefs.GetFloat("startTime" + saveNum);
		night = startTime / 24 > 0.55f;
	}

	public virtual void Update () {
		bool isDay = startTime < 12;
		startTime += Time.deltaTime * 12 / (isDay ? dayLength : nightLength);
		if (!night && startTime >= 12) {
			night = true;
			BroadcastMessage("doNight", SendMessageOptions.DontRequireReceiver);
		}
		if (startTime >= 24) {
			startTime -= 24;
			night = false;
			BroadcastMessage("doDay", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("GUI").BroadcastMessage("addDay", SendMessageOptions.DontRequireReceiver);
		}
		PlayerPrefs.SetFloat("startTime" + saveNum, startTime);
	}
}
