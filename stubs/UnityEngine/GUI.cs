// Stand-in for UnityEngine's GUI (Unity engine), for running Black Ice without Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class GUI
	{
		// One thing OnGUI drew this frame, in screen points from the top-left.
		public class Element
		{
			public string Kind;
			public Rect Rect;
			public string Text;
			public string Tooltip;
			public string Value;
		}

		public delegate void WindowFunction(int id);

		public static List<Element> Drawn = new List<Element>();
		public static int depth;
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static string tooltip = "";

		static GUISkin defaultSkin = new GUISkin();
		static GUISkin current;
		public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }

		// Mouse in screen points (top-left), button 0 this frame, the control pressed (by its screen rect).
		static Vector2 mouse;
		static bool down, up, held, hasHot, hasCandidate;
		static Rect hot, candidate;
		static Vector2 offset;
		static Rect clip = new Rect(0, 0, 100000, 100000);
		static Stack<(Vector2, Rect)> frames = new Stack<(Vector2, Rect)>();
		// Scroll views open now (screen rects), and how tall the content of each was when last laid out.
		static Stack<Rect> views = new Stack<Rect>();
		static Dictionary<Rect, float> contents = new Dictionary<Rect, float>();

		// Runs every OnGUI once, in the engine's order (GUI.depth is kept but not sorted on: no screen needs it).
		public static void DoFrame(List<Action> onGuiCalls)
		{
			Drawn.Clear();
			Vector3 m = Input.mousePosition;
			mouse = new Vector2(m.x, Screen.height - m.y);
			down = Input.GetMouseButtonDown(0);
			up = Input.GetMouseButtonUp(0);
			held = Input.GetMouseButton(0);
			Event e = Event.current;
			e.type = EventType.Repaint;
			e.shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
			for (int b = 2; b >= 0; b--)
			{
				if (Input.GetMouseButtonDown(b) || Input.GetMouseButtonUp(b))
					e.type = Input.GetMouseButtonDown(b) ? EventType.MouseDown : EventType.MouseUp;
			}
			if (down)
				hasHot = false;
			hasCandidate = false;
			foreach (Action call in onGuiCalls)
			{
				Fresh();
				call();
			}
			// GUITexts (the floating texts) show at their viewport position.
			Fresh();
			foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)))
				if (t.isActiveAndEnabled)
				{
					Vector2 size = skin.label.CalcSize(new GUIContent(t.text));
					Add("Text", new Rect(t.transform.position.x * Screen.width, (1 - t.transform.position.y) * Screen.height, size.x, size.y), new GUIContent(t.text));
				}
			if (down)
			{
				hasHot = hasCandidate;
				hot = candidate;
			}
			else if (!held)
				hasHot = false;
		}

		// Each OnGUI starts with the default skin, white colours, on the whole screen.
		static void Fresh()
		{
			current = null;
			color = backgroundColor = Color.white;
			tooltip = "";
			offset = Vector2.zero;
			clip = new Rect(0, 0, Screen.width, Screen.height);
			frames.Clear();
			views.Clear();
			GUILayout.Begin();
		}

		public static void Reset()
		{
			Drawn.Clear();
			hasHot = false;
			contents.Clear();
			defaultSkin = new GUISkin();
			current = null;
			tooltip = "";
			depth = 0;
		}

		// One line per element: Kind x,y,w,h "text" =value [tooltip]
		public static string Dump()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Element e in Drawn)
			{
				sb.Append(e.Kind).Append(' ').Append(string.Join(",", new[] { e.Rect.x, e.Rect.y, e.Rect.width, e.Rect.height }.Select(f => f.ToString("0.#", CultureInfo.InvariantCulture))));
				sb.Append(" \"").Append(e.Text.Replace("\n", "\\n")).Append('"');
				if (e.Value != null)
					sb.Append(" =").Append(e.Value);
				if (e.Tooltip != "")
					sb.Append(" [").Append(e.Tooltip.Replace("\n", "\\n")).Append(']');
				sb.Append('\n');
			}
			return sb.ToString();
		}

		internal static Vector2 LocalMouse() { return new Vector2(mouse.x - offset.x, mouse.y - offset.y); }

		static bool Hit(Rect r) { return r.Contains(mouse) && clip.Contains(mouse); }

		// Records an element at a local rect; null when it lies outside the clip.
		internal static Element Add(string kind, Rect r, GUIContent c)
		{
			r = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			if (r.x > clip.x + clip.width || r.x + r.width < clip.x || r.y > clip.y + clip.height || r.y + r.height < clip.y)
				return null;
			Element e = new Element { Kind = kind, Rect = r, Text = c.image ? "[" + c.image.name + "]" : c.text ?? "", Tooltip = c.tooltip ?? "" };
			Drawn.Add(e);
			if (e.Tooltip != "" && Hit(r))
				tooltip = e.Tooltip;
			return e;
		}

		// A press inside makes the element a candidate (the last drawn wins); it clicks when button 0 goes up inside it.
		internal static bool Click(Element e)
		{
			if (e == null)
				return false;
			bool hit = Hit(e.Rect);
			if (down && hit)
			{
				hasCandidate = true;
				candidate = e.Rect;
			}
			if (!up || !hasHot || !hot.Equals(e.Rect) || !hit)
				return false;
			// The first control that takes the release uses it up.
			hasHot = false;
			return true;
		}

		internal static bool Toggle(Rect r, bool value, GUIContent c)
		{
			Element e = Add("Toggle", r, c);
			if (Click(e))
				value = !value;
			if (e != null)
				e.Value = value ? "on" : "off";
			return value;
		}

		// Follows the mouse while the press that started on it is held, and on its release.
		internal static float Slider(Rect r, float value, float min, float max)
		{
			Element e = Add("Slider", r, new GUIContent());
			if (e == null)
				return value;
			if (hasHot && hot.Equals(e.Rect) && !down && (held || up))
				value = min + (max - min) * Math.Clamp((mouse.x - e.Rect.x) / e.Rect.width, 0f, 1f);
			Click(e);
			e.Value = value.ToString("0.##", CultureInfo.InvariantCulture);
			return value;
		}

		internal static void Push(Rect r, Vector2 scroll)
		{
			frames.Push((offset, clip));
			r = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			float x = Math.Max(r.x, clip.x), y = Math.Max(r.y, clip.y);
			clip = new Rect(x, y, Math.Max(0, Math.Min(r.x + r.width, clip.x + clip.width) - x), Math.Max(0, Math.Min(r.y + r.height, clip.y + clip.height) - y));
			offset = new Vector2(r.x - scroll.x, r.y - scroll.y);
		}

		// The wheel over a scroll view moves it down by its turn, within the content; the new position goes back to the caller.
		internal static Vector2 BeginScrollView(Rect r, Vector2 scroll)
		{
			Rect view = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			float wheel = Input.GetAxis("Mouse ScrollWheel"), content;
			if (wheel != 0 && Hit(view) && contents.TryGetValue(view, out content))
				scroll.y = Math.Clamp(scroll.y + wheel, 0, Math.Max(0, content - r.height));
			Push(r, scroll);
			views.Push(view);
			return scroll;
		}

		internal static void EndScrollView(float content)
		{
			contents[views.Pop()] = content;
			EndGroup();
		}

		// Windows lie on the screen, outside any group; their contents are local to them.
		internal static Element BeginWindow(Rect r, string text, bool clipped)
		{
			frames.Push((offset, clip));
			offset = Vector2.zero;
			clip = new Rect(0, 0, Screen.width, Screen.height);
			Element e = Add("Window", r, new GUIContent(text));
			Click(e);
			offset = new Vector2(r.x, r.y);
			if (clipped)
				clip = r;
			tooltip = "";
			return e;
		}

		public static void BeginGroup(Rect position) { Push(position, Vector2.zero); }

		public static void EndGroup() { (offset, clip) = frames.Pop(); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			string outer = tooltip;
			BeginWindow(clientRect, text, true);
			func(id);
			EndGroup();
			tooltip = outer;
			return clientRect;
		}

		public static void DragWindow() {}

		public static void DragWindow(Rect position) {}

		public static void Label(Rect position, string text) { Add("Label", position, new GUIContent(text)); }

		public static void Label(Rect position, Texture image) { Add("Label", position, new GUIContent(image, "")); }

		public static void Box(Rect position, string text) { Add("Box", position, new GUIContent(text)); }

		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text)); }

		public static bool Button(Rect position, GUIContent content) { return Click(Add("Button", position, content)); }

		public static void DrawTexture(Rect position, Texture image) { Add("Texture", position, new GUIContent(image, "")); }

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTexture(position, image); }
	}
}
