// Stand-in for the Unity player loop (Unity engine): what a host calls to load scenes and run frames, for running Black Ice without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Runs one frame in this order: Start, the fixed steps of FixedUpdate and physics, Update,
	/// ticks, animation, OnGUI, due destruction, pending loads and the quit message, and then
	/// clears this frame's input.
	/// </summary>
	public static class Host
	{
		public static Action<string> LoadScene;
		public static Action<string> Output = Console.WriteLine;
		public static bool QuitRequested;
		static bool quitSent;

		// Marks go and its children as a prefab: a template for Instantiate, outside the scene.
		public static void Prefab(GameObject go) { go.prefab = true; }

		public static void Load(string scene) { Load(scene, false); }

		internal static void Load(string scene, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject g in Scene.objects.ToArray())
					if (g.inScene && g.transform.parent == null && !g.keep)
						Scene.DestroyNow(g);
			}
			Output((additive ? "LoadLevelAdditive: " : "LoadLevel: ") + scene);
			Scene.Build(scene);
		}

		public static void Frame()
		{
			Time.Advance();
			foreach (MonoBehaviour m in Scene.Running(true))
				if (!m.started && !m.destroyed)
				{
					m.started = true;
					Messages.Call(m, "Start", null);
				}
			Time.FixedSteps(() =>
			{
				Send("FixedUpdate");
				Physics.Step();
			});
			Send("Update");
			foreach (MonoBehaviour m in Scene.Running(false))
				if (!m.destroyed)
					m.Tick();
			Animation.Advance();
			List<Action> onGui = new List<Action>();
			foreach (MonoBehaviour m in Scene.Running(true))
				if (m.started && Messages.Has(m, "OnGUI"))
					onGui.Add(() => { if (!m.destroyed) Messages.Call(m, "OnGUI", null); });
			GUI.DoFrame(onGui);
			Scene.DestroyDue();
			Application.LoadPending();
			if (QuitRequested && !quitSent)
				SendQuit();
			Input.EndFrame();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour m in Scene.Running(true))
				if (m.started && !m.destroyed && m.isActiveAndEnabled)
					Messages.Call(m, message, null);
		}

		static void SendQuit()
		{
			quitSent = true;
			foreach (MonoBehaviour m in Scene.Running(false))
				Messages.Call(m, "OnApplicationQuit", null);
		}

		public static void Reset()
		{
			if (!quitSent)
				SendQuit();
			Scene.Clear();
			Time.Clear();
			Input.Clear();
			GUI.Reset();
			PlayerPrefs.Clear();
			AudioSource.Played.Clear();
			AudioSource.PlayedVolumes.Clear();
			Application.Clear();
			Physics.Clear();
			Screen.lockCursor = false;
			QuitRequested = quitSent = false;
		}
	}
}
