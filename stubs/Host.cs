// Stand-in for Unity's engine (not Unity itself): the few host calls with which the example and the
// tests play Unity's part: frames, levels, input, clicks, typing and sliders, the screen, remote
// players, and RPCs from the server.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		// What OnGUI drew in the last frame.
		public static List<GUIItem> screen = new List<GUIItem>();

		public static void Step () { Engine.Step(); }

		public static void Run (float seconds) {
			for (int i = 0; i < Mathf.RoundToInt(seconds / 0.02f); i++) Engine.Step();
		}

		public static void RegisterLevel (string name, Action builder) { Engine.levels[name] = builder; }

		// The button is down for the next frame and up in the one after.
		public static void Press (string button) { Input.Press(button, true); }
		public static void Hold (string button) { Input.Press(button, false); }
		public static void Release (string button) { Input.Release(button); }
		public static void SetAxis (string axis, float value) { Input.axes[axis] = value; }
		public static void PressKey (KeyCode key) { Input.pendingKey = key; }

		// Application.Quit has been called.
		public static bool quitting { get { return Application.quitting; } }

		public static void Click (string buttonText) { GUI.click = buttonText; }
		public static void Type (string text) { GUI.typed = text; }
		// The next slider drawn moves to this value.
		public static void Slide (float value) { GUI.slide = value; }

		// A remote player joins this server, or leaves it.
		public static NetworkPlayer Join () { return Network.Join(); }
		public static void Leave (NetworkPlayer player) { Network.Leave(player); }
		// An RPC that the server, player 0, sent to this client runs here.
		public static void ReceiveRPC (NetworkView view, string name, params object[] args) { view.Run(name, args, new NetworkPlayer()); }

		// How many buffered RPCs the network keeps.
		public static int bufferedCalls { get { return Network.buffered.Count; } }

		// Clears the scene and the engine's state, for a fresh start.
		public static void Reset () {
			Engine.Reset();
			Physics.Reset();
			Network.Reset();
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.DeleteAll();
			Application.quitting = false;
			screen.Clear();
		}
	}

	public sealed class GUIItem {
		public string kind;
		public string text;
		public string style;

		public override string ToString () { return kind + (style != null ? " [" + style + "]" : "") + ": " + text; }
	}
}
