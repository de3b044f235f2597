// Stand-in for UnityEngine's Application and Debug (Unity engine): scene loads, quit, links and the log go to the host, for running Black Ice without Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, WindowsWebPlayer, OSXWebPlayer }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Application
	{
		static readonly List<(string scene, bool additive)> pending = new List<(string, bool)>();

		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

		public static void LoadLevel(string name) { pending.Add((name, false)); }
		public static void LoadLevelAdditive(string name) { pending.Add((name, true)); }

		public static void Quit()
		{
			Host.Output("Quit");
			Host.QuitRequested = true;
		}

		public static void OpenURL(string url) { Host.Output("OpenURL: " + url); }
		public static void ExternalCall(string functionName, params object[] args) { Host.Output("ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")"); }
		public static void CaptureScreenshot(string filename, int superSize) { Host.Output("CaptureScreenshot: " + filename); }

		// Level loads asked for during the frame, at its end.
		internal static void LoadPending()
		{
			while (pending.Count > 0)
			{
				var p = pending[0];
				pending.RemoveAt(0);
				Host.Load(p.scene, p.additive);
			}
		}

		internal static void Clear() { pending.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Output(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log(message); }
	}
}
