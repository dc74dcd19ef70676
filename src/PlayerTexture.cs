/*
 * Sets the texture offset at load, treating offset as a cell out of 64: for example, 16 gives
 * 0.25.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerTexture : MonoBehaviour
{
	public PlayerType myPlayerType;
	
	public Renderer myRend;
	
	public float offset;
	
	public virtual void  Awake()
	{
		myRend.material.SetTextureOffset("_MainTex", new Vector2(offset / 64, 0));
	}
}
