/*
 * Sinks a crumbling piece under a steady downward push with a small random spin, then stops and
 * removes its debris and itself.
 */
using UnityEngine;

[System.Serializable]
public class Collapse : MonoBehaviour {
	public GameObject myDebris;
	private bool hasInvoked = false;
	
	public void Awake () {
		gameObject.AddComponent("Rigidbody");
		rigidbody.useGravity = false;
		rigidbody.detectCollisions = false;
		rigidbody.AddTorque(new Vector3 (
							Random.Range(0f, 0.02f), 0, 
							Random.Range(0f, 0.02f) ), ForceMode.VelocityChange);
	}

	public void FixedUpdate () {
		rigidbody.AddForce(new Vector3(0, -2, 0));
		if (transform.position.y <= -renderer.bounds.size.y && myDebris && !hasInvoked) {
			hasInvoked = true;
			myDebris.audio.Stop();
			myDebris.particleEmitter.emit = false;
			// Waiting the longest particle lifetime lets particles already emitted fade out before
			// the debris is destroyed; hasInvoked keeps this to a single call.
			Invoke("CleanUpDebris", myDebris.particleEmitter.maxEnergy);
		}
	}

	public void CleanUpDebris () {
		Destroy(myDebris);
		Destroy(gameObject);
	}
}
