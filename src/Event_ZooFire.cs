/*
 * Ignite starts both sounds and the smoke and fire emitters and enables the fire's collider.
 * Extinguish stops the emitters and destroys that collider and this object's AudioSource.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_ZooFire : MonoBehaviour
{
	public AudioSource myIgnitionSound;
	
	public ParticleEmitter mySmokeParticle;
	
	public ParticleEmitter myFireParticle;
	
	[RPC]
	public virtual void  Ignite( float passFloat  )
	{
		myIgnitionSound.Play();
		audio.Play();
		mySmokeParticle.emit = true;
		myFireParticle.emit = true;
		myFireParticle.gameObject.collider.enabled = true;
	}
	
	[RPC]
	public virtual void  Extinguish( float passFloat  )
	{
		mySmokeParticle.emit = false;
		myFireParticle.emit = false;
		UnityEngine.Object.Destroy(myFireParticle.gameObject.collider);
		UnityEngine.Object.Destroy(audio);
	}
}
