/*
 * Exposes three RPCs for a silo missile: Raise plays its animation, ActivateExplosion starts the
 * sound and particles and enables the blast collider, and MissileDestroy removes the whole object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_SiloMissile : MonoBehaviour
{
	public AudioSource myAudio;
	
	public ParticleEmitter[] myParticles;
	
	public Collider myCollider;
	
	[RPC]
	public virtual void  Raise( float passFloat  )
	{
		animation.Play();
	}
	
	[RPC]
	public virtual void  ActivateExplosion( float passFloat  )
	{
		myAudio.Play();
		foreach (ParticleEmitter p in myParticles)
		{
			p.emit = true;
		}
		myCollider.enabled = true;
		// The collider's own object, not this one, is moved down 0.1 units.
		Vector3 pos = myCollider.gameObject.transform.position;
		pos.y -= 0.1f;
		myCollider.gameObject.transform.position = pos;
	}
	
	[RPC]
	public virtual void  MissileDestroy( float passFloat  )
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
