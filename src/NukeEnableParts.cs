/*
 * Waits timeDelay seconds and then switches on activateTarget with all its children. It then hides
 * this object's own renderer and disables its collider.
 */
using UnityEngine;
using System.Collections;

public class NukeEnableParts : MonoBehaviour {
	
	public float timeDelay;
	public GameObject activateTarget;
	
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(timeDelay);
		activateTarget.SetActiveRecursively(true);
		renderer.enabled = false;
		collider.enabled = false;
	}
}
