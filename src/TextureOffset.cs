/*
 * Picks a random frame in a strip at load: with groupLength 3, groupStart 4 and totalFrames 16,
 * the offset is 4/16 to 7/16.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TextureOffset : MonoBehaviour
{
	public int groupLength;
	
	public int groupStart;
	
	public int totalFrames;
	
	float offset;
	
	public virtual void  Awake()
	{
		offset = (Mathf.Round(UnityEngine.Random.value * groupLength) + groupStart) / totalFrames;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}
}
