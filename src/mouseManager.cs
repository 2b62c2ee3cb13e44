/*
 * Hides the system cursor after more than three seconds without horizontal mouse movement and
 * shows it again when the mouse moves; the object persists across scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class mouseManager : MonoBehaviour
{
    private bool mouseOn;

    private float mouseCounter;

    public mouseManager()
    {
        mouseOn = true;
    }

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }

    public virtual void Update()
    {
        if (mouseOn)
        {
            mouseCounter += Time.deltaTime;
            if (!(mouseCounter <= 3f))
            {
                Cursor.visible = false;
                mouseOn = false;
            }
        }
        // Together the two tests catch any nonzero "mousex" reading, which shows the cursor again
        // and restarts the idle timer.
        if (Input.GetAxis("mousex") < 0 || !(Input.GetAxis("mousex") <= 0))
        {
            if (!mouseOn)
            {
                mouseOn = true;
                Cursor.visible = true;
            }
            mouseCounter = 0;
        }
    }

    public virtual void Main()
    {
    }
}
