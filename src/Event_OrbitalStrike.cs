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
	public virtual void  ActivateStrike( float passfloat  )
	{
		myFade.enabled = true;
		myAudio.Play();
		myRenderer.enabled = true;
		myAnimation.Play();
		// The hit happens 3.4 s after activation, matching the incoming animation and sound.
		Invoke("StrikeHit", 3.4f);
	}
	
	public virtual void  StrikeHit()
	{
		myRenderer.enabled = false;
		ParticleEmitter[] particles = myParticles;
		int count = particles.Length;
		for (int i = 0; i < count; ++i)
		{
			ParticleEmitter p = particles[i];
			p.emit = true;
		}
		myCollider.enabled = true;
		// Collider and rigidbody collisions turn on only at impact, so nothing is hit during the
		// approach.
		rigidbody.detectCollisions = true;
		// The small downward nudge moves the now-enabled collider so physics registers overlaps at
		// the impact spot.
		float newY = transform.position.y - 0.1f;
		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;
	}
	
	/// <summary>
	/// Not called here; likely triggered by an animation event or Invoke elsewhere.
	/// </summary>
	public virtual void  KillThis()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
