/*
 * Turns the object each frame so its forward axis points at target.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
	
	public Transform target;
	public void Update () {
		transform.LookAt(new Vector3(target.position.x, target.position.y, target.position.z));
	}
}
