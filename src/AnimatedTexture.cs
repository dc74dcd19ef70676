/*
 * Flipbook animation that steps the material's main texture offset through a grid of tiles at
 * framesPerSecond, looping over every tile.
 */
using UnityEngine;

public class AnimatedTexture : MonoBehaviour
{	
	public int uvAnimationTileX = 4;
	public int uvAnimationTileY = 4;
	public float framesPerSecond = 5;
	
	public void Update()
	{
		int index = (int)(Time.time * framesPerSecond);
		index = index % (uvAnimationTileX * uvAnimationTileY);

		// Size of every tile
		Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		
		// split into horizontal and vertical index
		int uIndex = index % uvAnimationTileX;
		int vIndex = index / uvAnimationTileX;

		// Rows count down from the top because UV space starts at the bottom left; with 4x4 tiles,
		// index 5 gives u=0.25 and v=1-0.25-0.25=0.5.
		Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
		
		renderer.material.SetTextureOffset("_MainTex", offset);
	}
}
