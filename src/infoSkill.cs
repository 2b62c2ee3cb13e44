//infoSkill.cs
//when placed on a GUI button, this script will display a window similar to the hoverinfo. With the
//difference is that it will explain what ability the button will toggle when pressed.

using UnityEngine;

public class infoSkill : MonoBehaviour
{
	/// <summary>
	/// The button's object name is the key passed to the parent that shows the skill info.
	/// </summary>
	void OnMouseEnter()
	{
		SendMessageUpwards("checkForInfo",gameObject.name,SendMessageOptions.DontRequireReceiver);
	}
}
