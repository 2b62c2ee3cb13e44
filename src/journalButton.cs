/*
 * On click, sends turnOffInventory with false to ancestors and turnOnJournal to the assigned
 * journal object.
 */
using System;

[Serializable()]
public class journalButton : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject journal;
    private bool over;
    
    public virtual void OnMouseEnter()
    {
        over = true;
    }
    
    public virtual void OnMouseDown()
    {
        // This happens only while Time.timeScale is exactly 0; clicks at any other time scale do
        // nothing.
        if (UnityEngine.Time.timeScale == 0)
        {
            SendMessageUpwards("turnOffInventory", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
            journal.SendMessage("turnOnJournal", UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public virtual void OnMouseExit()
    {
        over = false;
    }
    
    public virtual void Main()
    {
    }
}
