/*
 * Keeps one animation state's playback time matched across peers: the server pushes its clip time
 * to everyone every two seconds, and a peer that loads a level asks the server for an immediate
 * push.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AnimSync : MonoBehaviour {
	public string animName;
	
	public AnimSync(){
		animName="idle";
	}
	
	public virtual void Awake () {
		animation.Play();
	}
	
	public virtual void FixedUpdate () {
		// Syncs on the fixed step that reaches or passes each even second.
		if (Network.isServer && (int)(Time.time/2)!=(int)((Time.time-Time.deltaTime)/2)) {
			// Example: at time 4.01 with a 0.02 step the halves give 2 against 1, so one sync goes
			// out; at 4.03 both give 2, so none does.
			float animTime=animation[animName].time;
			networkView.RPC("SyncAnimation",RPCMode.All,animTime);
		}
	}
	
	[RPC]
	public virtual void SyncAnimation (float animClipTime){
		animation[animName].time=animClipTime;
	}
	
	[RPC]
	public virtual void ForceServerSyncAnim (){
		BroadcastSyncAnim();
	}
	
	public virtual void BroadcastSyncAnim (){
		if (Network.isServer) {
			networkView.RPC("SyncAnimation",RPCMode.All,animation[animName].time);
		}
	}
	
	public virtual void OnLevelWasLoaded (){
		networkView.RPC("ForceServerSyncAnim",RPCMode.Server);
	}
}
