/*
 * When Awake runs, adds a box collider with the configured center, size and trigger flag, but only
 * if the object has no collider yet.
 */
using UnityEngine;

public class AddBoxCollider : MonoBehaviour {

	public float colliderSizeX = 0;
	public float colliderSizeY = 0;
	public float colliderSizeZ = 0;
	public float colliderCenterX = 0;
	public float colliderCenterY = 0;
	public float colliderCenterZ = 0;
	public bool trigger = false;
	
	public void AddCollider(){
		if (collider == null) {
			// The casts below read back the collider just added; an existing collider of any kind
			// skips all of this setup.
			gameObject.AddComponent(typeof(BoxCollider));
			((BoxCollider)collider).center = new Vector3(colliderCenterX,colliderCenterY,colliderCenterZ);
			((BoxCollider)collider).size = new Vector3(colliderSizeX,colliderSizeY,colliderSizeZ);
			collider.isTrigger = trigger;
		}
	}
	
	public void Awake(){
		AddCollider();
	}
}
