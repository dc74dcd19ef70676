/*
 * Scrolls the main texture offset at scrollSpeed per second; on a dedicated server it disables
 * itself in Awake and never scrolls.
 */
using UnityEngine;

public class UVAnim : MonoBehaviour {

public Vector2 scrollSpeed = new Vector2(0.0f, 0.0f);
private Vector2 scrolled = new Vector2(0.0f, 0.0f);

public void Awake() {
	if(Network.isServer && ConnectMenu.isDedicated){
		enabled = false;
	}
}

public void Update () {
scrolled += scrollSpeed * Time.smoothDeltaTime;
renderer.material.SetTextureOffset ("_MainTex", scrolled);	

}
}
