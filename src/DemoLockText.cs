/*
 * Always draws a "DEMO" tag near the top centre. While showLockText is set, it also shows a large
 * red "NOT IN DEMO" notice in the middle of the screen.
 */
using UnityEngine;
using System.Collections;

public class DemoLockText : MonoBehaviour {
	
	public GUISkin mySkin;
	public bool showLockText;
	
	public virtual void OnGUI () {
		GUI.skin = mySkin;
		GUI.Label( new Rect(Screen.width*0.5f-20,4,300,32), "DEMO" );
		
		if( showLockText )
		{
			GUILayout.BeginArea( new Rect(Screen.width*0.5f-300,Screen.height*0.5f-100,600,600) );
			GUILayout.Label("NOT IN", "LabelLargeRed");
			GUILayout.Label("DEMO", "LabelLargeRed");
			GUILayout.EndArea();
		}
	}
	
	/// <summary>
	/// Must be started as a coroutine. If two runs overlap, the earlier one clears the notice
	/// before the later run's second is over.
	/// </summary>
	public virtual IEnumerator LockText () {
		showLockText = true;
		yield return new WaitForSeconds(1);
		showLockText = false;
	}
}
