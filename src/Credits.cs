/*
 * Draws a static credits screen. It shows four label pairs in a vertical column, a small-style
 * role label above a medium-style name, and puts spaceHeight pixels between groups.
 */
using UnityEngine;
using UnityScript.Lang;

public class Credits : MonoBehaviour {
	
	private TextAsset myText;
	public Array myOutput = new Array();
	public GUISkin mySkin;
	public int spaceHeight;
	
	public virtual void Awake () {
	}
	
	public virtual void OnGUI () {
		GUI.skin = mySkin;
		// The column starts 208 pixels above the vertical centre of the screen and spans the full
		// screen width.
		GUILayout.BeginArea( new Rect(0, Screen.height*0.5f-208, Screen.width, Screen.height) );
		GUILayout.BeginVertical();
		GUILayout.Label("Trudy and Pressworth", "LabelSmallBlack");
		GUILayout.Label("Dana Whitcombe", "LabelMedBlack");
		GUILayout.Space(spaceHeight);
		GUILayout.Label("Music", "LabelSmallBlack");
		GUILayout.Label("Morgan T. Fenwick", "LabelMedBlack");
		GUILayout.Space(spaceHeight);
		GUILayout.Label("Everything else", "LabelSmallBlack");
		GUILayout.Label("Sam Brightwater", "LabelMedBlack");
		GUILayout.Space(spaceHeight);
		GUILayout.Label("Made with", "LabelSmallBlack");
		GUILayout.Label("Unity", "LabelMedBlack");
		GUILayout.Label("Autodesk 3D Studio Max", "LabelMedBlack");
		GUILayout.Label("Adobe Photoshop", "LabelMedBlack");
		GUILayout.Label("Audacity", "LabelMedBlack");
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
}
