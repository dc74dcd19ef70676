// Stand-in for Unity's engine (not Unity itself): the Random static class.
using System;

namespace UnityEngine {
	// Backed by a single System.Random; set seed to make runs repeatable.
	public static class Random {
		private static System.Random rng = new System.Random();

		public static int seed {
			set { rng = new System.Random(value); }
		}

		// In [0, 1], both ends included (2^24 + 1 evenly spaced values).
		public static float value {
			get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); }
		}

		// min included, max excluded; gives min when max <= min.
		public static int Range(int min, int max) {
			if (max <= min) {
				return min;
			}
			return rng.Next(min, max);
		}

		// Both min and max included.
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		// A point uniformly distributed inside (or on) the unit circle.
		public static Vector2 insideUnitCircle {
			get {
				while (true) {
					float px = (float)(rng.NextDouble() * 2.0 - 1.0);
					float py = (float)(rng.NextDouble() * 2.0 - 1.0);
					if (px * px + py * py <= 1f) {
						return new Vector2(px, py);
					}
				}
			}
		}

		// A point uniformly distributed inside (or on) the unit sphere.
		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					float px = (float)(rng.NextDouble() * 2.0 - 1.0);
					float py = (float)(rng.NextDouble() * 2.0 - 1.0);
					float pz = (float)(rng.NextDouble() * 2.0 - 1.0);
					if (px * px + py * py + pz * pz <= 1f) {
						return new Vector3(px, py, pz);
					}
				}
			}
		}
	}
}
