/*
 * When a trigger touches an object carrying WalkOverSimple, its SpawnDestroyed runs directly on
 * this peer, with no RPC.
 */
using System;

[Serializable]
public class CrushLocal : UnityEngine.MonoBehaviour
{
	private WalkOverSimple myWalkOver;
	
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.GetComponent(typeof(WalkOverSimple)))
		{
			myWalkOver = (WalkOverSimple) other.gameObject.GetComponent(typeof(WalkOverSimple));
			myWalkOver.SpawnDestroyed();
		}
	}
}
