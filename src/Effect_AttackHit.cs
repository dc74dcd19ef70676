/*
 * On its first collision, plays a random hit sound at a raised pitch and shakes the player camera
 * by an amount that shrinks with distance. It then disables its collider.
 */
using UnityEngine;

[System.Serializable]
public class Effect_AttackHit : MonoBehaviour {
	public AudioClip[] attackHitSounds;
	
	public float shakeMultiplier = 1;
	private float shakeAmount;
	private Vector3 cameraPosition;

	public void OnCollisionEnter (Collision other) {
		// Rounding Random.value times the last index picks each end index half as often as the
		// middle ones.
		audio.clip = attackHitSounds[(int)Mathf.Round(Random.value * (attackHitSounds.Length - 1))];
		audio.pitch = audio.pitch + Random.value * 0.4f;
		audio.Play();
		SetShakeAmount();
		Effect();
		this.collider.enabled = false;
	}

	public void SetShakeAmount () {
		cameraPosition = Camera.main.transform.position;
		shakeAmount = Mathf.Clamp(1 - Vector3.Distance(cameraPosition, transform.position) * 0.01f, 0f, 0.5f) * shakeMultiplier;
	}

	public void Effect () {
		if (audio.isPlaying && Camera.main.GetComponent<PlayerCamera>()) Camera.main.GetComponent<PlayerCamera>().StartCoroutine(Camera.main.GetComponent<PlayerCamera>().Shake(shakeAmount));
	}
}
