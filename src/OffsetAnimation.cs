using UnityEngine;
using System.Collections;

public class OffsetAnimation : MonoBehaviour {

	public float offset = 0;
	
	public IEnumerator Start () {
		//Don't play animations if server and dedicated server
		if(!Network.isServer || (Network.isServer && !ConnectMenu.isDedicated)){
			// A random delay of up to offset seconds keeps copies from animating in step.
			yield return new WaitForSeconds(Random.value * offset);
			animation.Play();
		}
	}
}
