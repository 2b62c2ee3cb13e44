using UnityEngine;

public class robberAnimator : MonoBehaviour {

public Texture[] standTextures;
public Texture[] idleTextures;
public Texture[] runTextures;

public GameObject deathAnim;

private CharacterController controller;
private bool isStanding;
private bool getUp;
private bool isDead;

private float counter;
private float origScale;
private int i;

// Use this for initialization
public void Start () {
origScale = transform.localScale.x;
controller = GetComponent<CharacterController>();
}

// Update is called once per frame
public void Update () {
if(!isDead) {
if(isStanding) {	//If we are standing?
if(controller.isGrounded) {
// Only the speed matters here, because facing is handled by flipping the scale.
float move = controller.velocity.x;
if(move < 0) {
move *= -1;
}
if(move == 0) {	//idle idle idle
// Idle frames advance 8 per second. Frame i shows once counter passes i.
counter += Time.deltaTime * 8;
if(counter > i && i < idleTextures.Length) {
GetComponent<Renderer>().material.mainTexture = idleTextures[i];
i ++;
}
if(i >= idleTextures.Length) {
counter = 0;
i = 0;
}
}
if(move > 0) {	//run run run
// Run frame rate scales with speed: at 5 units/s it is 20 frames per second.
counter += Time.deltaTime * 4 * move;
if(counter > i && i < runTextures.Length) {
GetComponent<Renderer>().material.mainTexture = runTextures[i];
i ++;
}
if(i >= runTextures.Length) {
counter = 0;
i = 0;
}
}
}
else
GetComponent<Renderer>().material.mainTexture = runTextures[5];	//This is the fall animation
}
if(getUp) {
counter += Time.deltaTime * 8;
if(counter > i && i < standTextures.Length) {
GetComponent<Renderer>().material.mainTexture = standTextures[i];
i ++;
}
// Counter and frame reset so idle and run cycles start from frame 0.
if(i >= standTextures.Length) {	//Once the get up animation is over, the robber will start following you
getUp = false;
isStanding = true;
counter = 0;
i = 0;
}
}
}
}

/// <summary>
/// Only the first landing starts the get-up. Collision is ignored so the player doesn't stand on
/// him.
/// </summary>
public void OnTriggerEnter(Collider other) {				//If the player lands on this
if(other.tag == "Player" || other.tag == "invisible") {
Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
if(!getUp && !isStanding) {
getUp = true;
counter = 0;
i = 0;
}
}
}

/// <summary>
/// isDead is set first, since the controller used in Update is destroyed below.
/// </summary>
public void doDeathAnimation() {
isDead = true;

GetComponent<Renderer>().enabled = false;
deathAnim.SetActive(true);

Destroy(controller);
SphereCollider collider = GetComponent<SphereCollider>();
Destroy(collider);
}
}
