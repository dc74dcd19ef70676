using UnityEngine;

public class FaceCamera : MonoBehaviour {
	
	public void Update () {
			// Camera.current is set only while a camera renders, so Update follows the main camera.
			transform.LookAt (Camera.main.transform);
	}
}
