using UnityEngine;

public class addItemGUI : MonoBehaviour {

private float goTime;

public void Update () {
goTime += Time.deltaTime/4;
// Heads for the HUD corner at (0.06, 0.9). goTime grows 0.25 per second, so the lerp reaches it at
// 4 s.
transform.position = Vector3.Lerp(transform.position, new Vector3(0.6f/10, 0.9f, 0), goTime);

//Fade into screen shortly after picking up the item
Color color = GetComponent<GUITexture>().color;
// Alpha drops 1/3 per second and is gone after 3 s, before the move finishes.
color.a -= Time.deltaTime/3;
GetComponent<GUITexture>().color = color;

if(GetComponent<GUITexture>().color.a <= 0)
Destroy(gameObject);
}
}
