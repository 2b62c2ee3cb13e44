// Stand-in for the game console's controller plugin (OuyaSDK). It reads no device: a button reads as not pressed and an axis reads 0 unless the host sets them.
using System.Collections.Generic;

namespace OuyaSDK
{
	public enum KeyEnum { BUTTON_O = 96 }

	public static class OuyaController
	{
		public const int AXIS_LS_Y = 1;
	}

	public static class OuyaInput
	{
		static readonly HashSet<(int, int)> down = new HashSet<(int, int)>(), up = new HashSet<(int, int)>();
		static readonly Dictionary<(int, int), float> axes = new Dictionary<(int, int), float>();

		// stand-in: the host sets what the next frames read.
		public static void Set(int player, int button, bool pressedThisFrame, bool releasedThisFrame)
		{
			if (pressedThisFrame) down.Add((player, button)); else down.Remove((player, button));
			if (releasedThisFrame) up.Add((player, button)); else up.Remove((player, button));
		}
		// stand-in: the host sets an axis.
		public static void SetAxis(int player, int axis, float value) { axes[(player, axis)] = value; }

		public static bool GetButtonDown(int player, int button) { return down.Contains((player, button)); }
		public static bool GetButtonUp(int player, int button) { return up.Contains((player, button)); }
		public static float GetAxis(int player, int axis) { return axes.TryGetValue((player, axis), out float v) ? v : 0f; }
	}
}
