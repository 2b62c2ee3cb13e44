using UnityEngine;

public class platformFollow : MonoBehaviour {

	//This is for following objects that move (like levers)
	public GameObject @object;
	public float yOffset;

	// Update is called once per frame
	void Update () {
		//Move object in x and y (at the bottom) to the game object's position
		float xTemp = transform.position.x;
		@object.transform.position = new Vector3(xTemp, @object.transform.position.y, @object.transform.position.z);

		xTemp = transform.position.y + yOffset;
		// Y follows with yOffset added; X follows exactly and Z is left unchanged.
		@object.transform.position = new Vector3(@object.transform.position.x, xTemp, @object.transform.position.z);
	}
}
