/*
 * An RPC that turns on this object's collider and renderer; its float argument goes unused.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_ForceField : MonoBehaviour
{
	[RPC]
	public virtual void  ForceFieldFade( float passFloat  )
	{
		collider.enabled = true;
		renderer.enabled = true;
	}
}
