/*
 * Tells ancestor objects which object was clicked by sending its name upward as removePower.
 */
using System;

[Serializable()]
public class inventoryMouse : UnityEngine.MonoBehaviour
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
    
    public virtual void OnMouseDown()
    {
        SendMessageUpwards("removePower", this.gameObject.name, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
    
    public virtual void Update()
    {
        // over is kept by OnMouseEnter and OnMouseExit, so a left-button release only counts while
        // the pointer is on this collider.
        if (UnityEngine.Input.GetMouseButtonUp(0) && over)
        {
            SendMessageUpwards("removePower", this.gameObject.name, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public virtual void Main()
    {
    }
}
