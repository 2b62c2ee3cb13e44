/*
 * Lets the mouse make the choice: releasing the left button over this texture sends choseDeer or
 * choseHuman up the parent chain. The texture turns fully transparent 8 seconds after start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class chooseMouse : MonoBehaviour {
	
	public bool chooseDeer, chooseHuman;
	
	private bool over;
	
	
	// Use this for initialization
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(8);
		Color hiddenColor = GetComponent<GUITexture>().color;
		hiddenColor.a = 0;
		GetComponent<GUITexture>().color = hiddenColor;
	}
	
	public virtual void OnMouseEnter() {
		over = true;
	}
	
	public virtual void OnMouseExit() {
		over = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// over is set by the enter and exit callbacks; with both choice flags set, both messages
		// are sent.
		if(Input.GetMouseButtonUp(0) && over) {
			if(chooseDeer) {
				SendMessageUpwards("choseDeer", SendMessageOptions.DontRequireReceiver);
			}
			if(chooseHuman) {
				SendMessageUpwards("choseHuman", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
