/*
 * When a level loads on a dedicated server (ConnectMenu.isDedicated set while Network.isServer),
 * it switches off the player menu, spawning, the sun, audio and camera rendering, drops to quality
 * level 0, and places a centred button in a small window; on any other peer it disables itself, so
 * its OnGUI never draws. OnGUI then shows the server's addresses and player count each frame, and
 * the button calls StopMyServer to unregister from the master server and disconnect.
 */
using UnityEngine;

[System.Serializable]
public class DedicatedMenu : MonoBehaviour
{
	//myStuff
	public GUISkin mySkin;
	
	public float layoutX;
	public float layoutY;
	public float layoutW;
	public float layoutH;
	
	public LayerMask noRenderCulling;
	public PlayerSpawn myPlayerSpawn;
	public ChatBox myChat;
	public InGameMenu myMenu;
	public Camera myCamera;
	public Light mySun;
	
	private float capFps;
	
	
	
	//Initialization
	public DedicatedMenu()
	{
		capFps = 30.0f;
	}
	
	public void OnLevelWasLoaded()
	{
		if(Network.isServer == true && ConnectMenu.isDedicated == true)
		{
			Debug.Log("Dedicated server running.");
			
			myMenu.enabled = false;
			myPlayerSpawn.enabled = false;
			mySun.enabled = false;
			// The layers come from the inspector; the camera is also disabled below, so nothing is
			// drawn by it either way.
			myCamera.cullingMask = noRenderCulling;
			
			AudioListener.pause = true;
			AudioListener.volume = 0;
			myCamera.clearFlags = CameraClearFlags.Depth;
			myCamera.GetComponent<PlayerCamera>().enabled = false;
			myCamera.enabled = false;
			
			//Set server as low graphics
			QualitySettings.SetQualityLevel(0, true);
			
			Resolution[] myResolution = Screen.resolutions;
			
			// Uses the first entry of Screen.resolutions, windowed; the button position below is
			// derived from the same entry.
			Screen.SetResolution(myResolution[0].width, myResolution[0].height, false);
			// Integer division: a 640x480 entry gives layoutX = 320 - 96 = 224 and layoutY = 160,
			// centring the 192-wide button horizontally a third of the way down.
			layoutX = ((myResolution[0].width/2)-96);
			layoutY = myResolution[0].height/3;
			layoutW = 192;
			layoutH = 64;
			
			Application.targetFrameRate = 120;
		}
		else
			this.enabled = false;
	}
	
	public void OnGUI()
	{
		GUI.skin = mySkin;
		
		//Stop Server Button
		if(GUI.Button(new Rect(layoutX, layoutY, layoutW, layoutH), "Stop Server"))
			StopMyServer();
		
		//Top Left Screen - Description GUI
		GUILayout.BeginArea(new Rect(4, 4, 120, 300));
			GUILayout.BeginVertical();
				GUILayout.Label("Local IP: ", "LabelSmall");
				GUILayout.Label("Public IP: ", "LabelSmall");
				GUILayout.Label("Players: ", "LabelSmall");
			GUILayout.EndVertical();
		GUILayout.EndArea();
		
		//Top Left Screen - Everything else GUI
		GUILayout.BeginArea(new Rect(120, 4, 300, 300));
			GUILayout.BeginVertical();
				GUILayout.Label(Network.player.ipAddress, "LabelSmallWhiteLeft");
				GUILayout.Label(Network.player.externalIP + ":" + Network.player.externalPort, "LabelSmallWhiteLeft");
				// Connections hold only remote peers, so one is added for the server itself; three
				// connected clients show "4".
				GUILayout.Label((Network.connections.Length + 1).ToString(), "LabelSmallWhiteLeft");
			GUILayout.EndVertical();
		GUILayout.EndArea();
		
		//Other text
		GUI.Label(new Rect(4, 90, Screen.width, 24), "DEDICATED SERVER BETA.");
		GUI.Label(new Rect(4, 114, Screen.width, 24), "RESTART SERVER IF YOU HAVE ANY PROBLEMS.");
	}
	
	public void StopMyServer()
	{
		// -1 returns the frame rate to the platform default after the 120 cap set on load.
		Application.targetFrameRate= -1;
		MasterServer.UnregisterHost();
		Network.Disconnect (1000);
	}
}
