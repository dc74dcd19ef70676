// Stand-in for Unity's engine (not Unity itself): plain physics. Bodies fall and move by their
// velocity; colliders are axis-aligned boxes that report enter and exit; raycasts hit those boxes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine {
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public bool detectCollisions = true;
		public RigidbodyConstraints constraints;
		public float drag;
		public float angularDrag = 0.05f;
		public float mass = 1;

		static Vector3 Change (Vector3 force, ForceMode mode, float mass) {
			if (mode == ForceMode.Force) return force * (Time.deltaTime / mass);
			if (mode == ForceMode.Acceleration) return force * Time.deltaTime;
			if (mode == ForceMode.Impulse) return force / mass;
			return force;
		}

		public void AddForce (Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce (Vector3 force, ForceMode mode) { velocity += Change(force, mode, mass); }
		public void AddRelativeForce (Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
		public void AddTorque (Vector3 torque, ForceMode mode) { angularVelocity += Change(torque, mode, mass); }
		public void MovePosition (Vector3 position) { transform.position = position; }
		public void MoveRotation (Quaternion rot) { transform.rotation = rot; }

		/// <summary>
		/// The drag and angularDrag fields are not applied here, unlike Unity. Physics.Step only
		/// reports contacts and never pushes bodies apart, so bodies pass through colliders instead
		/// of stopping on them.
		/// </summary>
		internal void Move () {
			if (isKinematic || constraints == RigidbodyConstraints.FreezeAll) return;
			if (useGravity) velocity += Physics.gravity * Time.deltaTime;
			transform.position += velocity * Time.deltaTime;
			transform.rotation = Quaternion.Euler(angularVelocity * (Mathf.Rad2Deg * Time.deltaTime)) * transform.rotation;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}

		internal virtual Bounds box { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds box { get { return new Bounds(transform.position + center, size); } }
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// The sphere is tested as the cube around it, so near its corners contacts are reported
		/// that Unity's sphere would not make.
		/// </summary>
		internal override Bounds box { get { return new Bounds(transform.position + center, Vector3.one * (radius * 2)); } }
	}

	public class MeshCollider : Collider {
		public Mesh sharedMesh;
		public bool convex;
		internal override Bounds box { get { return sharedMesh ? new Bounds(transform.position + sharedMesh.bounds.center, sharedMesh.bounds.size) : base.box; } }
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision {
		public Collider collider;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Vector2 textureCoord;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }

		static Dictionary<string, int> layers;

		// Reads the layer names from the game's project settings.
		public static int NameToLayer (string layerName) {
			if (layers == null) {
				layers = new Dictionary<string, int>();
				string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
				foreach (Match m in Regex.Matches(File.ReadAllText(path), @"Layer (\d+): (.+)")) layers[m.Groups[2].Value.Trim()] = int.Parse(m.Groups[1].Value);
			}
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static List<T> Live<T> () where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects) if (go && go.active) foreach (Component c in go.components) if (c is T && c) found.Add((T)c);
			return found;
		}

		static bool Moves (Collider c) {
			Rigidbody body = c.attachedRigidbody;
			return body && body.detectCollisions;
		}

		internal static void Step () {
			foreach (Rigidbody body in Live<Rigidbody>()) body.Move();
			List<Collider> colliders = Live<Collider>().FindAll(c => c.enabled);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((!Moves(a) && !Moves(b)) || (a.attachedRigidbody && a.attachedRigidbody == b.attachedRigidbody) || !a.box.Intersects(b.box)) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) Enter(a, b);
				}
			}
			// Only trigger pairs get an exit message here. Unity also sends OnCollisionExit, and
			// the Stay messages, none of which this stub sends.
			foreach (Tuple<Collider, Collider> pair in touching) {
				if (!now.Contains(pair) && pair.Item1 && pair.Item2 && (pair.Item1.isTrigger || pair.Item2.isTrigger)) {
					Tell(pair.Item1, "OnTriggerExit", pair.Item2);
					Tell(pair.Item2, "OnTriggerExit", pair.Item1);
				}
			}
			touching = now;
		}

		// To the collider's object, and to its body's object when that is another one.
		static void Tell (Collider c, string message, object arg) {
			Rigidbody body = c.attachedRigidbody;
			Engine.Send(c.gameObject, message, arg);
			if (body && body.gameObject != c.gameObject) Engine.Send(body.gameObject, message, arg);
		}

		static void Enter (Collider a, Collider b) {
			if (a.isTrigger || b.isTrigger) {
				Tell(a, "OnTriggerEnter", b);
				Tell(b, "OnTriggerEnter", a);
				return;
			}
			Bounds boxA = a.box, boxB = b.box;
			Vector3 min = Vector3.Max(boxA.min, boxB.min), max = Vector3.Min(boxA.max, boxB.max);
			Vector3 overlap = max - min;
			int axis = overlap.x <= overlap.y && overlap.x <= overlap.z ? 0 : overlap.y <= overlap.z ? 1 : 2;
			Vector3 normal = Vector3.zero;
			if (axis == 0) normal.x = boxA.center.x >= boxB.center.x ? 1 : -1;
			else if (axis == 1) normal.y = boxA.center.y >= boxB.center.y ? 1 : -1;
			else normal.z = boxA.center.z >= boxB.center.z ? 1 : -1;
			Vector3 point = (min + max) / 2;
			Vector3 velocityA = a.attachedRigidbody ? a.attachedRigidbody.velocity : Vector3.zero;
			Vector3 velocityB = b.attachedRigidbody ? b.attachedRigidbody.velocity : Vector3.zero;
			Tell(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = velocityB - velocityA, contacts = new[] { new ContactPoint { point = point, normal = normal } } });
			Tell(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = velocityA - velocityB, contacts = new[] { new ContactPoint { point = point, normal = -normal } } });
		}

		internal static void Reset () { touching.Clear(); }

		// The nearest box that the ray meets within distance, on the layers of the mask.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = default(RaycastHit);
			float best = distance;
			bool hit = false;
			Vector3 dir = direction.normalized;
			foreach (Collider c in Live<Collider>()) {
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds box = c.box;
				// A ray that starts inside a box hits it at distance 0 here, where Unity does not
				// detect colliders that contain the ray's origin.
				float near = 0, far = best;
				bool misses = false;
				for (int i = 0; i < 3 && !misses; i++) {
					if (Mathf.Abs(dir[i]) < 1e-6f) { misses = origin[i] < box.min[i] || origin[i] > box.max[i]; continue; }
					float t1 = (box.min[i] - origin[i]) / dir[i], t2 = (box.max[i] - origin[i]) / dir[i];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
					misses = near > far;
				}
				if (misses) continue;
				hit = true;
				best = near;
				Vector3 point = origin + dir * near;
				Vector3 size = box.size;
				// The textureCoord is the hit's x and z across the box, for any collider; Unity
				// reads it from the mesh's UVs, and only for a MeshCollider.
				hitInfo = new RaycastHit { point = point, distance = near, collider = c,
					textureCoord = new Vector2(size.x > 0 ? (point.x - box.min.x) / size.x : 0, size.z > 0 ? (point.z - box.min.z) / size.z : 0) };
			}
			return hit;
		}
	}
}
