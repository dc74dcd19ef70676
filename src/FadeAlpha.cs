/*
 * Fades the material's alpha from startAlpha to endAlpha over fadeTime seconds after Start, then
 * disables itself once alpha is about endAlpha.
 */
using UnityEngine;


public class FadeAlpha : MonoBehaviour {

	public float fadeTime = 0;
	public float startAlpha;
	public float endAlpha = 0;
	
	private float startTime;
	
	public void Start () {
		Color startColor = renderer.material.color;
		startColor.a = startAlpha;
		renderer.material.color = startColor;
		startTime = Time.time;
	}
	
	public void Update () {
		Fade();

	}
	
	
	public void Fade () {
		if(!Mathf.Approximately(renderer.material.color.a, endAlpha))
		{
			// Lerp clamps t; with a fadeTime of 2, one second in gives the alpha halfway between
			// the two values.
			float alpha = Mathf.Lerp(startAlpha, endAlpha, (Time.time-startTime) / fadeTime);
			Color fadeColor = renderer.material.color;
			fadeColor.a = alpha;
			renderer.material.color = fadeColor;
		}
		
		// Quit fading, if the blend amound has almost reached dest (perfomance optimization)
		else {
			enabled = false;
		}
	}
}
