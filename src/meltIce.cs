using UnityEngine;

public class meltIce : MonoBehaviour {

public GameObject node;

private bool isMelting;

// Use this for initialization
public void Start () {

}

// Update is called once per frame
public void Update () {
// Once node is gone, melting starts and never stops.
if(node == null) {
if(!isMelting)
isMelting = true;
}

if(isMelting) {
Color color = GetComponent<Renderer>().material.color;
// Alpha drops 0.5 per second, so full ice melts away in 2 s.
color.a -= Time.deltaTime/2;
GetComponent<Renderer>().material.color = color;
if(GetComponent<Renderer>().material.color.a <= 0)
Destroy(gameObject);
}
}
}
