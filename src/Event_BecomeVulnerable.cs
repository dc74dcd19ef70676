/*
 * On an RPC, switches the sibling Destruction component's destructionType to Smash; the float
 * argument is ignored.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_BecomeVulnerable : MonoBehaviour
{
	[RPC]
	public virtual void  MakeVulnerable( float passFloat  )
	{
		Destruction destruct = ((Destruction)GetComponent(typeof(Destruction)));
		destruct.destructionType = destructionList.Smash;
	}
}
