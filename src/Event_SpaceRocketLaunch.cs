/*
 * Drives a rocket through three RPC stages. StartEngine turns on the flame and smoke emitters and
 * the sound. Launch lengthens and widens the plume, raises the pitch and enables the Accelerate
 * component. Explode stops the emitters and destroys the rocket. Each method finds both emitters
 * by child name, so children with exactly these names must exist.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_SpaceRocketLaunch : MonoBehaviour
{
	[RPC]
	public virtual void  StartEngine( float passFloat  )
	{
		ParticleEmitter flames = ((ParticleEmitter)transform.Find("Particle_RocketFlames").GetComponent(typeof(ParticleEmitter)));
		ParticleEmitter smoke = ((ParticleEmitter)transform.Find("Particle_RocketSmoke").GetComponent(typeof(ParticleEmitter)));
		flames.emit = true;
		smoke.emit = true;
		audio.Play();
	}
	
	[RPC]
	public virtual void  Launch( float passFloat  )
	{
		ParticleEmitter flames = ((ParticleEmitter)transform.Find("Particle_RocketFlames").GetComponent(typeof(ParticleEmitter)));
		ParticleEmitter smoke = ((ParticleEmitter)transform.Find("Particle_RocketSmoke").GetComponent(typeof(ParticleEmitter)));
		flames.localVelocity = new Vector3(0, - 80, 0);
		flames.rndVelocity = new Vector3(1, 0, 1);
		smoke.rndVelocity = new Vector3(2, 0, 2);
		smoke.minEnergy = 15;
		smoke.maxEnergy = 20;
		audio.pitch = 1.5f;
		((Accelerate)gameObject.GetComponent(typeof(Accelerate))).enabled = true;
	}
	
	[RPC]
	public virtual void  Explode( float passFloat  )
	{
		ParticleEmitter flames = ((ParticleEmitter)transform.Find("Particle_RocketFlames").GetComponent(typeof(ParticleEmitter)));
		ParticleEmitter smoke = ((ParticleEmitter)transform.Find("Particle_RocketSmoke").GetComponent(typeof(ParticleEmitter)));
		// Detaching first keeps the emitter children from being destroyed along with the rocket.
		transform.DetachChildren();
		flames.emit = false;
		smoke.emit = false;
		UnityEngine.Object.Destroy(gameObject);
	}
}
