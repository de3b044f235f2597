// Stand-in for UnityEngine's GUILayout (Unity engine), for running Black Ice without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Lays out each call by hand with a stack of groups, each placing the next rect after what it
	/// has used plus a 4-point gap. Sizes come only from the text measure, a group's width or a
	/// Width or Height option, so nothing stretches to fill spare room as it does in Unity.
	/// </summary>
	public sealed class GUILayoutOption
	{
		internal bool height;
		internal float value;
	}

	// Stacks elements in plain fixed sizes: vertical groups take their width, horizontal ones the text's width.
	public static class GUILayout
	{
		class Group
		{
			public bool horizontal;
			public float x, y, width, used, cross;
		}

		const float Gap = 4;
		static Stack<Group> groups = new Stack<Group>();

		internal static void Begin()
		{
			groups.Clear();
			groups.Push(new Group { width = Screen.width });
		}

		static Rect Place(float w, float h)
		{
			Group g = groups.Peek();
			Rect r = g.horizontal ? new Rect(g.x + g.used, g.y, w, h) : new Rect(g.x, g.y + g.used, w, h);
			g.used += (g.horizontal ? w : h) + Gap;
			g.cross = Math.Max(g.cross, g.horizontal ? h : w);
			return r;
		}

		static float Option(GUILayoutOption[] options, bool height, float value)
		{
			foreach (GUILayoutOption o in options ?? new GUILayoutOption[0])
				if (o.height == height)
					value = o.value;
			return value;
		}

		static Rect Next(GUIContent c, GUIStyle style, GUILayoutOption[] options, float width)
		{
			Group g = groups.Peek();
			float w = Option(options, false, !g.horizontal && g.width > 0 ? g.width : width > 0 ? width : style.CalcSize(c).x);
			return Place(w, Option(options, true, style.CalcHeight(c, w)));
		}

		static void Open(bool horizontal)
		{
			Group p = groups.Peek();
			groups.Push(new Group { horizontal = horizontal, x = p.horizontal ? p.x + p.used : p.x, y = p.horizontal ? p.y : p.y + p.used, width = p.horizontal ? 0 : p.width });
		}

		static void Close()
		{
			Group g = groups.Pop();
			float main = Math.Max(0, g.used - Gap);
			Place(g.horizontal ? main : g.cross, g.horizontal ? g.cross : main);
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { value = width }; }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = true, value = height }; }

		public static void BeginHorizontal() { Open(true); }

		public static void EndHorizontal() { Close(); }

		public static void BeginVertical() { Open(false); }

		public static void EndVertical() { Close(); }

		public static void Space(float pixels) { groups.Peek().used += pixels; }

		/// <summary>
		/// Takes no room in this stub, unlike Unity, whose flexible space grows to fill the group's
		/// spare room.
		/// </summary>
		public static void FlexibleSpace() {}

		public static void BeginArea(Rect screenRect) { BeginArea(screenRect, null); }

		public static void BeginArea(Rect screenRect, GUIStyle style)
		{
			if (style != null)
				GUI.Add("Box", screenRect, new GUIContent());
			GUI.Push(screenRect, Vector2.zero);
			groups.Push(new Group { width = screenRect.width });
		}

		public static void EndArea()
		{
			groups.Pop();
			GUI.EndGroup();
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Group p = groups.Peek();
			Rect r = Place(Option(options, false, p.width > 0 ? p.width : 200), Option(options, true, 200));
			scrollPosition = GUI.BeginScrollView(r, scrollPosition);
			groups.Push(new Group { width = r.width });
			return scrollPosition;
		}

		public static void EndScrollView() { GUI.EndScrollView(Math.Max(0, groups.Pop().used - Gap)); }

		// Calls the window function at once and fits the window to what it laid out.
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
		{
			string outer = GUI.tooltip;
			GUI.Element e = GUI.BeginWindow(screenRect, text, false);
			groups.Push(new Group { x = 6, y = 20, width = screenRect.width - 12 });
			func(id);
			Group g = groups.Pop();
			GUI.EndGroup();
			GUI.tooltip = outer;
			screenRect.width = Math.Max(screenRect.width, g.cross + 12);
			screenRect.height = 20 + Math.Max(0, g.used - Gap) + 6;
			if (e != null)
				e.Rect = new Rect(e.Rect.x, e.Rect.y, screenRect.width, screenRect.height);
			return screenRect;
		}

		public static void Label(string text) { GUI.Add("Label", Next(new GUIContent(text), GUI.skin.label, null, 0), new GUIContent(text)); }

		public static void Box(string text) { GUI.Add("Box", Next(new GUIContent(text), GUI.skin.box, null, 0), new GUIContent(text)); }

		public static void Box(Texture image)
		{
			GUIContent c = new GUIContent(image, "");
			GUI.Add("Box", Next(c, GUI.skin.box, null, 0), c);
		}

		public static bool Button(string text) { return Button(new GUIContent(text)); }

		public static bool Button(GUIContent content) { return GUI.Click(GUI.Add("Button", Next(content, GUI.skin.button, null, 0), content)); }

		public static bool Toggle(bool value, string text)
		{
			GUIContent c = new GUIContent(text);
			return GUI.Toggle(Next(c, GUI.skin.toggle, null, 0), value, c);
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return GUI.Slider(Next(new GUIContent(), GUI.skin.horizontalSlider, options, 100), value, leftValue, rightValue);
		}
	}
}
