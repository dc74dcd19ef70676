/*
 * An RPC that plays this object's default animation, ignoring its float argument.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_SiloDoor : MonoBehaviour
{
	[RPC]
	public virtual void  SiloOpen( float passFloat  )
	{
		animation.Play();
	}
}
