/*
 * On any trigger entry, sends a buffered AdvanceTime RPC to all peers through the World-tagged
 * object.
 */
using UnityEngine;

public class AdvanceTimeScript : MonoBehaviour {
	
	public void OnTriggerEnter () {
		GameObject worldObject = GameObject.FindWithTag("World");
		worldObject.networkView.RPC("AdvanceTime", RPCMode.AllBuffered);
	}
}
