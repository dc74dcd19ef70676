// Stand-in for Unity's engine (not Unity itself): Transform, with parent and children and local pose.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World, Self }

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform myParent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return myParent; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (myParent != null) myParent.children.Remove(this);
				myParent = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Transform root { get { return myParent == null ? this : myParent.root; } }

		public Vector3 position {
			// Parent scale is ignored here, in the setter too; Unity scales localPosition by the
			// parents' scale to get the world position.
			get { return myParent == null ? localPosition : myParent.position + myParent.rotation * localPosition; }
			set { localPosition = myParent == null ? value : Quaternion.Inverse(myParent.rotation) * (value - myParent.position); }
		}

		public Quaternion rotation {
			get { return myParent == null ? localRotation : myParent.rotation * localRotation; }
			set { localRotation = myParent == null ? value : Quaternion.Inverse(myParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Translate (Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Rotate (Vector3 eulerAngles, Space relativeTo) {
			Quaternion turn = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = localRotation * turn;
			else rotation = turn * rotation;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo) {
			Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		}

		public void LookAt (Transform target) { LookAt(target.position); }

		public void LookAt (Vector3 worldPosition) {
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
		}

		public Transform Find (string path) {
			Transform found = this;
			foreach (string part in path.Split('/')) {
				found = found.children.Find(t => t.name == part);
				if (found == null) return null;
			}
			return found;
		}

		public void DetachChildren () {
			foreach (Transform child in children.ToArray()) child.parent = null;
		}

		public Vector3 InverseTransformDirection (Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
	}
}
