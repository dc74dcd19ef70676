/*
 * Turns the object only about its vertical axis by aiming at the target's point at its own height.
 */
using UnityEngine;

public class LookAtVertical : MonoBehaviour {
	
	public Transform target;
	public void Update () {
		transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
	}
}
