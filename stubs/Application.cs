// Stand-in for Unity's engine (not Unity itself): Application, Time, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate = -1;
		internal static bool quitting;

		// Loads at the end of the frame, through the level builder that the host registered.
		public static void LoadLevel (string name) {
			if (!Engine.levels.ContainsKey(name)) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
			else Engine.pendingLevel = name;
		}

		public static void Quit () {
			if (quitting) return;
			quitting = true;
			Engine.SendToAll("OnApplicationQuit", null);
		}
	}

	public static class Time {
		// Frame count times 0.02 s, computed, so whole seconds come out exact.
		public static float time { get { return Engine.frame / 50f; } }
		public static float deltaTime { get { return 0.02f; } }
		public static float smoothDeltaTime { get { return 0.02f; } }
	}

	public static class Debug {
		public static bool isDebugBuild;
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration) {}
	}

	// Kept in memory.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey (string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll () { prefs.Clear(); }
		public static string GetString (string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static float GetFloat (string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static void SetFloat (string key, float value) { prefs[key] = value; }
	}
}
