// Stand-in for UnityEngine's Input and Screen (Unity engine): the host sets what is held, for running Black Ice without Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// Held switches of one kind, and which went down or up this frame.
		class Switches<T>
		{
			internal readonly HashSet<T> held = new HashSet<T>(), down = new HashSet<T>(), up = new HashSet<T>();

			internal void Set(T key, bool on)
			{
				if (on && held.Add(key))
					down.Add(key);
				else if (!on && held.Remove(key))
					up.Add(key);
			}

			internal void EndFrame()
			{
				down.Clear();
				up.Clear();
			}
		}

		static readonly Switches<string> buttons = new Switches<string>();
		static readonly Switches<KeyCode> keys = new Switches<KeyCode>();
		static readonly Switches<int> mouse = new Switches<int>();
		static Vector2 mouseTopLeft;
		static Vector3 mouseMove;
		static bool reset;

		public static void SetButton(string name, bool held) { buttons.Set(name, held); }
		public static void SetKey(KeyCode key, bool held) { keys.Set(key, held); }
		public static void SetMouseButton(int button, bool held) { mouse.Set(button, held); }
		public static void SetMousePosition(float x, float yFromTop) { mouseTopLeft = new Vector2(x, yFromTop); }
		// How far the mouse moves this frame (right, up) and the wheel turns (down), without moving the pointer.
		public static void MoveMouse(float x, float y, float wheel) { mouseMove = new Vector3(x, y, wheel); }

		public static bool GetButton(string name) { return !reset && buttons.held.Contains(name); }
		public static bool GetButtonDown(string name) { return buttons.down.Contains(name); }
		public static bool GetButtonUp(string name) { return buttons.up.Contains(name); }
		public static bool GetKey(KeyCode key) { return !reset && keys.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.up.Contains(key); }
		public static bool GetMouseButton(int button) { return !reset && mouse.held.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return mouse.down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouse.up.Contains(button); }

		// Horizontal and Vertical from the keys, -1, 0 or 1; Mouse X, Mouse Y and Mouse ScrollWheel from the mouse's move this frame.
		public static float GetAxis(string name)
		{
			if (reset)
				return 0;
			switch (name)
			{
				case "Horizontal": return Key(KeyCode.D, KeyCode.RightArrow) - Key(KeyCode.A, KeyCode.LeftArrow);
				case "Vertical": return Key(KeyCode.W, KeyCode.UpArrow) - Key(KeyCode.S, KeyCode.DownArrow);
				case "Mouse X": return mouseMove.x;
				case "Mouse Y": return mouseMove.y;
				case "Mouse ScrollWheel": return mouseMove.z;
			}
			return 0;
		}

		static float Key(KeyCode key, KeyCode arrow) { return GetKey(key) || GetKey(arrow) ? 1 : 0; }

		public static Vector3 mousePosition { get { return new Vector3(mouseTopLeft.x, Screen.height - mouseTopLeft.y, 0); } }

		// Everything reads as released for the rest of this frame.
		public static void ResetInputAxes()
		{
			reset = true;
			buttons.EndFrame();
			keys.EndFrame();
			mouse.EndFrame();
		}

		internal static void EndFrame()
		{
			reset = false;
			mouseMove = Vector3.zero;
			buttons.EndFrame();
			keys.EndFrame();
			mouse.EndFrame();
		}

		internal static void Clear()
		{
			EndFrame();
			buttons.held.Clear();
			keys.held.Clear();
			mouse.held.Clear();
			mouseTopLeft = Vector2.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool lockCursor;
	}
}
