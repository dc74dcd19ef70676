/*
 * On destruction, moves each listed child to the parent's height, then unparents every child of
 * the parent so they outlive it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Elecpylon_WireDestroy : MonoBehaviour {
	
	public Transform parent;
	public Transform[] children;
	
	public virtual void OnDestroy () {
		int i=0;
		while (i<children.Length) {
			Vector3 childPos=children[i].position;
			childPos.y=parent.position.y;
			children[i].position=childPos;
			i=(i+1);
		}
		parent.DetachChildren();
	}
}
