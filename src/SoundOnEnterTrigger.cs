/*
 * Plays a random clip, with a slight random pitch rise, when something enters the trigger. It also
 * shakes the player camera by distance and will not play again until something leaves.
 */
using UnityEngine;

public class SoundOnEnterTrigger : MonoBehaviour {
	
	public AudioClip[] soundList;
	public float shakeMultiplier = 1;
	private float shakeAmount;
	private Vector3 cameraPosition;
	
	public bool hasPlayed;
	
	public virtual void OnTriggerEnter ( Collider other  ) {
		if( !hasPlayed )
		{
			hasPlayed = true;
			// Rounding Random.value×(Length-1) yields an index from 0 to Length-1; an empty list
			// throws.
			audio.clip = soundList[(int)Mathf.Round(Random.value*(soundList.Length-1))];
			// Pitch varies from 1.0 to 1.1.
			audio.pitch = 1+Random.value*0.1f;
			audio.Play();
			SetShakeAmount();
			Effect();
		}
	}
	
	public virtual void OnTriggerExit () {
		// Any object leaving re-arms the trigger, even while another object is still inside.
		hasPlayed = false;
	}
	
	public virtual void SetShakeAmount () {
		// If a check fails, shakeAmount keeps its last value, which starts at 0. The formula
		// matches the nuke's: at 50 m with multiplier 1 it gives 0.5, capped at 0.2.
		if( Camera.main && shakeMultiplier > 0 && GameObject.FindWithTag("MyPlayer") )
		{
			cameraPosition = Camera.main.transform.position;
			float shakeDist = Vector3.Distance(cameraPosition, transform.position);
			shakeAmount = Mathf.Clamp( 1-shakeDist*0.01f, 0, 0.2f ) * shakeMultiplier;
		}
	}
	
	public virtual void Effect () {
		if( Camera.main && audio.isPlaying && Camera.main.GetComponent(typeof(PlayerCamera)) )
		{
			((PlayerCamera)Camera.main.GetComponent(typeof(PlayerCamera))).StartCoroutine( ((PlayerCamera)Camera.main.GetComponent(typeof(PlayerCamera))).Shake(shakeAmount) );
		}
	}
}
