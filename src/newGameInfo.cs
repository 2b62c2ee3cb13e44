/*
 * On start, fills this object's text and the assigned warning text with fixed prompts for choosing
 * a save slot for a new game.
 */
using System;
using UnityEngine;

[Serializable]
public class newGameInfo : MonoBehaviour
{
    public GUIText warning;

    public virtual void Start()
    {
        GetComponent<GUIText>().text = "Select the slot you\n" + "want to save your\n" + "new game in.";
        warning.text = "Warning: This will\n" + "overwrite any content\n" + "saved in the slot you\n" + "choose!";
    }

    public virtual void Main()
    {
    }
}
