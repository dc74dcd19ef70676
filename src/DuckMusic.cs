/*
 * Holds the attached audio source at volume 0.5, and Duck drops it to 0.2 until Unduck restores
 * it.
 */
using UnityEngine;

public class DuckMusic : MonoBehaviour {
	
	public float startVolume;
	
	public virtual void Awake () {
		audio.volume = 0.5f;
	}
	
	public virtual void Duck () {
		audio.volume = 0.2f;
	}
	
	public virtual void Unduck () {
		audio.volume = 0.5f;
	}
}
