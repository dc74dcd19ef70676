/*
 * Spins the object about world axes at the given degrees per second, using smoothed frame time to
 * even out jitter.
 */
using UnityEngine;

public class RotateInPlace : MonoBehaviour {

	public float rotateSpeedX = 0;
	public float rotateSpeedY = 0;
	public float rotateSpeedZ = 0;
	
	public void Update() {
		transform.Rotate(rotateSpeedX * Time.smoothDeltaTime, rotateSpeedY * Time.smoothDeltaTime, rotateSpeedZ * Time.smoothDeltaTime, Space.World);
	}
}
