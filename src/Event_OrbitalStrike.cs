/*
 * Runs a two-stage strike: the ActivateStrike RPC starts the fade, sound, visible model and
 * animation, then schedules StrikeHit 3.4 seconds later, which hides the model and turns on the
 * particles, collider and rigidbody collisions.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_OrbitalStrike : MonoBehaviour
{
	public Renderer myRenderer;
	
	public Animation myAnimation;
	
	public AudioSource myAudio;
	
	public Collider myCollider;
	
	public FadeAlpha myFade;
	
	public ParticleEmitter[] myParticles;
	
	[RPC]
	public virtual void  ActivateStrike( float passFloat  )
	{
		myFade.enabled = true;
		myAudio.Play();
		myRenderer.enabled = true;
		myAnimation.Play();
		// Invoke finds StrikeHit by its name string, so renaming that method silently drops the
		// second stage.
		Invoke("StrikeHit", 3.4f);
	}
	
	public virtual void  StrikeHit()
	{
		myRenderer.enabled = false;
		foreach (ParticleEmitter p in myParticles)
		{
			p.emit = true;
		}
		myCollider.enabled = true;
		rigidbody.detectCollisions = true;
		Vector3 pos = transform.position;
		pos.y -= 0.1f;
		transform.position = pos;
	}
	
	public virtual void  KillThis()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
