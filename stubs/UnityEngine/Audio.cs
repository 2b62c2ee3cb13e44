// Stand-in for the Unity engine's sound: clips, sources and the listener only hold values; nothing is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		[NonSerialized] private bool playing;
		// stand-in: the clips played one-shot, in order.
		[NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
