// Stand-in for Unity's engine (not Unity itself): MonoBehaviour with Invoke and coroutines.
using System;
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public void Invoke (string methodName, float time) { Engine.invokes.Add(new Engine.Invocation(this, methodName, time, -1)); }

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation(this, methodName, time, repeatRate));
		}

		public void CancelInvoke () { Engine.invokes.RemoveAll(i => i.owner == (object)this); }

		public void CancelInvoke (string methodName) {
			Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		}

		public bool IsInvoking (string methodName) {
			return Engine.invokes.Exists(i => i.owner == (object)this && i.method == methodName);
		}

		/// <summary>
		/// The coroutine starts even when the object is inactive, where Unity logs an error and
		/// starts nothing.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			c.Step();
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine_Auto (IEnumerator routine) { return StartCoroutine(routine); }
	}

	public class YieldInstruction {}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		MonoBehaviour owner;
		IEnumerator routine;
		internal bool done;
		internal int lastFrame;
		double resumeAt;
		Coroutine waitCoroutine;
		WWW waitDownload;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool ready {
			get {
				if (!owner) return true;
				if (lastFrame == Engine.frame) return false;
				if (waitCoroutine != null) return waitCoroutine.done;
				if (waitDownload != null) return waitDownload.WaitFrame();
				return Engine.now >= resumeAt - Engine.epsilon;
			}
		}

		internal void Step () {
			lastFrame = Engine.frame;
			bool more = false;
			try { more = owner && routine.MoveNext(); }
			catch (Exception e) { Engine.LogException(e); }
			if (!more) { done = true; return; }
			object yielded = routine.Current;
			waitCoroutine = yielded as Coroutine;
			waitDownload = yielded as WWW;
			resumeAt = Engine.now + (yielded is WaitForSeconds ? ((WaitForSeconds)yielded).seconds : 0);
		}
	}
}
