/*
 * Reports pointer actions on this object to ancestors by name: hovering or clicking sends
 * checkForInfo, a left press while over sends selectedItem then checkForInfo, and a release while
 * over sends droppedItem.
 */
using System;

[Serializable()]
public class itemSelect : UnityEngine.MonoBehaviour
{
    private bool over;
    
    public virtual void OnMouseEnter()
    {
        over = true;
        SendMessageUpwards("checkForInfo", this.gameObject.name, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
    
    public virtual void OnMouseExit()
    {
        over = false;
    }
    
    public virtual void OnMouseDown()
    {
        SendMessageUpwards("checkForInfo", this.gameObject.name, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
    
    public virtual void Update()
    {
        // over, set by OnMouseEnter and cleared by OnMouseExit, limits both polled button events
        // to frames when the pointer is on this collider.
        if (UnityEngine.Input.GetMouseButtonDown(0) && over)
        {
            SendMessageUpwards("selectedItem", this.gameObject.name, UnityEngine.SendMessageOptions.DontRequireReceiver);
            SendMessageUpwards("checkForInfo", this.gameObject.name, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        if (UnityEngine.Input.GetMouseButtonUp(0) && over)
        {
            SendMessageUpwards("droppedItem", this.gameObject.name, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public virtual void Main()
    {
    }
}
