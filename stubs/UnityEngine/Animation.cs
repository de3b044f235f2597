// Stand-in for UnityEngine's Animation (Unity engine): clips run in time and send their events to the GameObject, for running Black Ice without Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, ClampForever }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		internal float time;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		[NonSerialized] Dictionary<string, AnimationState> states;
		[NonSerialized] bool begun;

		// The clip under that name (a copy named so if it has another name, as Unity does).
		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip.name != newName)
			{
				clip = (AnimationClip)Instantiate(clip);
				clip.name = newName;
				clip.events = clip.events.ToList();
			}
			clips.Add(clip);
			states = null;
		}

		Dictionary<string, AnimationState> States
		{
			get { return states ?? (states = clips.ToDictionary(c => c.name, c => new AnimationState { clip = c })); }
		}

		public AnimationState this[string name] { get { return States.TryGetValue(name, out AnimationState s) ? s : null; } }

		// Plays the clip and stops the others; a clip already playing goes on.
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
				return false;
			foreach (AnimationState s in States.Values)
				if (s != state)
					s.playing = false;
			if (!state.playing)
			{
				state.playing = true;
				state.time = 0;
			}
			return true;
		}

		// Each frame: the default clip starts on the first one if it plays automatically; playing clips move on and send the events reached.
		internal static void Advance()
		{
			foreach (Animation a in Scene.Live<Animation>(typeof(Animation)))
			{
				if (a.enabled && !a.begun)
				{
					a.begun = true;
					if (a.playAutomatically && a.clip != null)
						a.Play(a.clip.name);
				}
				if (a.enabled && a.states != null)
					foreach (AnimationState s in a.states.Values.Where(s => s.playing).ToArray())
						a.Run(s, Time.deltaTime * s.speed);
			}
		}

		void Run(AnimationState s, float dt)
		{
			float from = s.time, to = s.time + dt, len = s.clip.length;
			s.time = to;
			bool loop = s.clip.wrapMode == WrapMode.Loop && len > 0;
			bool ends = !loop && to >= len && from < len;
			List<string> due = new List<string>();
			for (int cycle = loop ? (int)(from / len) : 0; cycle <= (loop ? (int)(to / len) : 0); cycle++)
				foreach (AnimationEvent e in s.clip.events)
				{
					float t = cycle * len + e.time;
					if (t >= from && (t < to || (ends && t <= len)))
						due.Add(e.functionName);
				}
			if (!loop && to >= len && s.clip.wrapMode != WrapMode.ClampForever)
				s.playing = false;
			foreach (string f in due)
				if (!destroyed && !Messages.Send(gameObject, f, null))
					Debug.LogError("AnimationEvent '" + f + "' has no receiver!");
		}
	}
}
