/*
 * Plays a random destroy sound at a slightly varied pitch when spawned and shakes the player
 * camera along with it. A one-shot sound shakes once and removes the object after the clip ends; a
 * looping sound shakes every half second.
 */
using UnityEngine;

[System.Serializable]
public class Effect_Audio : MonoBehaviour {
	public AudioClip[] destroySounds;
	
	public float shakeMultiplier = 1;
	private float shakeAmount;
	private Vector3 cameraPosition;

	public void Start () {
		float savedPitch = audio.pitch;
		audio.clip = destroySounds[Random.Range(0, destroySounds.Length)];
		audio.pitch = savedPitch + Random.Range(-0.2f, 0.2f);
		audio.Play();
		SetShakeAmount();
		if (!audio.loop) {
			Effect();
			// Dividing by pitch gives the real play time: a 2-second clip at pitch 1.25 lasts 1.6
			// seconds, so removal comes at 6.6.
			Destroy(gameObject, (audio.clip.length / audio.pitch) + 5);
		}
		else InvokeRepeating("Effect", 0, 0.5f);
	}

	public void SetShakeAmount () {
		if (Camera.main) {
			cameraPosition = Camera.main.transform.position;
			shakeAmount = Mathf.Clamp(1 - Vector3.Distance(cameraPosition, transform.position) * 0.01f, 0f, 0.2f) * shakeMultiplier;
		}
	}
	
	public void Effect () {
		if (Camera.main) {
			if (audio.isPlaying && Camera.main.GetComponent<PlayerCamera>()) Camera.main.GetComponent<PlayerCamera>().StartCoroutine(Camera.main.GetComponent<PlayerCamera>().Shake(shakeAmount));
		}
	}
}
