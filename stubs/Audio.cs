// Stand-in for Unity's engine (not Unity itself): audio sources and clips. Nothing is heard; a source
// plays for its clip's length, scaled by its pitch.
using System;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] double endsAt;

		public bool isPlaying { get { return playing && (loop || Engine.now < endsAt - Engine.epsilon); } }

		public void Play () {
			if (!clip) return;
			playing = true;
			endsAt = Engine.now + clip.length / pitch;
		}

		public void Stop () { playing = false; }

		public void PlayOneShot (AudioClip oneShot) {
			if (!oneShot) return;
			endsAt = Math.Max(isPlaying ? endsAt : 0, Engine.now + oneShot.length / pitch);
			playing = true;
		}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
		public static bool pause;
	}
}
