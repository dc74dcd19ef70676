/*
 * Sets per-layer culling distances on this camera; layers left at 0 fall back to the far clip
 * plane.
 */
using UnityEngine;

public class LayerCull : MonoBehaviour {

	public void Start () {
		// One entry per layer, 32 in all.
		float[] distances = new float[32];
		
		//Enemies
		distances[8] = 200;
		//ItemPickups
		distances[9] = 200;
		//Base
		distances[11] = 600;
		//Vehicles
		distances[14] = 300;
		//PlayerProjectiles
		distances[15] = 300;
		//Ghost
		distances[16] = 300;
		//TurretProjectile
		distances[17] = 300;
		
		camera.layerCullDistances = distances;
	}
}
