// Stand-in for Unity's UnityEngine.Input and KeyCode: the engine is not available here. Keys and the
// mouse come from the start's input device (Engine.KeyDown/KeyUp/MouseMove), applied at the start of
// the next frame, so GetKeyDown is true for exactly one frame, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, Insert, Home, End, PageUp, PageDown,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPlus, KeypadMinus, KeypadEnter,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0, Mouse1, Mouse2,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6,
		JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13,
		JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6,
		Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13,
		Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19,
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<KeyCode, bool>> queue = new List<KeyValuePair<KeyCode, bool>>();
		internal static Vector2 mousePositionValue;
		static Vector2 mouseBefore, mouseDelta;

		public static Vector3 mousePosition { get { return mousePositionValue; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static bool anyKeyDown { get { return down.Count > 0; } }

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); queue.Clear();
			mousePositionValue = mouseBefore = mouseDelta = Vector2.zero;
		}

		internal static void Queue(KeyCode k, bool pressed)
		{
			if (k != KeyCode.None) queue.Add(new KeyValuePair<KeyCode, bool>(k, pressed));
			// A pad's button counts as that button of any joystick too, as in Unity.
			if (k >= KeyCode.Joystick1Button0) queue.Add(new KeyValuePair<KeyCode, bool>(k - KeyCode.Joystick1Button0 + KeyCode.JoystickButton0, pressed));
		}

		// The key events queued since the last frame: a press and release of one key take two frames.
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			mouseDelta = mousePositionValue - mouseBefore;
			mouseBefore = mousePositionValue;
			List<KeyCode> done = new List<KeyCode>();
			foreach (var e in queue.ToArray())
			{
				if (done.Contains(e.Key)) continue;
				queue.Remove(e);
				done.Add(e.Key);
				if (e.Value && held.Add(e.Key)) down.Add(e.Key);
				if (!e.Value && held.Remove(e.Key)) up.Add(e.Key);
			}
		}

		static KeyCode Key(string name)
		{
			KeyCode k = Engine.ParseKey(name);
			if (k == KeyCode.None) throw new ArgumentException("Input Key named: " + name + " is unknown");
			return k;
		}

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetKey(string name) { return held.Contains(Key(name)); }
		public static bool GetKeyDown(string name) { return down.Contains(Key(name)); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }

		// The mouse axes are its movement since the last frame, 0.1 a pixel; no other axis is set up.
		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse X" ? mouseDelta.x * 0.1f : axisName == "Mouse Y" ? mouseDelta.y * 0.1f : 0f;
		}

		// No touch screen: no touches.
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}
}
