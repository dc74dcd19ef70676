/*
 * Eases the object's yaw toward lookTarget and ignores any height difference.
 */
using UnityEngine;

public class LookAtVertical_Smooth : MonoBehaviour {
	
	public Transform lookTarget;
	public int rotSpeed = 5; 

	
	public void Update()
	{
		Quaternion rot = Quaternion.LookRotation(new Vector3(lookTarget.position.x - transform.position.x, 0, lookTarget.position.z - transform.position.z));
		
		// Moves rotSpeed×deltaTime of the remaining angle, e.g. 5×0.02 = 0.1.
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, rotSpeed * Time.deltaTime);
	}
}
