/*
 * Handles connection events for both roles: joining clients check their game version against the
 * server's, and on disconnect or quit the static vehicle and local player are reset and the
 * level-load object removed before the menu loads or the application quits.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ServerClientFunctions : MonoBehaviour {
	
	public virtual void OnConnectedToServer () {
		// A client keeps at least 500 view IDs ready for runtime Network.AllocateViewID calls.
		Network.minimumAllocatableViewIDs=500;
		Debug.Log("This CLIENT has connected to a server");
	}
	
	public virtual void OnDisconnectedFromServer (NetworkDisconnection info){
		((InGameMenu)GameObject.FindWithTag("MasterSpawn").GetComponent(typeof(InGameMenu))).RespawnStaticVehicle();
		((PlayerSpawn)GameObject.FindWithTag("MasterSpawn").GetComponent(typeof(PlayerSpawn))).DestroyMyPlayer();
		Destroy(GameObject.FindWithTag("LevelLoad"));
		// Clients strip PlayerStats from every player object before leaving the level.
		if (Network.isClient) {
			GameObject[] players=GameObject.FindGameObjectsWithTag("Player");
			foreach (GameObject player in players) {
				PlayerStats stats=(PlayerStats)player.GetComponent(typeof(PlayerStats));
				Destroy(stats);
			}
			Application.LoadLevel("menu");
		}
		if (Network.isServer) {
			// Buffered RPCs of groups 0 through 5 are removed before the host leaves the master
			// server list.
			Network.RemoveRPCsInGroup(0);
			Network.RemoveRPCsInGroup(1);
			Network.RemoveRPCsInGroup(2);
			Network.RemoveRPCsInGroup(3);
			Network.RemoveRPCsInGroup(4);
			Network.RemoveRPCsInGroup(5);
			MasterServer.UnregisterHost();
			if (ConnectMenu.isDedicated) {
				Application.Quit();
			}
			else {
				Application.LoadLevel("menu");
			}
		}
	}
	
	public virtual void OnApplicationQuit (){
		((InGameMenu)GameObject.FindWithTag("MasterSpawn").GetComponent(typeof(InGameMenu))).RespawnStaticVehicle();
		((PlayerSpawn)GameObject.FindWithTag("MasterSpawn").GetComponent(typeof(PlayerSpawn))).DestroyMyPlayer();
		Destroy(GameObject.FindWithTag("LevelLoad"));
		Network.Disconnect(250);
		if (Network.isServer) {
			MasterServer.UnregisterHost();
		}
	}
	
	public virtual void OnPlayerConnected (NetworkPlayer player){
		Debug.Log("Player connected from: "+player.ipAddress+":"+player.port);
		if (Network.isServer) {
			string gameVersion=PlayerPrefs.GetString("Game Version");
			// Sent to all, so each peer compares the server's version with its own and disconnects
			// itself on a mismatch.
			networkView.RPC("CheckPlayerVersion",RPCMode.All,gameVersion);
		}
	}
	
	public virtual void OnPlayerDisconnected (NetworkPlayer player){
		Debug.Log(player+" disconnected.");
		Network.DestroyPlayerObjects(player);
		// The leaver's network objects and buffered RPCs are removed so new joiners don't receive
		// them.
		Network.RemoveRPCs(player);
	}
	
	[RPC]
	public virtual void CheckPlayerVersion (string myServerGameVersion){
		string gameVersion=PlayerPrefs.GetString("Game Version");
		if (gameVersion!=myServerGameVersion) {
			Network.Disconnect(200);
		}
	}
}
