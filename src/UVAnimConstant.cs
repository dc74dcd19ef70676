/*
 * Scrolls the material's main texture offset by scrollSpeed per second, adding up smoothed frame
 * time each frame.
 */
using UnityEngine;

public class UVAnimConstant : MonoBehaviour {

public Vector2 scrollSpeed = new Vector2(0.0f, 0.0f);
private Vector2 scrolled = new Vector2(0.0f, 0.0f);

public void Update () {
scrolled += scrollSpeed * Time.smoothDeltaTime;
renderer.material.SetTextureOffset ("_MainTex", scrolled);	

}
}
