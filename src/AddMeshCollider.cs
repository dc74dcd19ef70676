/*
 * When Awake runs, gives the object a mesh collider using colliderMesh and the trigger and convex
 * flags, unless any collider already exists.
 */
using UnityEngine;

public class AddMeshCollider : MonoBehaviour {

	public Mesh colliderMesh;
	public bool trigger = false;
	public bool isConvex = false;
	
	public void AddCollider(){
		if (collider == null) {
			gameObject.AddComponent(typeof(MeshCollider));
			((MeshCollider)collider).sharedMesh = colliderMesh;
			collider.isTrigger = trigger;
			((MeshCollider)collider).convex = isConvex;
		}
	}
	
	public void Awake(){
		AddCollider();
	}
}
