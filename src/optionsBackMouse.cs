/*
 * Back button for the options screen: pressing over it darkens its texture, and releasing while
 * over it sends backToMenu up the hierarchy.
 */
using System;
using UnityEngine;

[Serializable]
public class optionsBackMouse : MonoBehaviour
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
        if (Input.GetMouseButtonDown(0) && over)
            GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
        if (Input.GetMouseButtonUp(0))
        {
            // Only a release that follows a press which darkened this button restores its normal
            // colour.
            if (GetComponent<GUITexture>().color == (Color)new Vector4(0.25f, 0.25f, 0.25f, 0.5f))
                GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
            if (over)
                SendMessageUpwards("backToMenu", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void Main()
    {
    }
}
