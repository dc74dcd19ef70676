// Stand-in for Unity's engine (not Unity itself): Input, answering from what the host gives for a frame.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static HashSet<string> nextDown = new HashSet<string>(), nextUp = new HashSet<string>(), tapped = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static KeyCode pendingKey, key;

		internal static void Press (string button, bool once) {
			nextDown.Add(button);
			if (once) tapped.Add(button);
		}

		internal static void Release (string button) { nextUp.Add(button); }

		internal static void BeginFrame () {
			down = nextDown; up = nextUp;
			nextDown = new HashSet<string>(); nextUp = new HashSet<string>();
			held.UnionWith(down);
			held.ExceptWith(up);
			key = pendingKey;
			pendingKey = KeyCode.None;
		}

		internal static void EndFrame () {
			foreach (string button in tapped) if (down.Contains(button)) nextUp.Add(button);
			tapped.ExceptWith(nextUp);
		}

		internal static void Reset () {
			held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); tapped.Clear(); axes.Clear();
			pendingKey = key = KeyCode.None;
		}

		public static bool GetButton (string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown (string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp (string buttonName) { return up.Contains(buttonName); }
		public static bool anyKeyDown { get { return down.Count > 0 || key != KeyCode.None; } }

		/// <summary>
		/// An axis the host never set reads 0 here, where Unity throws for an axis not defined in
		/// its input settings.
		/// </summary>
		public static float GetAxisRaw (string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public enum KeyCode { None = 0, Tab = 9, Return = 13, Escape = 27, Space = 32 }
}
