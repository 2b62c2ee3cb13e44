// Stand-in for the Unity engine's GUILayer mouse events: the topmost enabled GUITexture under the mouse gets OnMouseEnter, OnMouseOver, OnMouseExit, OnMouseDown and OnMouseUp.
using System.Linq;

namespace UnityEngine
{
	internal static class GuiMouse
	{
		static GUITexture hover, pressed;

		internal static void Reset() { hover = pressed = null; }

		internal static void Step()
		{
			var under = Engine.LiveObjects().Where(g => g.activeInHierarchy)
				.Select(g => g.GetComponent<GUITexture>())
				.Where(t => t != null && t.enabled && t.HitTest(Input.mousePosition))
				.OrderByDescending(t => t.transform.position.z).FirstOrDefault();
			if (hover != under)
			{
				if (hover != null) Send(hover, "OnMouseExit");
				hover = under;
				if (hover != null) Send(hover, "OnMouseEnter");
			}
			if (hover != null) Send(hover, "OnMouseOver");
			if (hover != null && Input.GetMouseButtonDown(0)) { pressed = hover; Send(pressed, "OnMouseDown"); }
			if (Input.GetMouseButtonUp(0) && pressed != null) { Send(pressed, "OnMouseUp"); pressed = null; }
		}

		static void Send(GUITexture t, string message) { t.gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver); }
	}
}
