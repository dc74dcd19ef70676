// Stand-in for Unity's UnityScript runtime (not Unity itself): the JS-style Array.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array : IEnumerable {
		List<object> items;

		public Array (params object[] items) { this.items = new List<object>(items); }

		public static implicit operator Array (System.Array items) {
			Array array = new Array();
			foreach (object item in items) array.Add(item);
			return array;
		}

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Add (object item) { items.Add(item); }

		public object Shift () {
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public void Unshift (params object[] values) { items.InsertRange(0, values); }
		public IEnumerator GetEnumerator () { return items.ToArray().GetEnumerator(); }
	}
}
