/*
 * A free-flying spectator camera. After a short delay it turns itself off if a local player
 * exists. Otherwise, each frame it moves and turns from raw input axes and keeps itself inside a
 * fixed box. Horizontal moves follow the camera's facing, while vertical moves and yaw use world
 * axes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpectateCamera : MonoBehaviour {
	private float inputMoveX;
	private float inputMoveY;
	private float inputMoveZ;
	private float inputMouseX;
	private float inputMouseY;
	private float spectateCameraSpeed = 60;
	/// <summary>
	/// Positions are clamped to plus or minus 819.2 on x and z.
	/// </summary>
	private float maxDistance = 512 * 1.6f;

	public IEnumerator Start () {
		yield return new WaitForSeconds(0.25f);//Enabled a little late sometimes. This is to stop the camera from going active early
		if (GameObject.FindWithTag("MyPlayer")) this.enabled = false;// If we are playing disable this camera.
		transform.rotation = Quaternion.identity;
	}

	public void Update () {
		GetInput();
		transform.Translate(new Vector3(inputMoveX, 0, inputMoveZ) * spectateCameraSpeed * Time.deltaTime, Space.Self);
		transform.Translate(new Vector3(0, inputMoveY, 0) * spectateCameraSpeed * Time.deltaTime, Space.World);
		transform.Rotate(new Vector3(0, inputMouseX, 0) * spectateCameraSpeed * Time.deltaTime, Space.World);
		// Pitch is applied in local space. Moving the mouse up gives a negative x angle, which
		// tilts the view upward.
		transform.Rotate(new Vector3(-inputMouseY, 0, 0) * spectateCameraSpeed * Time.deltaTime, Space.Self);
		Vector3 position = transform.position;
		position.x = Mathf.Clamp(transform.position.x, -maxDistance, maxDistance);
		transform.position = position;
		position = transform.position;
		position.y = Mathf.Clamp(transform.position.y, 1, 75);
		transform.position = position;
		position = transform.position;
		position.z = Mathf.Clamp(transform.position.z, -maxDistance, maxDistance);
		transform.position = position;
		Vector3 angles = transform.rotation.eulerAngles;
		// Mixing world yaw with local pitch can build up roll, so z is set to zero each frame to
		// keep the horizon level.
		angles.z = 0;
		transform.rotation = Quaternion.Euler(angles);
	}

	public void GetInput () {
		inputMoveX = Input.GetAxisRaw("MoveX");
		inputMoveZ = Input.GetAxisRaw("MoveZ");
		inputMoveY = Input.GetAxisRaw("MoveY");
		inputMouseX = Input.GetAxisRaw("Mouse X");
		inputMouseY = Input.GetAxisRaw("Mouse Y");
	}
}
