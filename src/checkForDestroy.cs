using UnityEngine;

public class checkForDestroy : MonoBehaviour {
	//object will test if it is colliding with anything
	//if it is not, it is destroyed
	public bool destroyParent;
	float counter = 0f;
	RaycastHit hit;
	
	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime;
		// Checks every 3 seconds; destroyed when nothing lies below along its local down
		// direction.
		if(counter > 3){
			counter = 0;	
			if(Physics.Raycast(transform.position, -transform.up, out hit)){
			}
			else{
				// With destroyParent set, the object must have a parent.
				if(destroyParent)
					Destroy(transform.parent.gameObject);
				else
					Destroy(gameObject);
			}
		}
	}
}
