/*
 * Replaces the object with a destroyPrefab copy in its place, if one is set.
 */
using UnityEngine;

public class WalkOverSimple : MonoBehaviour {
	
	public GameObject destroyPrefab;
	
	public void SpawnDestroyed () {
		if (destroyPrefab) Instantiate(destroyPrefab, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
