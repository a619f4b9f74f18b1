// Stands in for the engine's input (touches, keys, mouse), fed each frame by the player.
// The player, around each Engine.Frame(dt):
//   before the frame  Input.EngineSetTouches(params Touch[] touches)   the touches of this frame (none: no arguments); the first also moves the mouse, as on a phone
//                     Input.EngineSetKeyDown(KeyCode key)              the key goes down this frame and stays held
//                     Input.EngineSetKeyUp(KeyCode key)                the key is released this frame
//                     Input.EngineSetMouse(Vector3 position, bool down) mouse position and left button (down/up edges follow from the last frame)
//   after the frame   Input.EngineEndFrame()                           clears this frame's touches and key/button edges
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Vector3 mouse;
		static bool mouseHeld, mouseWasHeld;

		public static bool simulateMouseWithTouches = true;

		public static void EngineSetTouches(params Touch[] touches)
		{
			touchList = touches ?? new Touch[0];
			if (!simulateMouseWithTouches || touchList.Length == 0) return;
			mouse = touchList[0].position;
			mouseHeld = touchList[0].phase != TouchPhase.Ended && touchList[0].phase != TouchPhase.Canceled;
		}
		public static void EngineSetKeyDown(KeyCode key) { held.Add(key); down.Add(key); }
		public static void EngineSetKeyUp(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		public static void EngineSetMouse(Vector3 position, bool leftButtonDown) { mouse = position; mouseHeld = leftButtonDown; }

		public static void EngineEndFrame()
		{
			touchList = new Touch[0];
			down.Clear();
			up.Clear();
			mouseWasHeld = mouseHeld;
		}

		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key) || (key == KeyCode.Mouse0 && mouseHeld && !mouseWasHeld); }

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }
	}
}
