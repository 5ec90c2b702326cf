/*
 * A stand-in for the Unity engine, which these machines lack: the immediate-mode GUI calls that the
 * scripts of src/ make, and no others. Nothing is drawn: each call puts a line on Engine's text
 * screen, and a control returns what the typed command gives it.
 */
namespace UnityEngine {
	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint }

	public class Event {
		public static Event current;
		public EventType type;
		public Vector2 mousePosition;
	}

	public enum TextAnchor { MiddleCenter }

	public class GUIStyle {
		public int fontSize;
		public float fixedHeight;
		public float fixedWidth;
		public TextAnchor alignment;

		public GUIStyle() {
		}

		public GUIStyle(GUIStyle other) {
			fontSize = other.fontSize;
			fixedHeight = other.fixedHeight;
			fixedWidth = other.fixedWidth;
			alignment = other.alignment;
		}
	}

	public class GUISkin {
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
		public GUIStyle window = new GUIStyle();
		public GUIStyle box = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle();
		public GUIStyle horizontalSliderThumb = new GUIStyle();
		public GUIStyle horizontalScrollbar = new GUIStyle();
		public GUIStyle horizontalScrollbarThumb = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle();
		public GUIStyle verticalScrollbarThumb = new GUIStyle();
	}

	public class GUILayoutOption {
	}

	public static class GUIUtility {
		// Nothing is rendered here, so turning the GUI changes nothing on the text screen.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
		}
	}

	public static class GUI {
		public delegate void WindowFunction(int id);
		private static GUISkin defaultSkin = new GUISkin();
		private static GUISkin current = defaultSkin;
		public static GUISkin skin {
			get { return current; }
			set { current = value ?? defaultSkin; }
		}
		public static int depth;
		public static Matrix4x4 matrix;

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
			return Engine.Window(id, clientRect, func, text, false);
		}

		public static bool Button(Rect position, Texture image) {
			return Engine.Control("button", image.name, string.Empty, position, skin.button) && Event.current.type == EventType.MouseUp;
		}

		public static void DrawTexture(Rect position, Texture image) {
			Engine.Show("image", image.name, position, null);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Engine.Show("label", text, position, style);
		}

		/// <summary>
		/// The body is empty here, so a window never moves, unlike Unity, where this lets the user
		/// drag the window.
		/// </summary>
		public static void DragWindow() {
		}
	}

	public static class GUILayout {
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text) {
			return Engine.Window(id, screenRect, func, text, true);
		}

		public static void BeginArea(Rect screenRect) {
			Engine.Open(screenRect, "area", null);
		}

		public static void EndArea() {
			Engine.Close();
		}

		public static void BeginHorizontal() {
			Engine.Across(1);
		}

		public static void EndHorizontal() {
			Engine.Across(-1);
		}

		public static void BeginVertical(string style = null) {
		}

		public static void EndVertical() {
		}

		/// <summary>
		/// The position comes back unchanged and nothing is clipped here, unlike Unity, which
		/// returns the position after the user scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition) {
			return scrollPosition;
		}

		public static void EndScrollView() {
		}

		public static void FlexibleSpace() {
		}

		public static void Label(string text) {
			Engine.Show("label", text, null, GUI.skin.label);
		}

		public static void Label(Texture image, params GUILayoutOption[] options) {
			Engine.Show("image", image.name, null, null);
		}

		public static void Box(string text, params GUILayoutOption[] options) {
			Engine.Show("box", text, null, GUI.skin.box);
		}

		public static bool Button(string text, params GUILayoutOption[] options) {
			return Engine.Control("button", text, string.Empty, null, GUI.skin.button) && Event.current.type == EventType.MouseUp;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue) {
			string range = string.Format(" = {0:F2} ({1:F2}..{2:F2})", value, leftValue, rightValue);
			if (Engine.Control("slider", Engine.lastLabel, range, null, GUI.skin.horizontalSlider) && Event.current.type == EventType.MouseDown && Engine.given != null) {
				value = Mathf.Clamp(float.Parse(Engine.given), System.Math.Min(leftValue, rightValue), System.Math.Max(leftValue, rightValue));
			}
			return value;
		}

		public static string TextField(string text, int maxLength = int.MaxValue) {
			if (Engine.Control("text field", Engine.lastLabel, " = '" + text + "'", null, GUI.skin.textField) && Engine.given != null) {
				text = Engine.given.Length > maxLength ? Engine.given.Substring(0, maxLength) : Engine.given;
			}
			return text;
		}

		/// <summary>
		/// These options are all null here, so sizes are ignored, unlike Unity, which returns an
		/// option the layout applies.
		/// </summary>
		public static GUILayoutOption ExpandWidth(bool expand) { return null; }
		public static GUILayoutOption Width(float width) { return null; }
		public static GUILayoutOption Height(float height) { return null; }
		public static GUILayoutOption MaxWidth(float maxWidth) { return null; }
	}
}
