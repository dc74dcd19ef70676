/*
 * Shows the end-of-round screen when the monster dies. The EnableEndMonsterDeath RPC stops
 * TimeOfDay on the object tagged "World", disables the Nuke_GameOver and ScoreBoard components on
 * this object and enables this one; its Start then runs InGameMenu's GameOver coroutine on that
 * component, and OnGUI draws the game-over text centred on screen.
 */
using UnityEngine;

[System.Serializable]
public class MonsterDeath_GameOver : MonoBehaviour
{
	//Gui
	public GUISkin mySkin;
	
	GameObject myPlayer;
	
	InGameMenu myMenu;
	
	public void Start()
	{
		myMenu = (InGameMenu)GetComponent(typeof(InGameMenu));
		myMenu.StartCoroutine(myMenu.GameOver());
	}
	public void OnGUI()
	{
		GUI.skin = mySkin;
		
		GUILayout.BeginArea(new Rect(Screen.width * 0.5f - 300, Screen.height * 0.5f - 200, 600, 600));
			GUILayout.Label("GAME OVER", "LabelLarge");
			GUILayout.Label("Omegalodon was", "LabelMed");
			GUILayout.Label("destroyed.", "LabelMed");
			GUILayout.Label("Red Team wins.", "LabelMed");
		GUILayout.EndArea();
	}
	
	[RPC]
	public void EnableEndMonsterDeath()
	{
		GameObject myWorld;
		myWorld = GameObject.FindWithTag("World");
		
		(myWorld.GetComponent(typeof(TimeOfDay)) as TimeOfDay).enabled = false;
		(GetComponent(typeof(Nuke_GameOver)) as Nuke_GameOver).enabled = false;
		(GetComponent(typeof(ScoreBoard)) as ScoreBoard).enabled = false;
		(GetComponent(typeof(MonsterDeath_GameOver)) as MonsterDeath_GameOver).enabled = true;
	}
}
