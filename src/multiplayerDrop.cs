/*
 * Tracks whether the cursor is over this object and, when the left button is released over it,
 * sends mouseDrop up the hierarchy to any receiver.
 */
using System;
using UnityEngine;

[Serializable]
public class multiplayerDrop : MonoBehaviour
{
    private bool over;

    public virtual void OnMouseEnter()
    {
        over = true;
    }

    public virtual void OnMouseExit()
    {
        over = false;
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonUp(0) && over)
            SendMessageUpwards("mouseDrop", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
