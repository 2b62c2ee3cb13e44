// Stand-in for the Unity engine's rendering, GUI and effect classes. They only hold values: nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	/// <summary>A blank placeholder stands for missing art.</summary>
	public class Texture2D : Texture
	{
		/// <summary>
		/// The width and height are dropped, and this stub has no size to report.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		[NonSerialized] internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() { name = "Default-Material"; }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			foreach (var p in source.properties) properties[p.Key] = p.Value;
		}
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; else properties[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName + "_offset"] = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material mat;
		public Material material
		{
			get { if (mat == null) mat = new Material(); return mat; }
			set { mat = value; }
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		/// <summary>The screen rectangle: the position in viewport units times the screen size, plus pixelInset.</summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>An orthographic view centred on the camera, orthographicSize high.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// The camera's rotation is ignored and the view is always orthographic here, unlike
			// Unity, which projects through the camera's actual rotation and its perspective or
			// orthographic setting.
			float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
			Vector3 d = position - transform.position;
			return new Vector3((d.x / w + 0.5f) * Screen.width, (d.y / h + 0.5f) * Screen.height, d.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1;
		[NonSerialized] private bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		/// <summary>
		/// The count is ignored and no particles are made, where Unity emits that many at once.
		/// </summary>
		public void Emit(int count) { }
	}

	public class AnimationState
	{
		public float speed = 1;
	}
	public class Animation : Behaviour
	{
		[NonSerialized] private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] private string playing;
		public AnimationState this[string clip] { get { if (!states.TryGetValue(clip, out var s)) states[clip] = s = new AnimationState(); return s; } }
		public bool isPlaying { get { return playing != null; } }
		/// <summary>
		/// This always reports playing a clip named "default" and returns true, even with no clips,
		/// where Unity returns false if there is no default clip to play.
		/// </summary>
		public bool Play() { playing = "default"; return true; }
		public void Stop() { playing = null; }
	}

	public static class RenderSettings
	{
		public static float fogEndDistance = 300;
	}

	public static class QualitySettings
	{
		public static float shadowDistance = 150;
		// stand-in: the host picks the quality level.
		public static int qualityLevel;
		public static int GetQualityLevel() { return qualityLevel; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		// stand-in: the host sets the screen size, in pixels.
		public static int width = 1280, height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}
}
