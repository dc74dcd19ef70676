using UnityEngine;

public class FaceCamera : MonoBehaviour {
	
	public void Update () {
			// Follows Camera.current, not the main camera, when several cameras exist.
			transform.LookAt (Camera.current.transform);
	}
}
