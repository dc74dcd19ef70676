/*
 * An RPC that turns the volcano's idle effects into an eruption: louder, higher-pitched sound,
 * more splash particles, and faster, wider-spread smoke.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_VolcanoErupt : MonoBehaviour
{
	public ParticleEmitter splashParticle;
	
	public ParticleEmitter smokeParticle;
	
	[RPC]
	public virtual void  Erupt( float passFloat  )
	{
		audio.volume = 0.5f;
		audio.pitch = 1.3f;
		splashParticle.minEmission = 50;
		splashParticle.maxEmission = 50;
		smokeParticle.minEmission = 20;
		// Vector3 properties return copies, so each component is changed on a local and written
		// back; the y and z edits leave the smoke's x velocity as it was.
		Vector3 worldVelocity = smokeParticle.worldVelocity;
		worldVelocity.y = 8;
		smokeParticle.worldVelocity = worldVelocity;
		worldVelocity = smokeParticle.worldVelocity;
		worldVelocity.z = - 2;
		smokeParticle.worldVelocity = worldVelocity;
		Vector3 rndVelocity = smokeParticle.rndVelocity;
		rndVelocity.x = 4;
		smokeParticle.rndVelocity = rndVelocity;
		rndVelocity = smokeParticle.rndVelocity;
		rndVelocity.z = 4;
		smokeParticle.rndVelocity = rndVelocity;
	}
}
