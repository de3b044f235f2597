// Stand-in for UnityEngine's GUIStyle, GUISkin and GUIContent (Unity engine), for running Black Ice without Unity.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Measures text and images with fixed sizes instead of fonts, and defines only two of Unity's
	/// nine TextAnchor values.
	/// </summary>
	public enum TextAnchor { UpperLeft, MiddleCenter }

	// Text measures plainly: 7 points a character, 20 a line.
	public class GUIStyle
	{
		public TextAnchor alignment;
		public bool wordWrap;

		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }

		public Vector2 CalcSize(GUIContent content)
		{
			if (content.image)
				return new Vector2(45, 45);
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Math.Max(longest, line.Length);
			return new Vector2(longest * 7 + 8, lines.Length * 20);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			if (content.image || !wordWrap)
				return CalcSize(content).y;
			int rows = 0;
			foreach (string line in (content.text ?? "").Split('\n'))
				rows += Math.Max(1, (int)Math.Ceiling(line.Length * 7 / Math.Max(width - 8, 7)));
			return rows * 20;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle { wordWrap = true };
		public GUIStyle button = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle();

		public GUIStyle GetStyle(string styleName)
		{
			switch (styleName.ToLowerInvariant())
			{
			case "box": return box;
			case "label": return label;
			case "button": return button;
			case "toggle": return toggle;
			case "horizontalslider": return horizontalSlider;
			default: return new GUIStyle();
			}
		}
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";

		public GUIContent() {}

		public GUIContent(string text) { this.text = text; }

		public GUIContent(string text, string tooltip)
		{
			this.text = text;
			this.tooltip = tooltip;
		}

		public GUIContent(Texture image, string tooltip)
		{
			this.image = image;
			this.tooltip = tooltip;
		}
	}
}
