/*
 * Awards the trainRider achievement when a player enters the trigger from above it, and stores the
 * result in PlayerPrefs so later runs skip it.
 */
using UnityEngine;

public class trainAchievement : MonoBehaviour {

private int achieved;

public void Start () {
achieved = PlayerPrefs.GetInt("trainRider");
if(achieved == 1)
this.enabled = false;
}

public void OnTriggerEnter(Collider other) {
if(other.tag == "Player" || other.tag == "invisible") {
GameObject manager;
// Contact only counts when the player's position is higher than this trigger.
if(other.transform.position.y > transform.position.y) {
manager = GameObject.Find("achievementManager");
if(manager != null)
manager.SendMessage("completedAchievement", "trainRider");
PlayerPrefs.SetInt("trainRider", 1);
this.enabled = false;
}
}
}
}
