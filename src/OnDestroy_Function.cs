/*
 * When destroyed on the server, sends the RPC named myFunctionName with passFloat to every target.
 * The targets are either the assigned list or all objects found by targetTag. isBuffered chooses
 * AllBuffered, which also reaches clients that join later, over All.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class OnDestroy_Function : MonoBehaviour
{
	public GameObject[] myTargets;
	
	public bool findTargetsByTag;
	
	public string targetTag;
	
	public string myFunctionName;
	
	public float passFloat;
	
	public bool isBuffered;
	
	public virtual void  Awake()
	{
		if (!Network.isServer)
		{
			enabled = false;
		}
	}
	
	public virtual void  OnDestroy()
	{
		if (Network.isServer)
		{
			if (findTargetsByTag)
			{
				// The tag search replaces the assigned list at destroy time.
				myTargets = GameObject.FindGameObjectsWithTag(targetTag);
			}
			if (isBuffered)
			{
				foreach (GameObject t in myTargets)
				{
					t.networkView.RPC(myFunctionName, RPCMode.AllBuffered, passFloat);
				}
			}
			else
			{
				foreach (GameObject t in myTargets)
				{
					t.networkView.RPC(myFunctionName, RPCMode.All, passFloat);
				}
			}
		}
	}
}
