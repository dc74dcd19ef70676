/*
 * Hides the spawn marker's renderer outside debug builds, so it shows only while debugging.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SpawnPoint : MonoBehaviour
{
	public virtual void  Awake()
	{
		if (!Debug.isDebugBuild)
		{
			renderer.enabled = false;
		}
	}
}
