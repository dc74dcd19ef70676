/*
 * Places the camera at a random spawn point. Each frame it then follows the target from behind,
 * easing its yaw toward the target's and offsetting by distance and height. A shared shakeSize
 * total adds random jitter before the camera turns to look at the target. Shake coroutines raise
 * that total and later lower it, and other objects start them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCamera : MonoBehaviour {
	public Transform cameraTarget;
	public float cameraDistance;
	public float cameraHeight;
	public int cameraSpeed;
	
	public Transform[] cameraSpawns;
	
	private float currentRotationAngle;
	
	private float currentHeight;
	
	private float shakeSize = 0.0f;

	public void Start () {
		Transform cameraSpawn = cameraSpawns[Random.Range(0, cameraSpawns.Length)];
		transform.position = cameraSpawn.transform.position;
		transform.rotation = cameraSpawn.transform.rotation;
	}
	
	public void LateUpdate () {
		if (cameraTarget) {
			// Only yaw follows the target; the pitch comes from LookAt below.
			currentRotationAngle = Mathf.LerpAngle(transform.eulerAngles.y, cameraTarget.eulerAngles.y, cameraSpeed * Time.smoothDeltaTime);
			var currentRotation = Quaternion.Euler(0.0f, currentRotationAngle, 0.0f);
			transform.position = cameraTarget.position;
			// The offset uses only the eased yaw, so the camera sits cameraDistance behind the
			// target on a level line before it is raised.
			transform.position -= currentRotation * Vector3.forward * cameraDistance;
			Vector3 raisedPosition = transform.position;
			raisedPosition.y = transform.position.y + cameraHeight;
			transform.position = raisedPosition;
			// Overlapping shakes add up, so what is applied is capped at 0.8 here; the total is kept
			// so that each shake can take back what it added.
			float shake = Mathf.Clamp(shakeSize, 0f, 0.8f);  // Maximum shake amount is 0.8
			transform.position += (Random.insideUnitSphere * shake);
			transform.LookAt(cameraTarget);
		}
	}
	
	public IEnumerator Shake (float shakeAmount) {
		// A shake takes back its amount only if its coroutine runs to the end after the
		// half-second wait.
		shakeSize += shakeAmount;
		yield return new WaitForSeconds(0.5f);
		shakeSize -= shakeAmount;
	}

	public IEnumerator ShakeSmall () {
		shakeSize += 0.1f;
		yield return new WaitForSeconds(0.5f);
		shakeSize -= 0.1f;
	}

	public IEnumerator ShakeLarge () {
		shakeSize += 0.2f;
		yield return new WaitForSeconds(0.5f);
		shakeSize -= 0.2f;
	}
	
	public void ShakeStart () {
		shakeSize += 0.2f;
	}
	
	public void ShakeStop () {
		shakeSize -= 0.2f;
	}
}
