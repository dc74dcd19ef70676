// Stand-in for Unity's engine (not Unity itself): legacy Animation. A state's time advances while it
// plays; nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationClip : Object {}

	public class AnimationState {
		public string name;
		public int layer;
		internal bool playing;
		double startedAt;
		float stoppedTime;

		public float time {
			get { return playing ? (float)(Engine.now - startedAt) : stoppedTime; }
			set { startedAt = Engine.now - value; stoppedTime = value; }
		}

		internal void Play () { time = 0; playing = true; }
		internal void Stop () { stoppedTime = 0; playing = false; }
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				AnimationState state;
				// An unknown name makes a new state here, where Unity's indexer gives null.
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public bool Play () { return clip && Play(clip.name); }

		// Plays the state, and stops the others of its layer.
		public bool Play (string animation) {
			AnimationState state = this[animation];
			foreach (AnimationState other in states.Values) if (other.layer == state.layer) other.Stop();
			state.Play();
			return true;
		}

		public AnimationState PlayQueued (string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }

		/// <summary>
		/// Plays at once and ignores queue, unlike Unity, where CompleteOthers waits for the other
		/// animations to finish.
		/// </summary>
		public AnimationState PlayQueued (string animation, QueueMode queue) {
			Play(animation);
			return this[animation];
		}

		public void Stop (string name) { this[name].Stop(); }
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }
		public bool IsPlaying (string name) { return this[name].playing; }
	}
}
