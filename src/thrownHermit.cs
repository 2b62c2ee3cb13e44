/*
 * Spins an object and throws it upward. Its rise slows by 15 per second down to a fall speed of
 * -30, while it moves forward in z until z reaches 57.5. It is destroyed 11 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class thrownHermit : MonoBehaviour {

private float speed = 23;

public IEnumerator Start () {
yield return new WaitForSeconds(3);
yield return new WaitForSeconds(8);
Destroy(gameObject);
}

public void Update () {
Vector3 angles = transform.eulerAngles;
angles.z -= Time.deltaTime * 270;
transform.eulerAngles = angles;
Vector3 position = transform.position;
position.y += Time.deltaTime * speed;
transform.position = position;

if(speed > -30)
speed -= Time.deltaTime * 15;
if(transform.position.z < 57.5f) {
position = transform.position;
position.z += Time.deltaTime * 35;
transform.position = position;
}
}
}
