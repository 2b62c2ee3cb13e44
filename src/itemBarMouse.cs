/*
 * Hovering over this object sends its name upward as switchAssign; ancestors without that method
 * are skipped without error.
 */
using System;

[Serializable()]
public class itemBarMouse : UnityEngine.MonoBehaviour
{
    private bool over;
    
    public virtual void OnMouseEnter()
    {
        over = true;
        SendMessageUpwards("switchAssign", this.gameObject.name, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
    
    public virtual void Main()
    {
    }
}
