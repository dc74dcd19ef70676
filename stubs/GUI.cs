// Stand-in for Unity's engine (not Unity itself): the immediate-mode GUI. It draws nothing: it records
// each control as the screen of the frame, and answers the host's clicks, typing and slider moves.
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		public static GUISkin skin;
		internal static string click, typed;
		internal static float? slide;

		internal static void Reset () { skin = null; click = typed = null; slide = null; }

		/// <summary>
		/// OnGUI runs once a frame here, with one Repaint or KeyUp event, where Unity calls it
		/// several times a frame, for layout, repaint and input events.
		/// </summary>
		internal static void Draw () {
			Host.screen = new List<GUIItem>();
			Event.current = new Event { type = Input.key == KeyCode.None ? EventType.Repaint : EventType.KeyUp, keyCode = Input.key };
			Engine.Broadcast("OnGUI");
			click = typed = null;
			slide = null;
		}

		internal static void Record (string kind, string text, GUIStyle style) {
			Host.screen.Add(new GUIItem { kind = kind, text = text, style = style != null ? style.name : null });
		}

		/// <summary>
		/// The rect is ignored: a button counts as clicked when its text equals the host's pending
		/// click, and only the first such button drawn gets it.
		/// </summary>
		internal static bool Clicked (string text, GUIStyle style) {
			Record("Button", text, style);
			if (click == null || click != text) return false;
			click = null;
			return true;
		}

		public static void Label (Rect position, string text) { Record("Label", text, null); }
		public static void Label (Rect position, string text, GUIStyle style) { Record("Label", text, style); }
		public static bool Button (Rect position, string text) { return Clicked(text, null); }
		public static bool Button (Rect position, string text, GUIStyle style) { return Clicked(text, style); }

		public static string TextField (Rect position, string text, int maxLength, GUIStyle style) {
			if (typed != null) { text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed; typed = null; }
			Record("TextField", text, style);
			return text;
		}

		public static void DrawTexture (Rect position, Texture image) { Record("DrawTexture", image ? image.name : null, null); }
		public static void BeginGroup (Rect position) {}
		public static void EndGroup () {}
		public static void SetNextControlName (string name) {}
		public static void FocusControl (string name) {}
	}

	public static class GUILayout {
		public static void BeginArea (Rect screenRect) {}
		public static void EndArea () {}
		public static void BeginHorizontal () {}
		public static void EndHorizontal () {}
		public static void BeginVertical () {}
		public static void EndVertical () {}
		public static void Space (float pixels) {}
		public static void Label (string text) { GUI.Record("Label", text, null); }
		public static void Label (string text, GUIStyle style) { GUI.Record("Label", text, style); }
		public static bool Button (string text) { return GUI.Clicked(text, null); }
		public static bool Button (string text, GUIStyle style) { return GUI.Clicked(text, style); }

		public static float HorizontalSlider (float value, float leftValue, float rightValue) {
			if (GUI.slide != null) { value = Mathf.Clamp(GUI.slide.Value, leftValue, rightValue); GUI.slide = null; }
			GUI.Record("Slider", value.ToString(), null);
			return value;
		}
	}

	public class GUIStyle {
		public string name;
		public static implicit operator GUIStyle (string styleName) { return new GUIStyle { name = styleName }; }
	}

	public class GUISkin : Object {}

	public enum EventType { KeyUp, Repaint }

	public class Event {
		public EventType type;
		public KeyCode keyCode;
		public static Event current;
	}
}
