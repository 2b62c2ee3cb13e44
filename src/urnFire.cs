/*
 * Lights the urn's fire, locally or by RPC, and limits its rigidbody's speed.
 */
using UnityEngine;

public class urnFire : MonoBehaviour {

public GameObject fire;

private CapsuleCollider capCol;
// Use this for initialization
public void Start () {
	capCol = GetComponent<CapsuleCollider>();
}

public void lightFire () {
fire.SetActive(true);
// Lighting enlarges the capsule collider to height 11.
capCol.height = 11;
}

[RPC] public void networkLightFire() {
fire.SetActive(true);
capCol.height = 11;
}

/// <summary>
/// Each physics step clamps sideways speed to the range -3..3 and removes any upward speed; e.g. a
/// velocity of (5, 2) becomes (3, 0).
/// </summary>
public void FixedUpdate() {
Vector3 velocity;
if(GetComponent<Rigidbody>().velocity.x > 3) {
velocity = GetComponent<Rigidbody>().velocity;
velocity.x = 3;
GetComponent<Rigidbody>().velocity = velocity;
}
if(GetComponent<Rigidbody>().velocity.x < -3) {
velocity = GetComponent<Rigidbody>().velocity;
velocity.x = -3;
GetComponent<Rigidbody>().velocity = velocity;
}
if(GetComponent<Rigidbody>().velocity.y > 0) {
velocity = GetComponent<Rigidbody>().velocity;
velocity.y = 0;
GetComponent<Rigidbody>().velocity = velocity;
}
}
}
