/*
 * Shows the time-out ending: EnableEndTimer, the RPC ScoreBoard sends, turns this component on and
 * the scoreboard and other endings off, and Start then runs the menu's game-over routine.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TimeOut_GameOver : MonoBehaviour {
	
	public GUISkin mySkin;
	
	private GameObject myPlayer;
	private InGameMenu myMenu;
	
	public virtual void Start () {
		myMenu=(InGameMenu)GetComponent(typeof(InGameMenu));
		myMenu.StartCoroutine(myMenu.GameOver());
	}
	
	public virtual void OnGUI (){
		GUI.skin=mySkin;
		GUILayout.BeginArea(new Rect(((Screen.width*0.5f)-300),((Screen.height*0.5f)-200),600,600));
		GUILayout.Label("GAME OVER","LabelLarge");
		GUILayout.Label("Time ran out.","LabelMed");
		GUILayout.Label("You're all losers!","LabelMed");
		GUILayout.EndArea();
	}
	
	[RPC]
	public virtual void EnableEndTimer (){
		// Start runs on the first enable, so the game-over routine starts at most once.
		enabled=true;
		((Nuke_GameOver)GetComponent(typeof(Nuke_GameOver))).enabled=false;
		((ScoreBoard)GetComponent(typeof(ScoreBoard))).enabled=false;
		((MonsterDeath_GameOver)GetComponent(typeof(MonsterDeath_GameOver))).enabled=false;
	}
}
