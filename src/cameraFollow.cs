/*
 * Each frame, copies x and y from the object found by path in Start, keeping this object's own z.
 */
using UnityEngine;

public class cameraFollow : MonoBehaviour
{
    GameObject cam;
    // Use this for initialization
    void Start()
    {
        // Looked up once; if not found, Update never moves anything.
        cam = GameObject.Find("001 - Camera/Gameplay Camera");
    }

    // Update is called once per frame
    void Update()
    {
        if (cam != null)
        {
            float xTemp = cam.transform.position.x;
            transform.position = new Vector3(xTemp, transform.position.y, transform.position.z);

            xTemp = cam.transform.position.y;
            transform.position = new Vector3(transform.position.x, xTemp, transform.position.z);
        }
    }
}
