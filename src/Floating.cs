/*
 * Bobs the object along a sine wave only while some camera sees it. A random phase keeps objects
 * out of step with each other.
 */
using UnityEngine;

public class Floating : MonoBehaviour {

	public float floatFrequency = 1;
	public float floatHeight = 0.3f;
	public float floatOffset = 2;
	
	private float floatRand;
	
	public void OnBecameVisible() {
		enabled = true;
	}
	
	public void OnBecameInvisible() {
		enabled = false;
	}
	
	public void Start () {
		floatRand = Random.value * floatOffset;
		enabled = false;
	}
	
	public void Update () {
		// Height swings between 0 and -2×floatHeight in world space, whatever the starting height.
		transform.position = new Vector3(transform.position.x, floatHeight * Mathf.Sin(floatFrequency * (Time.time + floatRand)) - floatHeight, transform.position.z);
	}
}
