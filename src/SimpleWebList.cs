/*
 * Downloads a host list text after a short delay and shows it with its status and a Refresh button
 * on the left of the screen. RefreshHostList only fetches once at least hostListRefreshRate
 * seconds have passed since the stored fetch time, which it then resets.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class SimpleWebList : MonoBehaviour {
	private string hostListURL;
	private WWW hostListWWW;
	
	private string hostListContent;
	private string hostListStatus;
	private float hostListRefreshRate;
	private object hostListRefreshTime;
	
	public GUISkin mySkin;
	
	public SimpleWebList(){
		hostListURL="http://www.gamestudio.example/gamedata/omegalodon/host_list.txt";
		hostListStatus="Getting host list...";
		hostListRefreshRate=2.0f;
	}
	
	public virtual IEnumerator Start (){
		hostListRefreshTime=Time.time;
		// Waiting 2.1 seconds lets the first refresh pass the two-second check against the time
		// stored just before.
		yield return new WaitForSeconds(hostListRefreshRate+0.1f);
		StartCoroutine(RefreshHostList());
	}
	
	public virtual IEnumerator RefreshHostList (){
		if (Time.time>=(float)hostListRefreshTime+hostListRefreshRate) {
			hostListRefreshTime=Time.time;
			hostListWWW=new WWW(hostListURL);
			yield return hostListWWW;
			if (hostListWWW.error!=null) {
				hostListStatus="There was an error retreiving the host list.";
			}
			else {
				hostListStatus="Host list retreived.";
			}
			if (hostListWWW.isDone) {
				hostListContent=hostListWWW.text;
			}
		}
	}
	
	public virtual void OnGUI (){
		GUI.skin=mySkin;
		GUILayout.BeginArea(new Rect(32,(Screen.height*0.5f),200,200));
		GUILayout.Label(hostListStatus);
		// A press within two seconds of the last fetch does nothing.
		if (GUILayout.Button("Refresh")) {
			StartCoroutine(RefreshHostList());
		}
		GUILayout.Label(hostListContent);
		GUILayout.EndArea();
	}
}
