/*
 * When Awake runs, adds a sphere collider with the configured center, radius and trigger flag,
 * unless the object already has a collider.
 */
using UnityEngine;

public class AddSphereCollider : MonoBehaviour {

	public float colliderRadius = 0;
	public float colliderCenterX = 0;
	public float colliderCenterY = 0;
	public float colliderCenterZ = 0;
	public bool trigger = false;
	
	public void AddCollider(){
		if (collider == null) {
			// The default radius of 0 leaves a zero-size sphere unless colliderRadius is set.
			gameObject.AddComponent(typeof(SphereCollider));
			((SphereCollider)collider).center = new Vector3(colliderCenterX,colliderCenterY,colliderCenterZ);
			((SphereCollider)collider).radius = colliderRadius;
			collider.isTrigger = trigger;
		}
	}
	
	public void Awake(){
		AddCollider();
	}
}
