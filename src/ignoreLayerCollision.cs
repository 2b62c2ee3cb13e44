/*
 * At start, disables physics collisions between the two chosen layers, globally.
 */
using UnityEngine;

public class ignoreLayerCollision : MonoBehaviour {
	public int firstLayer;
	public int secondLayer = 6;
	// Use this for initialization
	void Start () {
		Physics.IgnoreLayerCollision(firstLayer, secondLayer);
	}
}
