/*
 * Drives a robber through a CharacterController with gravity and flips it to face its travel
 * direction. After startFollow, it walks right toward the last player that touched it. When
 * playerLeft runs, it is moved to movePoint and sent left. Its next landing kills it, which tells
 * the saved woman and plays the death animation.
 */
using UnityEngine;
using System.Collections;

public class robberFollow : MonoBehaviour {

public GameObject movePoint;
public GameObject leaveTrigger;
public GameObject savedWoman;

private CharacterController controller;
private bool isFalling;
private bool isFollowing;
private GameObject target;
private Vector3 vel;
private float origX;

private bool isDead;

// Use this for initialization
public void Start () {
controller = GetComponent<CharacterController>();
origX = transform.localScale.x;
}

// Update is called once per frame
public void Update () {
if(!isDead) {
if(isFollowing) {
float distance = target.transform.position.x - transform.position.x;
// The robber only chases to the right: if the target is to its left or within 2 units, it stands
// still.
if(distance > 2)
vel.x = 5;
else
vel.x = 0;
}

// While grounded, a small constant downward speed keeps the controller pressed to the ground so
// isGrounded stays true.
if(!controller.isGrounded)
vel.y -= Time.deltaTime * 50;
else
vel.y = -0.5f;

if(controller.velocity.x > 0) {
Vector3 scale = transform.localScale;
scale.x = origX;
transform.localScale = scale;
}
if(controller.velocity.x < 0) {
Vector3 scale = transform.localScale;
scale.x = -origX;
transform.localScale = scale;
}

controller.Move(vel * Time.deltaTime);

if(isFalling && controller.isGrounded) {
doDeath();
}
}
}

public void startFollow() {
BroadcastMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
leaveTrigger.SetActive(true);
dialogueOnly dialog = GetComponent<dialogueOnly>();
dialog.enabled = false;
isFollowing = true;
}

public void OnTriggerEnter(Collider other) {				//If the player lands on this
if(other.tag == "Player" || other.tag == "invisible") {
target = other.gameObject;
}
}

public IEnumerator playerLeft() {
if(!isDead) {
yield return new WaitForSeconds(0.25f);
transform.position = movePoint.transform.position;
isFollowing = false;

vel.x = -4;
// From now on, the first grounded frame calls doDeath.
isFalling = true;
}
}

public void doDeath() {
if(!isDead) {
isDead = true;
savedWoman.BroadcastMessage("robberKilled", SendMessageOptions.DontRequireReceiver);
BroadcastMessage("doDeathAnimation", SendMessageOptions.DontRequireReceiver);
}
}
}
