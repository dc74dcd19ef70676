using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene; the engine stand-in keeps its state in statics.
public abstract class SceneTest {
	protected SceneTest () {
		Host.Reset();
		ConnectMenu.isDedicated = false;
	}

	// Builds objects as a level load does: their Awake runs once the builder has set their fields.
	protected static void Load (Action build) {
		Host.RegisterLevel("test", build);
		Application.LoadLevel("test");
		Host.Step();
	}

	protected static GameObject Make (string name, Vector3 position, params Type[] components) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	protected static bool Shows (string text) { return Host.screen.Exists(item => item.text == text); }
}
