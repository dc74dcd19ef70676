// Stand-in for Unity's engine (not Unity itself): a live scene object and its components.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool keepOnLoad;

		public GameObject () : this("New Game Object") {}

		public GameObject (string name) {
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		// Active in the hierarchy: this object and all its parents are active.
		public bool active {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; Engine.AwakeTree(this); }
		}

		public void SetActiveRecursively (bool state) {
			SetActiveTree(this, state);
			Engine.AwakeTree(this);
		}

		static void SetActiveTree (GameObject go, bool state) {
			go.activeSelf = state;
			foreach (Transform child in go.transform.children) SetActiveTree(child.gameObject, state);
		}

		internal Component Attach (Component c) {
			c.go = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent (Type type) {
			Component c = Attach((Component)Activator.CreateInstance(type));
			if (active && !Engine.loading) Engine.Awake(c);
			return c;
		}

		public Component AddComponent (string className) { return AddComponent(Engine.FindType(className)); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent (Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponentInChildren (Type type) {
			Component[] found = GetComponentsInChildren(type);
			return found.Length > 0 ? found[0] : null;
		}

		// This object and its active children.
		public Component[] GetComponentsInChildren (Type type) {
			List<Component> found = new List<Component>();
			CollectComponents(this, type, found);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Component[])result;
		}

		static void CollectComponents (GameObject go, Type type, List<Component> found) {
			foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			foreach (Transform child in go.transform.children) if (child.gameObject.activeSelf) CollectComponents(child.gameObject, type, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject FindWithTag (string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws;
			// objects are searched in the order they were created.
			foreach (GameObject go in Engine.objects) if (go.tag == tag && go && go.active) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.FindAll(go => go.tag == tag && go && go.active).ToArray();
		}
	}
}
