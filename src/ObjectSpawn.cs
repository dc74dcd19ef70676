/*
 * Rolls a drop chance and, on success, has every peer create the same random item at the given
 * spot with one shared network view ID.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ObjectSpawn : MonoBehaviour {
	
	private GameObject spawned;
	private int myRoll;
	public int dropRate;
	public GameObject[] spawnItems;
	
	public virtual void SpawnObjectRoll (Vector3 pos){
		// With dropRate 4 the roll is 0 to 3, so about one call in four spawns an item; dropRate 0
		// always rolls 0.
		myRoll=((int)(UnityEngine.Random.value*dropRate));
		if (myRoll==0) {
			int itemNumber=(int)(UnityEngine.Random.value*spawnItems.Length);
			NetworkViewID newViewID=Network.AllocateViewID();
			// Buffered, so players who join later also get the item.
			networkView.RPC("SpawnObject",RPCMode.AllBuffered,newViewID,pos,itemNumber);
		}
	}
	
	[RPC]
	public virtual void SpawnObject (NetworkViewID newViewID, Vector3 pos, int itemNumber){
		if (spawnItems==null || itemNumber<0 || itemNumber>=spawnItems.Length) {
			return;
		}
		spawned=((GameObject)Instantiate(spawnItems[itemNumber],new Vector3(pos.x,1,pos.z),Quaternion.identity));
		((NetworkView)spawned.GetComponentInChildren(typeof(NetworkView))).viewID=newViewID;
	}
}
