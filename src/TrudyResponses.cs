/*
 * Plays the monster's voice lines. Each trigger picks a random clip index within one of five lists
 * and sends it by RPC to all peers, so every peer plays the clip at that index on mySpeaker. The
 * list numbers 0 to 4 are positions in ResponseList's array, and the two coroutine triggers first
 * wait for the speaker to fall silent.
 */
using UnityEngine;
using System.Collections;

public class TrudyResponses : MonoBehaviour {
	
	public AudioSource mySpeaker;
	public AudioClip[] treeCrushClips;
	public AudioClip[] takeDamageClips;
	public AudioClip[] playerDestroyClips;
	public AudioClip[] nightfallClips;
	public AudioClip[] buildingDestroyClips;
	
	public virtual void TreeCrushAudio () {
		SendResponse(0);
	}
	
	public virtual void TakeDamageAudio () {
		SendResponse(1);
	}
	
	public virtual void PlayerDestroyAudio () {
		SendResponse(2);
	}
	
	// Waits for the current line to finish before speaking.
	public virtual IEnumerator NightfallAudio () {
		while (mySpeaker.isPlaying) yield return null;
		SendResponse(3);
	}
	
	public virtual IEnumerator BuildingDestroyAudio () {
		while (mySpeaker.isPlaying) yield return null;
		SendResponse(4);
	}
	
	// Picks a random clip from the list and has every peer play it.
	private void SendResponse (int listNumber) {
		// The integer Random.Range excludes its top, so a list of 3 clips gives 0, 1 or 2.
		networkView.RPC("PlayResponse", RPCMode.All, listNumber, Random.Range(0, ResponseList(listNumber).Length));
	}
	
	private AudioClip[] ResponseList (int listNumber) {
		return new AudioClip[][] {treeCrushClips, takeDamageClips, playerDestroyClips, nightfallClips, buildingDestroyClips}[listNumber];
	}
	
	[RPC]
	public virtual void PlayResponse ( int listNumber, int clipNumber ) {
		mySpeaker.clip = ResponseList(listNumber)[clipNumber];
		mySpeaker.Play();
	}
}
