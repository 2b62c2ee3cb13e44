// Stand-in for the Unity engine's Input: the host sets buttons, axes, keys, the mouse, touches and joystick names; the Down and Up queries are true only in the frame in which the state changed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Space, Return, Escape, Menu, Joystick1Button6, Joystick1Button7, Joystick1Button8 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly Dictionary<string, bool> held = new Dictionary<string, bool>();
		static readonly Dictionary<string, bool> before = new Dictionary<string, bool>();
		static readonly Dictionary<string, bool> lastFrame = new Dictionary<string, bool>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static string[] joysticks = new string[0];
		static Touch[] touchList = new Touch[0];

		public static bool multiTouchEnabled { get; set; }
		// stand-in: the host sets the mouse position, in pixels.
		public static Vector3 mousePosition { get; set; }

		static string Name(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.Joystick1Button6: return "joystick 1 button 6";
				case KeyCode.Joystick1Button7: return "joystick 1 button 7";
				case KeyCode.Joystick1Button8: return "joystick 1 button 8";
				default: return key.ToString().ToLowerInvariant();
			}
		}

		// stand-in: the host holds or releases a button by its input-manager name.
		public static void SetButton(string name, bool down) { held["button:" + name] = down; }
		// stand-in: the host holds or releases a key by code.
		public static void SetKey(KeyCode key, bool down) { held["key:" + Name(key)] = down; }
		// stand-in: the host holds or releases a key by name ("left shift", "g", "1").
		public static void SetKey(string name, bool down) { held["key:" + name] = down; }
		// stand-in: the host sets an axis.
		public static void SetAxis(string name, float value) { axes[name] = value; }
		// stand-in: the host holds or releases a mouse button.
		public static void SetMouseButton(int button, bool down) { held["mouse:" + button] = down; }
		// stand-in: the host sets the touches of the coming frames; the first touch is also the mouse position, as the engine reports it.
		public static void SetTouches(params Touch[] touches)
		{
			touchList = touches;
			if (touches.Length > 0) mousePosition = touches[0].position;
		}
		// stand-in: the host names the connected joysticks.
		public static void SetJoystickNames(params string[] names) { joysticks = names; }
		// stand-in: releases everything.
		public static void Reset()
		{
			held.Clear(); before.Clear(); lastFrame.Clear(); axes.Clear();
			joysticks = new string[0]; touchList = new Touch[0]; mousePosition = Vector3.zero;
		}

		internal static void NextFrame()
		{
			before.Clear();
			foreach (var p in lastFrame) before[p.Key] = p.Value;
			lastFrame.Clear();
			foreach (var p in held) lastFrame[p.Key] = p.Value;
		}

		static bool Now(string id) { return lastFrame.TryGetValue(id, out bool v) && v; }
		static bool Was(string id) { return before.TryGetValue(id, out bool v) && v; }

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return Now("button:" + buttonName); }
		public static bool GetButtonDown(string buttonName) { return Now("button:" + buttonName) && !Was("button:" + buttonName); }
		public static bool GetButtonUp(string buttonName) { return !Now("button:" + buttonName) && Was("button:" + buttonName); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		public static bool GetKey(string name) { return Now("key:" + name); }
		public static bool GetKeyDown(string name) { return Now("key:" + name) && !Was("key:" + name); }
		public static bool GetKeyUp(string name) { return !Now("key:" + name) && Was("key:" + name); }
		public static bool GetMouseButtonDown(int button) { return Now("mouse:" + button) && !Was("mouse:" + button); }
		public static bool GetMouseButtonUp(int button) { return !Now("mouse:" + button) && Was("mouse:" + button); }
		public static string[] GetJoystickNames() { return joysticks.ToArray(); }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Length; } }
	}
}
