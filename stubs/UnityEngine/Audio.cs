// Stand-in for UnityEngine's AudioClip and AudioSource (Unity engine): records what plays, no sound, for running Black Ice without Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// Every clip played since the start (or Host.Reset), in order.
		public static readonly List<AudioClip> Played = new List<AudioClip>();

		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;

		public void Play() { Played.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Played.Add(clip); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Played.Add(clip); }
	}
}
