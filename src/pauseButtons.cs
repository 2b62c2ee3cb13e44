/*
 * Pause-menu button whose inspector flags choose what a release over it sends up the hierarchy:
 * resumeGame, loadMenu or quitGame. Pressing over it darkens the texture, and any release restores
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class pauseButtons : MonoBehaviour
{
    public bool isResume;
    public bool isMenu;
    public bool isQuit;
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
        if (Input.GetMouseButtonDown(0) && over)
            GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
        if (Input.GetMouseButtonUp(0))
        {
            GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
            if (over)
            {
                // The flags are checked independently, so a button with several set sends each of
                // their messages in this order.
                if (isResume)
                    SendMessageUpwards("resumeGame", SendMessageOptions.DontRequireReceiver);
                if (isMenu)
                    SendMessageUpwards("loadMenu", SendMessageOptions.DontRequireReceiver);
                if (isQuit)
                    SendMessageUpwards("quitGame", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void Main()
    {
    }
}
