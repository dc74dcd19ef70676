using UnityEngine;

public class PlayerExitVehicle : MonoBehaviour {
	
	public void ExitVehicle () {
		PlayerSpawn mySpawn = (PlayerSpawn)GameObject.FindWithTag("MasterSpawn").GetComponent(typeof(PlayerSpawn));
		// The parked vehicle comes back, and the character is spawned where this vehicle stands.
		if (mySpawn.staticVehicle) mySpawn.staticVehicle.networkView.RPC("RespawnEnable", RPCMode.AllBuffered);
		mySpawn.SpawnPlayerVehicleExit(transform.position, transform.rotation);
	}
}
