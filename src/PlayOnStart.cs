/*
 * Plays the object's default animation when the component starts.
 */
using UnityEngine;

public class PlayOnStart : MonoBehaviour {

	public void Start () {
		animation.Play();
	}
}
