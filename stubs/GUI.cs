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

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle { name = "label", wordWrap = true };
		public GUIStyle box = new GUIStyle { name = "box", alignment = TextAnchor.UpperCenter };
		public GUIStyle button = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter };
		public GUIStyle window = new GUIStyle { name = "window", alignment = TextAnchor.UpperCenter };
	}

	public class GUIContent
	{
		public string text = "";
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		// What OnGUI drew this frame, one entry a label or titled window (for the player's screen).
		public static List<string> Drawn = new List<string>();
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static Color contentColor = Color.white;
		public static bool enabled = true;
		public static int depth;

		// Called by the frame loop before the OnGUI calls.
		internal static void EngineBeginFrame() { Drawn.Clear(); }

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { if (!string.IsNullOrEmpty(text)) Drawn.Add(text); }
		public static void Label(Rect position, GUIContent content) { Label(position, content.text, skin.label); }
		public static void Box(Rect position, string text) { if (!string.IsNullOrEmpty(text)) Drawn.Add(text); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string title)
		{
			if (!string.IsNullOrEmpty(title)) Drawn.Add(title);
			if (func != null) func(id);
			return clientRect;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string title, GUIStyle style) { return Window(id, clientRect, func, title); }

		public static void DragWindow(Rect position) { }
		public static void DragWindow() { }
	}

	public partial class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public int fontSize;
	}

	public static class Gizmos
	{
		// Every gizmo call, as "DrawSphere (x, y, z) r" etc.; the editor draws them, nobody here does.
		public static List<string> Calls = new List<string>();
		public static Color color = Color.white;

		public static void DrawSphere(Vector3 center, float radius) { Calls.Add("DrawSphere " + center + " " + radius); }
		public static void DrawWireSphere(Vector3 center, float radius) { Calls.Add("DrawWireSphere " + center + " " + radius); }
		public static void DrawLine(Vector3 from, Vector3 to) { Calls.Add("DrawLine " + from + " " + to); }
		public static void DrawCube(Vector3 center, Vector3 size) { Calls.Add("DrawCube " + center + " " + size); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { Calls.Add("DrawWireCube " + center + " " + size); }
	}
}
