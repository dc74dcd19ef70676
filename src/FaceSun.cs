/*
 * Turns the object's yaw with the World object's time of day, mapping timeOfDay 0 to 1 onto 16.5
 * to 200 degrees.
 */
using UnityEngine;

public class FaceSun : MonoBehaviour {
	
	public TimeOfDay myTimeOfDay;
	public float myTime;

	public void Awake() {
		myTimeOfDay = (TimeOfDay)GameObject.FindWithTag("World").GetComponent(typeof(TimeOfDay));
	}
	
	public void FixedUpdate () {

		// Lerp clamps its input; for example, 0.5 gives 108.25 degrees.
		myTime = Mathf.Lerp(16.5f, 200, myTimeOfDay.timeOfDay);
		Quaternion rotation = transform.rotation;
		Vector3 angles = rotation.eulerAngles;
		angles.y = myTime;
		rotation.eulerAngles = angles;
		transform.rotation = rotation;
	}
}
