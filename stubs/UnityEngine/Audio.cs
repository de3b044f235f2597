// Stand-in for UnityEngine's AudioClip and AudioSource (Unity engine): records what plays, no sound, for running Black Ice without Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// Every clip played since the start (or Host.Reset), in order, and the volume each played at.
		public static readonly List<AudioClip> Played = new List<AudioClip>();
		public static readonly List<float> PlayedVolumes = new List<float>();

		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;

		public void Play() { Record(clip, volume); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Record(clip, volume * volumeScale); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Record(clip, volume); }

		static void Record(AudioClip clip, float volume)
		{
			Played.Add(clip);
			PlayedVolumes.Add(volume);
		}
	}
}
