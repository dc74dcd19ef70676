// Stand-in for Unity's UnityScript runtime (not Unity itself): the late-bound calls of converted scripts.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace UnityScript.Lang {
	public static class UnityRuntimeServices {
		const BindingFlags members = BindingFlags.Instance | BindingFlags.Public;

		// Calls the method; an IEnumerator result on a MonoBehaviour starts as a coroutine.
		public static object Invoke (object target, string name, object[] args, Type scriptBaseType) {
			MethodInfo method = target.GetType().GetMethod(name, members);
			if (method == null) throw new MissingMethodException(target.GetType().Name, name);
			object result = method.Invoke(target, args);
			if (result is IEnumerator && target is MonoBehaviour) return ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			return result;
		}

		public static IEnumerator GetEnumerator (object obj) { return ((IEnumerable)obj).GetEnumerator(); }

		// The items are references, so there is nothing to write back.
		public static void Update (IEnumerator e, object newValue) {}
	}
}
