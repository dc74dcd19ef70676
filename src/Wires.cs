/*
 * Draws a line through a list of attach points on clients and on a server that is not dedicated,
 * and follows the points as they move. A dedicated server disables the script instead of building
 * a LineRenderer.
 */
using System;

[Serializable]
public class Wires : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform[] myAttachPoints;
	
	public UnityEngine.Material wireMaterial;
	
	public float lineWidth;
	
	private UnityEngine.LineRenderer myLineRenderer;
	
	public virtual void Start()
	{
		if (!UnityEngine.Network.isServer || UnityEngine.Network.isServer && !ConnectMenu.isDedicated)
		{
			myLineRenderer = (UnityEngine.LineRenderer) gameObject.AddComponent(typeof(UnityEngine.LineRenderer));
			myLineRenderer.castShadows = false;
			myLineRenderer.receiveShadows = false;
			myLineRenderer.material = wireMaterial;
			myLineRenderer.SetWidth(lineWidth, lineWidth);
			// The vertex count is fixed here from the attach point array's length.
			myLineRenderer.SetVertexCount(myAttachPoints.Length);
		}
		else
		{
			enabled = false;
		}
	}
	
	public virtual void Update()
	{
		// Positions are set again each frame so the wire tracks attach points that move.
		for (int i = 0; i < myAttachPoints.Length; i++)
		{
			myLineRenderer.SetPosition(i, myAttachPoints[i].transform.position);
		}
	}
}
