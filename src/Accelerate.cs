/*
 * Moves and spins the object in its own space each frame, scaled by a speed that grows by myAccel
 * per frame, not per second.
 */
using UnityEngine;

public class Accelerate : MonoBehaviour {

	public Vector3 translateVector;
	public Vector3 rotateVector;
	private float mySpeed;
	public float myAccel;
	
	
	public void Update() {
			transform.Translate(translateVector * Time.deltaTime * mySpeed, Space.Self); 
			transform.Rotate(rotateVector * Time.deltaTime * mySpeed, Space.Self);
			mySpeed += myAccel;
}	
}
