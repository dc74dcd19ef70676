/*
 * Shows a sprite sheet one frame at a time inside a clipped GUI group. Start computes the scaled
 * frame size once, Update picks the current frame's offset, and OnGUI shifts the whole sheet so
 * only that frame shows.
 */
using UnityEngine;

public class AnimatedUI : MonoBehaviour
{
	public Texture animatedTexture;
	public float framesPerSecond = 5;
	public int rows;
	public int columns;
	public int scale;
	private Rect offsetRect;
	private int imageWidth;
	private int imageHeight;
	private int totalFrames;
	private Vector2 offset;
	private int frameWidth;
	private int frameHeight;

		
		public void  Start (){
		imageWidth = animatedTexture.width*scale;
		imageHeight = animatedTexture.height*scale;
		frameWidth = imageWidth / columns;
		frameHeight = imageHeight / rows;
		totalFrames = rows * columns;
	}
	
	public void OnGUI () {
		GUI.BeginGroup (new Rect (8, Screen.height-400, frameWidth, frameHeight));
		offsetRect = new Rect (-offset.x, -offset.y, imageWidth, imageHeight);
		GUI.DrawTexture (offsetRect, animatedTexture);
		GUI.EndGroup ();
	}
	
	public void Update () {
		// Frames run left to right, then top to bottom; with 4 columns, index 6 is column 2, row
		// 1.
		int index =(int) ((Time.time * framesPerSecond) % totalFrames);
		int currCol = index % columns;
		int currRow = index / columns;
		offset = new Vector2(currCol*frameWidth, currRow*frameHeight);
	}
}
