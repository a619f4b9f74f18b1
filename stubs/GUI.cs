// Stands in for the engine's immediate-mode GUI (OnGUI), GUIText and Gizmos: what is drawn is recorded as text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public FontStyle fontStyle = FontStyle.Normal;
		public int fontSize;
		public bool wordWrap;
		public bool richText = true;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
			alignment = other.alignment;
			fontStyle = other.fontStyle;
			fontSize = other.fontSize;
			wordWrap = other.wordWrap;
			richText = other.richText;
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle { name = "label", wordWrap = true };
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		// What OnGUI drew this frame, one entry a label or titled window (for the player's screen).
		public static List<string> Drawn = new List<string>();
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;

		// Called by the frame loop before the OnGUI calls.
		internal static void EngineBeginFrame() { Drawn.Clear(); }

		public static void Label(Rect position, string text, GUIStyle style) { if (!string.IsNullOrEmpty(text)) Drawn.Add(text); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string title)
		{
			if (!string.IsNullOrEmpty(title)) Drawn.Add(title);
			if (func != null) func(id);
			return clientRect;
		}

		public static void DragWindow(Rect position) { }
	}

	public partial class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public static class Gizmos
	{
		// Every gizmo call, as "DrawSphere (x, y, z) r" etc.; the editor draws them, nobody here does.
		public static List<string> Calls = new List<string>();
		public static Color color = Color.white;

		public static void DrawSphere(Vector3 center, float radius) { Calls.Add("DrawSphere " + center + " " + radius); }
	}
}
