/*
 * Turns a hidden plane into a crash. The Crash RPC enables every child collider and particle
 * emitter, shows the plane parts, starts the sound and launches the rigidbody forward under
 * gravity. On the first collision, OnCollisionEnter swaps the engine sound for the crash clip,
 * removes the body's rigidbody and detaches the parts, giving each its own rigidbody that carries
 * on with the saved velocity.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_PlaneCrash : MonoBehaviour
{
	public GameObject[] planeParts;
	
	public UnityScript.Lang.Array myColliders;
	
	public UnityScript.Lang.Array myEmitters;
	
	public Vector3 myVelocity;
	
	public bool crashed;
	
	public AudioClip crashSound;
	
	public Event_PlaneCrash()
	{
		myColliders = new UnityScript.Lang.Array();
		myEmitters = new UnityScript.Lang.Array();
	}
	
	public virtual void  Awake()
	{
	}
	
	[RPC]
	public virtual void  Crash( float passFloat  )
	{
		// Child components are gathered at crash time, replacing the empty arrays made in the
		// constructor.
		myColliders = gameObject.GetComponentsInChildren(typeof(Collider));
		myEmitters = gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
		foreach (Collider c in myColliders)
		{
			c.enabled = true;
		}
		foreach (ParticleEmitter e in myEmitters)
		{
			e.emit = true;
		}
		foreach (GameObject p in planeParts)
		{
			p.renderer.enabled = true;
		}
		audio.Play();
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		// VelocityChange adds 100 units per second along the plane's local z axis, whatever its
		// mass.
		rigidbody.AddRelativeForce(new Vector3(0, 0, 100), ForceMode.VelocityChange);
	}
	
	public virtual void  OnCollisionEnter( Collision other )
	{
        // The crashed flag limits the breakup to the first contact; later collisions do nothing.
        if (!crashed)
		{
			crashed = true;
			audio.loop = false;
			audio.Stop();
			audio.pitch = 0.5f;
			audio.PlayOneShot(crashSound);
			// Velocity is saved before the rigidbody is destroyed so the parts can inherit it.
			myVelocity = rigidbody.velocity;
			UnityEngine.Object.Destroy(rigidbody);
			transform.DetachChildren();
			foreach (GameObject p in planeParts)
			{
				// One random value shifts all three axes: an offset of 1.5 turns velocity (10, 0,
				// -20) into (11.5, 1.5, -18.5).
				float randomOffset = UnityEngine.Random.Range(-2f, 2f);
				p.AddComponent(typeof(Rigidbody));
				p.rigidbody.drag = 1f;
				p.rigidbody.angularDrag = 1f;
				p.rigidbody.AddForce(new Vector3(myVelocity.x + randomOffset, myVelocity.y + randomOffset, myVelocity.z + randomOffset), ForceMode.VelocityChange);
			}
		}
	}
}
