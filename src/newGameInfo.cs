using System;
using UnityEngine;
using Boo.Lang.Runtime;

/// <summary>
/// Fills in the slot-picking instruction and the overwrite warning on the new-game screen.
/// </summary>
[Serializable]
public class newGameInfo : MonoBehaviour
{
    public GUIText warning;

    public newGameInfo() { }

    public virtual void Start()
    {
        ((Component)this).GetComponent<GUIText>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Select the slot you\n", "want to save your\n"), "new game in.");
        // The explicit line breaks keep each line short, because GUIText does not wrap text by
        // itself.
        warning.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Warning: This will\n", "overwrite any content\n"), "saved in the slot you\n"), "choose!");
    }

    public virtual void Main()
    {
    }
}
