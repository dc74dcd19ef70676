/*
 * When PlayAnim arrives, switches to the starting material and runs the AnimatedTexture flipbook
 * for the given number of seconds, then returns to the off material.
 */
using UnityEngine;
using System.Collections;

public class Holoscreen : MonoBehaviour {

	private AnimatedTexture myAnimScript;
	public Material myOffMaterial;
	private Material myOnMaterial;
	
	public void Start () {
		// Saves the starting material as the on state before replacing it.
		myOnMaterial = renderer.material;
		myAnimScript = (AnimatedTexture) GetComponent(typeof(AnimatedTexture));
		renderer.material = myOffMaterial;
	}
	
	[RPC]
	public IEnumerator PlayAnim (float passFloat) {
			renderer.material = myOnMaterial;
			myAnimScript.enabled = true;
			yield return new WaitForSeconds(passFloat);
			myAnimScript.enabled = false;
			renderer.material = myOffMaterial;

	}
}
