/*
 * Ends the round with the city destroyed. EnableEndNuke, called by RPC, switches this component on
 * and the timer and other game-over components off. Once enabled, Start turns on the camera's
 * bloom effect and starts the menu's game-over routine, Update raises the bloom, and OnGUI draws
 * the result text.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Nuke_GameOver : MonoBehaviour {
	
	public GUISkin mySkin;
	
	private GameObject myCamera;
	private BloomAndLensFlares myCameraEffect;
	
	private GameObject myPlayer;
	private InGameMenu myMenu;
	
	public virtual void Start () {
		myCamera=GameObject.FindWithTag("MainCamera");
		myCameraEffect=(BloomAndLensFlares)myCamera.GetComponent(typeof(BloomAndLensFlares));
		myCameraEffect.enabled=true;
		myMenu=(InGameMenu)GetComponent(typeof(InGameMenu));
		myMenu.StartCoroutine(myMenu.GameOver());
	}
	
	public virtual void Update () {
		// Bloom grows by one unit per second, with no cap, for as long as the component stays
		// enabled.
		myCameraEffect.bloomIntensity=myCameraEffect.bloomIntensity+1*Time.deltaTime;
	}
	
	public virtual void OnGUI (){
		GUI.skin=mySkin;
		GUILayout.BeginArea(new Rect(((Screen.width*0.5f)-300),((Screen.height*0.5f)-200),600,600));
		GUILayout.Label("GAME OVER","LabelLarge");
		GUILayout.Label("The city was","LabelMed");
		GUILayout.Label("destroyed.","LabelMed");
		GUILayout.Label("Green Team wins.","LabelMed");
		GUILayout.EndArea();
	}
	
	[RPC]
	public virtual void EnableEndNuke (){
		GameObject world=GameObject.FindWithTag("World");
		((TimeOfDay)world.GetComponent(typeof(TimeOfDay))).enabled=false;
		((Nuke_GameOver)GetComponent(typeof(Nuke_GameOver))).enabled=true;
		((ScoreBoard)GetComponent(typeof(ScoreBoard))).enabled=false;
		((MonsterDeath_GameOver)GetComponent(typeof(MonsterDeath_GameOver))).enabled=false;
	}
}
