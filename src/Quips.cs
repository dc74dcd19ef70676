using UnityEngine;

public class Quips : MonoBehaviour {
	
	public AudioClip[] soundList;
	public AudioSource quipSpeaker;
	private int soundSelection;
	
	public virtual void Awake () {
		if( !networkView.isMine )
			enabled = false;

		InvokeRepeating("Quip", 2, 60);
	}
	
	public virtual void Quip () {
		soundSelection = Random.Range(0, soundList.Length);
		networkView.RPC( "PlayQuip", RPCMode.All, soundSelection );
	}
	
	[RPC]
	public virtual void PlayQuip ( int soundSelection ) {
		quipSpeaker.clip = soundList[soundSelection];
		quipSpeaker.Play();
	}
	
	public virtual void Main () {
	}
}
