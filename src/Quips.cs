/*
 * Has the owning peer pick a random voice clip every 60 seconds, after a 2-second delay, and play
 * it on every peer.
 */
using UnityEngine;

public class Quips : MonoBehaviour {
	
	public AudioClip[] soundList;
	public AudioSource quipSpeaker;
	private int soundSelection;
	
	public virtual void Awake () {
		// Invokes run on disabled scripts too, so only the owner starts them.
		if( !networkView.isMine )
			enabled = false;
		else
			InvokeRepeating("Quip", 2, 60);
	}
	
	public virtual void Quip () {
		soundSelection = Random.Range(0, soundList.Length);
		// Sending the index instead of choosing on each peer makes every peer play the same clip.
		networkView.RPC( "PlayQuip", RPCMode.All, soundSelection );
	}
	
	[RPC]
	public virtual void PlayQuip ( int soundSelection ) {
		quipSpeaker.clip = soundList[soundSelection];
		quipSpeaker.Play();
	}
}
