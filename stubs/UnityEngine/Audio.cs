// Stand-in for Unity's audio (no sound device is here): nothing is heard, but what plays can be read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		// Every clip started, by Play or PlayOneShot, for the host to print.
		public static readonly List<string> Played = new List<string>();

		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Played.Add(clip.name);
		}

		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => Played.Add(clip.name);
	}
}
