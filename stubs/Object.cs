// Stand-in for Unity's engine (not Unity itself): the base of every engine object, with Unity's null,
// Instantiate, Destroy and DontDestroyOnLoad.
using System;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string myName;

		public virtual string name { get { return myName; } set { myName = value; } }

		public static implicit operator bool (Object o) { return !IsNull(o); }

		public static bool operator == (Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		static bool IsNull (Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>
		/// This gives the short type name, as "Cube (GameObject)", where Unity gives the full one,
		/// as "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate (Object original) {
			return Engine.Clone(original, null, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, position, rotation, null);
		}

		public static void Destroy (Object obj) { Destroy(obj, 0); }

		public static void Destroy (Object obj, float t) {
			if (obj) Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}
	}
}
