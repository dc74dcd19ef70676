// Stand-in for Unity's engine (not Unity itself): Resources, read from the project's Resources folder
// (a WAV becomes an AudioClip with its length, a PNG a Texture2D with its size), and WWW, a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load (string path, Type systemTypeInstance) {
			string dir = Path.Combine(root, Path.GetDirectoryName(path));
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			Object asset = file == null ? null : Read(file);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static Object[] LoadAll (string path, Type systemTypeInstance) {
			string dir = Path.Combine(root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Read).Where(systemTypeInstance.IsInstanceOfType).ToArray();
		}

		public static void UnloadUnusedAssets () {}

		static Object Read (string file) {
			Object asset;
			if (loaded.TryGetValue(file, out asset)) return asset;
			byte[] data = File.ReadAllBytes(file);
			string name = Path.GetFileNameWithoutExtension(file);
			string kind = Path.GetExtension(file).ToLowerInvariant();
			if (kind == ".wav") {
				int byteRate = BitConverter.ToInt32(data, 28);
				int dataSize = BitConverter.ToInt32(data, 40);
				asset = new AudioClip { name = name, length = (float)dataSize / byteRate };
			}
			else if (kind == ".png") {
				asset = new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) { name = name };
			}
			loaded[file] = asset;
			return asset;
		}

		static int BigEndian (byte[] data, int at) { return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]; }
	}

	// The game's web host is sent to GAME_WEB_HOST on this machine (http://127.0.0.1:8000 by default).
	public class WWW {
		const string gameHost = "http://www.gamestudio.example";
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		Task download;
		public string error;
		public string text = "";

		public WWW (string url) {
			if (url.StartsWith(gameHost)) url = (Environment.GetEnvironmentVariable("GAME_WEB_HOST") ?? "http://127.0.0.1:8000").TrimEnd('/') + url.Substring(gameHost.Length);
			download = Task.Run(async () => {
				try {
					HttpResponseMessage response = await client.GetAsync(url);
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
			});
		}

		public bool isDone { get { return download.IsCompleted; } }

		// A frame lasts 0.02 s of real time while a coroutine waits for the download.
		internal bool WaitFrame () { return download.Wait(20); }
	}
}
