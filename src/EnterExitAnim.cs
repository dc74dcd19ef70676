/*
 * Plays the enter animation and sound when a layer-31 collider enters the trigger, and the exit
 * pair when it leaves, cutting any current animation short.
 */
using UnityEngine;

public class EnterExitAnim : MonoBehaviour {

	public string enterAnimation;
	public string exitAnimation;
	public AudioClip enterSound;
	public AudioClip exitSound;
	
	public void OnTriggerEnter(Collider other) { 
		// Colliders on every other layer are ignored.
		if(other.gameObject.layer == 31) {
			animation.PlayQueued(enterAnimation, QueueMode.PlayNow);
			audio.clip = enterSound;
			audio.Play ();
		}
	}
	
	public void OnTriggerExit(Collider other) { 
		if(other.gameObject.layer == 31) {
			animation.PlayQueued(exitAnimation, QueueMode.PlayNow);
			audio.clip = exitSound;
			audio.Play ();
		}
	}
}
