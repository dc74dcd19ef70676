/*
 * Eases the full rotation toward lookTarget, covering rotSpeed×deltaTime of the remaining angle
 * each frame, e.g. 0.1 at 5 and 0.02 s.
 */
using UnityEngine;

public class LookAt_Smooth : MonoBehaviour {
	
	public Transform lookTarget;
	public int rotSpeed = 5; 

	
	public void Update()
	{
		Quaternion rot = Quaternion.LookRotation(lookTarget.position - transform.position);
		
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, rotSpeed * Time.deltaTime);
	}
}
