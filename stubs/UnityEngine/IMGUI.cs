// Stand-in for Unity's immediate-mode GUI (GUI, GUIUtility, GUISkin, GUIStyle, GUIStyleState, Font,
// TextAnchor): the engine is not available here. Drawing does nothing; the calls return what a player
// would get: a button is pressed when the left mouse button went down inside it this frame, a text
// field and a slider keep the value they are given.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

	public class Font : Object { }

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public Font font { get; set; }
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static readonly GUISkin defaultSkin = new GUISkin { name = "GameSkin" };
		static GUISkin current = defaultSkin;
		static Vector2 windowOrigin;

		// Setting null brings back the default skin.
		public static GUISkin skin { get { return current; } set { current = value ?? defaultSkin; } }
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Button(Rect position, string text) { return Pressed(position); }
		public static string TextField(Rect position, string text, int maxLength) { return text; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }

		// The window's controls are placed relative to its corner.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Vector2 outer = windowOrigin;
			windowOrigin = outer + clientRect.position;
			try { func(id); }
			finally { windowOrigin = outer; }
			return clientRect;
		}

		// The mouse in GUI coordinates: y from the top, through GUI.matrix's scale and offset.
		static bool Pressed(Rect position)
		{
			if (!Input.GetMouseButtonDown(0)) return false;
			Vector3 m = Input.mousePosition;
			Matrix4x4 g = matrix;
			Vector2 p = new Vector2((m.x - g.m03) / g.m00, (Screen.height - m.y - g.m13) / g.m11);
			return position.Contains(p - windowOrigin);
		}
	}

	public static class GUIUtility
	{
		// Turns only what is drawn, and nothing is drawn.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}
}
