/*
 * Turns shadow casting and receiving on for renderers whose colliders enter this trigger, and off
 * when they leave, so only objects inside the volume use shadows.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ShadowCull : MonoBehaviour
{
	public virtual void  OnTriggerEnter( Collider other )
	{
		// Colliders without a Renderer on the same object are ignored.
		if (other.GetComponent(typeof(Renderer)))
		{
			((Renderer)other.GetComponent(typeof(Renderer))).castShadows = true;
			((Renderer)other.GetComponent(typeof(Renderer))).receiveShadows = true;
		}
	}
	
	public virtual void  OnTriggerExit( Collider other )
	{
		if (other.GetComponent(typeof(Renderer)))
		{
			((Renderer)other.GetComponent(typeof(Renderer))).castShadows = false;
			((Renderer)other.GetComponent(typeof(Renderer))).receiveShadows = false;
		}
	}
}
