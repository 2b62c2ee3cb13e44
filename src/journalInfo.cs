/*
 * Hovering sends the text of this object's GUIText component upward to ancestors as
 * updateJournalInfo.
 */
using System;

[Serializable()]
public class journalInfo : UnityEngine.MonoBehaviour
{
    public virtual void OnMouseEnter()
    {
        SendMessageUpwards("updateJournalInfo", this.GetComponent<UnityEngine.GUIText>().text, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
    
    public virtual void Main()
    {
    }
}
