/*
 * Activates every listed target object when this object is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class ActivateOnDestroy : MonoBehaviour {
	public GameObject[] activateTargets;

	public void OnDestroy () {
		foreach (GameObject go in activateTargets) go.active = true;
	}
}
