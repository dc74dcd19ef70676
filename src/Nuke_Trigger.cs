/*
 * Plays a nuke blast as soon as the object is created. Awake starts NukeMe, which plays the blast
 * sound and waits two seconds. The server then sends a buffered EnableEndNuke to the MasterSpawn
 * object, so players who join later receive it too. Every peer then starts the animation,
 * particles, fades and shock renderers, shakes the camera by distance and plays a random line on
 * the PressworthDialogue source.
 */
using UnityEngine;
using System.Collections;

public class Nuke_Trigger : MonoBehaviour {
	
	private GameObject mySpawn;
	private GameObject myWorld;
	public AudioClip[] pressworthAudio;
	public float shakeMultiplier = 2.5f;
	private float shakeAmount;
 	private Vector3 cameraPosition;
	
	public AudioSource nukeAudioSource;
	public Animation nukeAnim;
	public ParticleEmitter nukeParticle;
	public FadeAlpha[] nukeFadeAlpha;
	public Renderer[] nukeRenderer;
	public Renderer coreRenderer;
	
	public virtual void Awake () {
		StartCoroutine( NukeMe() );
	}
	
	public virtual IEnumerator NukeMe () {
		nukeAudioSource.Play();
		yield return new WaitForSeconds(2);
		
		if( Network.isServer )
		{
			mySpawn = GameObject.FindWithTag("MasterSpawn");
			mySpawn.networkView.RPC( "EnableEndNuke", RPCMode.AllBuffered );
		}
			
		AudioSource myAudioSource = GameObject.FindWithTag("PressworthDialogue").GetComponent(typeof(AudioSource)) as AudioSource;
		
		nukeAnim.Play();
		nukeParticle.emit = true;
		// The fade and renderer arrays need at least two entries each.
		nukeFadeAlpha[0].enabled = true;
		nukeFadeAlpha[1].enabled = true;
		nukeRenderer[0].enabled = true;
		nukeRenderer[1].enabled = true;
		coreRenderer.enabled = false;
		SetShakeAmount();
		Effect();
		
		// The integer Random.Range excludes its upper bound, so every clip can be chosen.
		myAudioSource.clip = pressworthAudio[Random.Range(0, pressworthAudio.Length)];
		myAudioSource.Play();
	}
	
	public virtual void SetShakeAmount () {
		cameraPosition = Camera.main.transform.position;
		float shakeDist = Vector3.Distance(cameraPosition, transform.position);
		// With shakeMultiplier 2.5, a camera 85 m away gets (1-0.85)×2.5 = 0.375. Anything within
		// 80 m reaches the 0.2 cap for 0.5, and beyond 100 m the result is 0.
		shakeAmount = Mathf.Clamp( 1-shakeDist*0.01f, 0, 0.2f ) * shakeMultiplier;
	}
	
	public virtual void Effect () {
		// Shakes only while this object's own audio is playing and the main camera has a
		// PlayerCamera.
		if( audio.isPlaying && Camera.main.GetComponent(typeof(PlayerCamera)) )
		{
			((PlayerCamera)Camera.main.GetComponent(typeof(PlayerCamera))).StartCoroutine( ((PlayerCamera)Camera.main.GetComponent(typeof(PlayerCamera))).Shake(shakeAmount) );
		}
	}
}
