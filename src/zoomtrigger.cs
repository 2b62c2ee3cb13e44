/*
 * While a Player-tagged collider is inside this trigger, asks the gameplay camera (found by path
 * at start) to zoom out; when the collider leaves, it cancels the zoom.
 */
using UnityEngine;

[System.Serializable]
public class zoomtrigger : MonoBehaviour {
	
	public float zoomAmount = 2, xOffset, yOffset;
	
	private GameObject cam;
	
	public virtual void Start () {
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		
	}
	
	public virtual void Update () {
	
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		
		if(other.tag=="Player") {
			// SendMessage takes a single argument, so both offsets and the zoom amount are packed
			// into one Vector3, with the zoom in z.
			cam.SendMessage("zoomOut", new Vector3(xOffset,yOffset,zoomAmount),SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	public virtual void OnTriggerExit(Collider other) {
		
		if(other.tag=="Player") {
			cam.SendMessage("cancelZoom",SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
}
