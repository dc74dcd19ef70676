/*
 * An RPC that plays this object's default animation; the float argument is not read.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_LaunchTowerRetract : MonoBehaviour
{
	[RPC]
	public virtual void  Retract( float passFloat  )
	{
		animation.Play();
	}
}
