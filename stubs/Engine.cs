// Stand-in for Unity's engine (not Unity itself): the scene, the frame loop, messages, cloning and
// destruction that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal const double epsilon = 1e-4;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static bool loading;
		internal static int frame;
		/// <summary>
		/// Time moves a fixed 0.02 s each frame, however long the frame took, unlike Unity, where
		/// it follows real time.
		/// </summary>
		internal static double now { get { return frame * 0.02; } }
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal sealed class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal float rate;
			internal Invocation (MonoBehaviour owner, string method, float time, float rate) {
				this.owner = owner; this.method = method; this.rate = rate; due = now + time;
			}
		}

		internal static void Reset () {
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); levels.Clear();
			pendingLevel = null; loading = false; frame = 0;
		}

		internal static Type FindType (string name) {
			Type type;
			if (!types.TryGetValue(name, out type)) {
				type = typeof(Engine).Assembly.GetType("UnityEngine." + name)
					?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
				types[name] = type;
			}
			return type;
		}

		// A message method by name, public or not, with or without its one parameter.
		internal static MethodInfo FindMethod (Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType) {
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[key] = found;
			}
			return found;
		}

		internal static void Call (MonoBehaviour b, string message, object arg) {
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null) return;
			object result = Run(m, b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
		}

		// Runs a script's method; what it throws is logged, as Unity logs it, and the frame goes on.
		internal static object Run (MethodInfo m, object target, object[] args) {
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }

		// Sends a message to every behaviour of one object, disabled ones too.
		internal static void Send (GameObject go, string message, object arg) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b && b.awoken) Call(b, message, arg);
			}
		}

		internal static void SendToAll (string message, object arg) {
			foreach (GameObject go in objects.ToArray()) if (go && go.active) Send(go, message, arg);
		}

		internal static void Awake (Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		internal static void AwakeTree (GameObject root) {
			if (loading || !root.active) return;
			foreach (Component c in root.components.ToArray()) Awake(c);
			foreach (Transform child in root.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		static List<MonoBehaviour> Running () {
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (!go || !go.active) continue;
				foreach (Component c in go.components) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b && b.awoken && b.enabled) running.Add(b);
				}
			}
			return running;
		}

		internal static void Broadcast (string message) {
			foreach (MonoBehaviour b in Running()) if (b && b.enabled && b.gameObject.active) Call(b, message, null);
		}

		internal static void Step () {
			frame++;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Running()) {
				if (!b.started && b && b.enabled) { b.started = true; Call(b, "Start", null); }
			}
			// FixedUpdate runs exactly once per frame here, unlike Unity, where the count per
			// frame follows the fixed timestep.
			Broadcast("FixedUpdate");
			Physics.Step();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			Renderer.UpdateVisibility();
			GUI.Draw();
			RunDestroys();
			if (pendingLevel != null) LoadLevel();
			Input.EndFrame();
		}

		static void RunInvokes () {
			foreach (Invocation i in invokes.ToArray()) {
				if (!invokes.Contains(i) || now < i.due - epsilon) continue;
				if (i.rate >= 0) i.due += i.rate; else invokes.Remove(i);
				if (!i.owner) { invokes.Remove(i); continue; }
				MethodInfo m = FindMethod(i.owner.GetType(), i.method);
				if (m != null) Run(m, i.owner, null);
			}
		}

		static void RunCoroutines () {
			bool progress = true;
			while (progress) {
				progress = false;
				foreach (Coroutine c in coroutines.ToArray()) {
					if (c.done || !c.ready) continue;
					c.Step();
					progress = true;
				}
				coroutines.RemoveAll(c => c.done);
			}
		}

		internal static void ScheduleDestroy (Object obj, float t) {
			destroys.Add(new KeyValuePair<Object, double>(obj, now + t));
		}

		static void RunDestroys () {
			foreach (KeyValuePair<Object, double> d in destroys.ToArray()) {
				if (now < d.Value - epsilon) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow (Object obj) {
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				Send(go, "OnDestroy", null);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
				return;
			}
			Component component = obj as Component;
			if (component != null) {
				MonoBehaviour b = component as MonoBehaviour;
				if (b && b.awoken) Call(b, "OnDestroy", null);
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}

		static void LoadLevel () {
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			}
			Build(levels[name]);
			// OnLevelWasLoaded gets the level's position among the registered names, where Unity
			// passes its build index.
			SendToAll("OnLevelWasLoaded", levels.Keys.ToList().IndexOf(name));
		}

		// Runs a builder with Awake held back, then wakes what it made, as a scene load does.
		internal static void Build (Action builder) {
			int first = objects.Count;
			loading = true;
			try { builder(); } finally { loading = false; }
			foreach (GameObject go in objects.Skip(first).ToArray()) if (go && go.active) foreach (Component c in go.components.ToArray()) Awake(c);
		}

		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation, Action<GameObject> beforeAwake) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(source, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray()) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			// Clones always come out active, even from an inactive original, unlike Unity's
			// Instantiate, which keeps the original's active state; the inactive prefabs in Levels
			// rely on this.
			copy.activeSelf = true;
			copy.name = source.name + "(Clone)";
			if (beforeAwake != null) beforeAwake(copy);
			AwakeTree(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree (GameObject source, Dictionary<object, object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
			}
			return copy;
		}

		static void CopyFields (object from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
				// Unlike Unity's Instantiate, which copies only serialized fields, private fields
				// without SerializeField are copied too, while fields of other reference types,
				// such as lists, are not copied and keep what the new instance made.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					object value = f.GetValue(from);
					if (value is Object || value is Array || value == null || value is string || value.GetType().IsValueType) f.SetValue(to, Remap(value, map));
				}
			}
		}

		// A reference into the cloned hierarchy points at the clone.
		static object Remap (object value, Dictionary<object, object> map) {
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}
}
