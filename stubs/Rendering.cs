// Stand-in for Unity's engine (not Unity itself): renderers, materials, textures, cameras, lights and
// the screen. Nothing is drawn; the state is kept for the scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public bool castShadows = true;
		public bool receiveShadows = true;
		// The size of the bounds, which the host sets.
		public Vector3 boundsSize;
		[NonSerialized] bool instanced;
		[NonSerialized] bool visible;

		// Each renderer gets its own copies of its materials on first use.
		public Material[] materials {
			get {
				if (!instanced) {
					instanced = true;
					sharedMaterials = Array.ConvertAll(sharedMaterials, m => new Material(m));
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = true; }
		}

		public Material material {
			get {
				if (sharedMaterials.Length == 0) materials = new[] { new Material((Material)null) };
				return materials[0];
			}
			set {
				Material[] all = materials.Length == 0 ? new Material[1] : materials;
				all[0] = value;
				materials = all;
			}
		}

		public Bounds bounds { get { return new Bounds(transform.position, boundsSize); } }

		// Sends OnBecameVisible or OnBecameInvisible when a renderer of an older object changes.
		internal static void UpdateVisibility () {
			foreach (GameObject go in Engine.objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					Renderer r = c as Renderer;
					if (r == null || r.createdFrame == Engine.frame) continue;
					// Visible here only means enabled on an active, live object; Unity needs some
					// camera to render the renderer.
					bool now = r.enabled && go.active && go;
					if (now == r.visible) continue;
					r.visible = now;
					Engine.Send(go, now ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
			}
		}
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[0];
		public float startWidth, endWidth;

		public void SetWidth (float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount (int count) { Array.Resize(ref positions, count); }
		public void SetPosition (int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition (int index) { return positions[index]; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material (Material source) {
			if (source == null) return;
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset (string propertyName) {
			Vector2 offset;
			return offsets.TryGetValue(propertyName, out offset) ? offset : new Vector2(0, 0);
		}

		/// <summary>
		/// Only "_Color" is present in this stub; Unity asks the material's shader.
		/// </summary>
		public bool HasProperty (string propertyName) { return propertyName == "_Color"; }
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		Color[] pixels;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
		}

		public void SetPixel (int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color GetPixel (int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
	}

	public class Mesh : Object {
		public Bounds bounds;
	}

	public class TextAsset : Object {
		public string text;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour {
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float[] layerCullDistances = new float[32];

		// The enabled camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera cam = go.camera;
					if (cam && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>
		/// Always main here; in Unity it is the camera now rendering, and null otherwise.
		/// </summary>
		public static Camera current { get { return main; } }
	}

	public class Light : Behaviour {
		public float intensity = 1;
		public float shadowStrength = 1;
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
		public float minEmission, maxEmission, minEnergy, maxEnergy;
		public Vector3 localVelocity, rndVelocity, worldVelocity;
	}

	public static class RenderSettings {
		public static Color fogColor;
		public static Color ambientLight;
	}

	public static class QualitySettings {
		/// <summary>
		/// Empty here; Unity changes the quality level.
		/// </summary>
		public static void SetQualityLevel (int index, bool applyExpensiveChanges) {}
	}

	public struct Resolution {
		public int width;
		public int height;
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static Resolution[] resolutions = { new Resolution { width = 1024, height = 768 } };
		public static bool lockCursor;
		public static bool showCursor = true;
		/// <summary>
		/// fullscreen is ignored here; Unity applies the new resolution when the current frame
		/// ends.
		/// </summary>
		public static void SetResolution (int w, int h, bool fullscreen) { width = w; height = h; }
	}
}
