using UnityEngine;

public class platformFollow : MonoBehaviour {

	//This is for following objects that move (like levers)
	public GameObject @object;
	public float yOffset;

	// Update is called once per frame
	void Update () {
		//Move object in x and y (at the bottom) to the game object's position
		@object.transform.position = new Vector3(transform.position.x, @object.transform.position.y, @object.transform.position.z);

		// Y follows with yOffset added; X follows exactly and Z is left unchanged.
		@object.transform.position = new Vector3(@object.transform.position.x, transform.position.y + yOffset, @object.transform.position.z);
	}
}
