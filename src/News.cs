/*
 * Fetches a news text once at start and shows a status line and that text in a GUI box on the
 * right side of the screen.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class News : MonoBehaviour {
	private string messageURL;
	private WWW messageWWW;
	
	private string messageContent;
	private string messageStatus;
	private float messageRefreshRate;
	private object messageRefreshTime;

	public GUISkin mySkin;
	
	public News(){
		messageURL="http://www.gamestudio.example/gamedata/omegalodon/news.txt";
		messageStatus="Loading news...";
		messageRefreshRate=2.0f;
	}
	
	public virtual void Start () {
		StartCoroutine(RefreshMessage());
	}
	
	public virtual IEnumerator RefreshMessage (){
		messageWWW=new WWW(messageURL);
		yield return messageWWW;
		
		if (messageWWW.error!=null) {
			messageStatus="There was an error retreiving the news.";
		}
		else {
			messageStatus="Latest news:";
		}
		// Status and content are set separately, so the text is still read once the request is
		// done, even after an error status.
		if (messageWWW.isDone) {
			messageContent=messageWWW.text;
		}
	}
	
	public virtual void OnGUI (){
		GUI.skin=mySkin;
		// The box starts 232 pixels from the right edge and halfway down, and is 200 by 200
		// pixels.
		GUILayout.BeginArea(new Rect((Screen.width-232),(Screen.height*0.5f),200,200));
		GUILayout.Label(messageStatus);
		GUILayout.Label(messageContent);
		GUILayout.EndArea();
	}
}
