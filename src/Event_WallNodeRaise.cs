/*
 * A coroutine RPC that queues the parent's "raise" animation, then after 2.1 seconds shifts this
 * object's texture by half its width.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Event_WallNodeRaise : MonoBehaviour
{
	[RPC]
	public virtual IEnumerator Raise( float passFloat  )
	{
		transform.parent.gameObject.animation.PlayQueued("raise");
		yield return new WaitForSeconds(2.1f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
	}
}
