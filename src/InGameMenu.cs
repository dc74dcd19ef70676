/*
 * Runs the local player's in-game menus: character select, the Escape menu and the Tab info panel,
 * each shown while its flag (charSelectOpen, menuOpen, infoOpen) is set. Update reads input, flips
 * those flags, locks the cursor only while both menus are closed, and turns the local player's
 * combat components off while a menu is open and back on when it closes. OnGUI draws the open
 * panels using layoutVertical, which Update computes. A character button stores a selection index
 * on PlayerSpawn and calls SpawnMe, which starts PlayerSpawn's spawn coroutine unless the current
 * local player is the HeroMonster. The GameOver RPC freezes the local player, waits ten seconds,
 * and on the server clears buffered RPCs and loads the next level through LevelLoad.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class InGameMenu : MonoBehaviour
{
	public GUISkin mySkin;
	public bool showUI;
	int layoutVertical;
	public bool menuOpen;
	public bool infoOpen;
	public bool charSelectOpen;
	public PlayerSpawn myPlayerSpawn;
	PlayerType myPlayerType;
	
	public ServerClientFunctions myServerClient;
	
	public ChatBox myChat;
	
	public bool menuEnabled;
	
	public Array myPlayerArray;
	
	public float sliderVolume;
	public AudioListener myAudioListener;
	
	public DedicatedMenu								myDedicated;
	
	//Initialization
	public InGameMenu()
	{
		showUI = true;
		charSelectOpen = true;
		menuEnabled = true;
		myPlayerArray = new Array();
		sliderVolume = 1.0f;
	}
	
	public void OpenCharSelect()
	{
		charSelectOpen = true;
		menuOpen = false;
	}
	
	/// <summary>
	/// Called before every spawn, spectate and client disconnect; if the local player can exit a
	/// vehicle it is made to do so and PlayerSpawn's vehicle prefab is cleared.
	/// </summary>
	public void RespawnStaticVehicle()
	{
		if(myPlayerSpawn.myPlayer)
		{
			if(myPlayerSpawn.myPlayer.GetComponent<PlayerExitVehicle>())
			{
				myPlayerSpawn.myPlayer.GetComponent<PlayerExitVehicle>().ExitVehicle();
				myPlayerSpawn.playerVehiclePrefab = null;
			}
		}
	}
	
	public void Awake()
	{
		// Group 4 is one of the groups whose buffered RPCs GameOver removes on the server.
		networkView.group = 4;
		
		// On first run the default of 1.0 is written so the key exists from then on.
		if(PlayerPrefs.HasKey("Audio Volume"))
			sliderVolume = PlayerPrefs.GetFloat("Audio Volume");
		else
			PlayerPrefs.SetFloat("Audio Volume", 1.0f);
	}
	
	/// <summary>
	/// Every newly loaded level starts with the character select screen open.
	/// </summary>
	public void OnLevelWasLoaded()
	{
		charSelectOpen = true;
	}
	
	public void DisableCombat()
	{
		// Finds the local player by tag; with no such object nothing happens, and each combat
		// component is only touched if present.
		if(GameObject.FindWithTag("MyPlayer"))
		{
			GameObject myPlayer = GameObject.FindWithTag("MyPlayer");
			if(myPlayer.GetComponent<PlayerLauncher>())
				myPlayer.GetComponent<PlayerLauncher>().enabled = false;
			if(myPlayer.GetComponent<PlayerMeleeCombat>())
				myPlayer.GetComponent<PlayerMeleeCombat>().enabled = false;
		}
	}
	
	public void EnableCombat()
	{
		if(GameObject.FindWithTag("MyPlayer"))
		{
			GameObject myPlayer = GameObject.FindWithTag("MyPlayer");
			if(myPlayer.GetComponent<PlayerLauncher>())
				myPlayer.GetComponent<PlayerLauncher>().enabled = true;
			if(myPlayer.GetComponent<PlayerMeleeCombat>())
				myPlayer.GetComponent<PlayerMeleeCombat>().enabled = true;
		}
	}
	
	public void Update()
	{
		//Mouse Locking
		if(menuOpen == false && charSelectOpen == false)
			Screen.lockCursor = true;
		else
			Screen.lockCursor = false;
		
		// The cursor is visible exactly when it is not locked, i.e. whenever a menu is open.
		Screen.showCursor = !Screen.lockCursor;
		
		//Sound
		AudioListener.volume = sliderVolume;
		
		//Toggle UI
		if(Input.GetButtonDown("U"))
			showUI = !showUI;
		
		// GameOver clears menuEnabled, which stops Escape, Tab and K handling and all OnGUI
		// drawing; cursor locking, volume and the U toggle still run.
		if(menuEnabled)
		{
			// Centres the menus vertically, e.g. a 768-pixel screen gives 384 - 48 = 336.
			layoutVertical = (int)((Screen.height * 0.5f) - 48);
			
			//esc - open and closes menu
			if(Input.GetButtonDown("Escape"))
			{
				//Save volume
				PlayerPrefs.SetFloat("Audio Volume", sliderVolume);
				
				// Escape always closes character select and toggles the Escape menu, disabling
				// combat when it opens and enabling it when it closes.
				if(menuOpen == true)
				{
					menuOpen = false;
					charSelectOpen = false;
					EnableCombat();
				}
				else
				{
					menuOpen = true;
					charSelectOpen = false;
					DisableCombat();
				}
			}
			//Tab - open and closes menu
			if(Input.GetButtonDown("Tab"))
			{
				infoOpen = !infoOpen;
			}
	
			//Spawn - open and closes spawn screen
			if(Input.GetButtonDown("K"))
			{
				// K toggles character select; opening it also closes the Escape menu through
				// OpenCharSelect.
				if(charSelectOpen == true)
				{
					charSelectOpen = false;
					menuOpen = false;
					EnableCombat();
				}
				else
				{
					OpenCharSelect();
					DisableCombat();
				}
			}
		}
	}
	
	/// <summary>
	/// If the local player exists and is the HeroMonster, pressing a character only plays this
	/// object's sound; otherwise menus close, any vehicle is exited, and the spawn runs as a
	/// coroutine on PlayerSpawn, with the spectate camera on Camera.main turned off.
	/// </summary>
	public void SpawnMe()
	{
		if(GameObject.FindWithTag("MyPlayer"))
		{
			myPlayerType = (PlayerType)GameObject.FindWithTag("MyPlayer").GetComponent(typeof(PlayerType));
			if(myPlayerType.characterType != characterList.HeroMonster)
			{
				charSelectOpen = false;
				menuOpen = false;
				
				RespawnStaticVehicle();
				
				myPlayerSpawn.StartCoroutine(myPlayerSpawn.SpawnPlayer());
				Camera.main.GetComponent<SpectateCamera>().enabled = false;
			}
			else
				this.audio.Play();
		}
		
		else
		{
			charSelectOpen = false;
			menuOpen = false;
			
			RespawnStaticVehicle();
			
			myPlayerSpawn.StartCoroutine(myPlayerSpawn.SpawnPlayer());
			Camera.main.GetComponent<SpectateCamera>().enabled = false;
		}
	}
	
	/// <summary>
	/// Destroys the local player, hides the object tagged "Guideline" and enables the spectate
	/// camera; an object with that tag must exist.
	/// </summary>
	public void SpectateMe()
	{		
		charSelectOpen = false;
		menuOpen = false;
		
		RespawnStaticVehicle();
		myPlayerSpawn.DestroyMyPlayer();
		
		GameObject.FindWithTag("Guideline").renderer.enabled = false;
		Camera.main.GetComponent<SpectateCamera>().enabled = true;
	}
	
	public void OnGUI()
	{
		if(menuEnabled)
		{
			GUI.skin = mySkin;
			
			//Character Select
			if(charSelectOpen == true)
			{
				// A 400-wide area centred horizontally, e.g. x = 512 - 200 = 312 on a 1024-wide
				// screen.
				GUILayout.BeginArea(new Rect(((Screen.width * 0.5f) - 200), layoutVertical, 400, 600));
					
					if(myPlayerSpawn.isDemo == false)
					{
						GUILayout.BeginHorizontal();
							GUILayout.BeginVertical();
								if(GUILayout.Button("Soldier", "ButtonTeam1")) 
								{
									// Selection indices used here: 0 Omegalodon, 1 Enviro, 2
									// Soldier, 3 Police.
									myPlayerSpawn.mySelection = 2;
									SpawnMe();
								}
									
								if(GUILayout.Button("Police", "ButtonTeam1")) 
								{
									myPlayerSpawn.mySelection = 3;
									SpawnMe();
								}
							GUILayout.EndVertical();
							GUILayout.Space(16);
							GUILayout.BeginVertical();
								if(GUILayout.Button("Enviro", "ButtonTeam2")) 
								{
									myPlayerSpawn.mySelection = 1;
									SpawnMe();
								}
									
								// While an object tagged "Trudy" exists, the Omegalodon button
								// plays a sound instead of spawning selection 0.
								if(GameObject.FindWithTag("Trudy"))
								{
									if(GUILayout.Button("Omegalodon", "ButtonTeam2"))
										this.audio.Play();
								}
								else
								{
									if(GUILayout.Button("Omegalodon", "ButtonTeam2")) 
									{
										myPlayerSpawn.mySelection = 0;
										SpawnMe();
									}
								}
							GUILayout.EndVertical();
						GUILayout.EndHorizontal();
					}
					else
					{
						// In demo mode, Soldier and Omegalodon are drawn with the disabled style;
						// they play a sound and show "NOT IN DEMO".
						GUILayout.BeginHorizontal();
							GUILayout.BeginVertical();
								if(GUILayout.Button("Soldier", "ButtonDisabled")) 
								{
									this.audio.Play();
									myPlayerSpawn.demoLock.StartCoroutine(myPlayerSpawn.demoLock.LockText());
								}
								
								if(GUILayout.Button("Police", "ButtonTeam1")) 
								{
									myPlayerSpawn.mySelection = 3;
									SpawnMe();
								}
							GUILayout.EndVertical();
							GUILayout.Space(16);
							GUILayout.BeginVertical();
								if(GUILayout.Button("Enviro", "ButtonTeam2")) 
								{
									myPlayerSpawn.mySelection = 1;
									SpawnMe();
								}
									
								if(GUILayout.Button("Omegalodon", "ButtonDisabled"))
								{
									this.audio.Play();
									myPlayerSpawn.demoLock.StartCoroutine(myPlayerSpawn.demoLock.LockText());
								}
							GUILayout.EndVertical();
						GUILayout.EndHorizontal();
					}
					
					// Spectate applies the same HeroMonster check as SpawnMe before calling
					// SpectateMe.
					if(GUILayout.Button("Spectate", "ButtonWide")) 
					{
						if(GameObject.FindWithTag("MyPlayer"))
						{
							myPlayerType = (PlayerType)GameObject.FindWithTag("MyPlayer").GetComponent(typeof(PlayerType));
							if(myPlayerType.characterType != characterList.HeroMonster)
								SpectateMe();
							else
								this.audio.Play();
						}
						else
							SpectateMe();
					}
					
				GUILayout.EndArea();
			}
			
			//ESC Menu
			if(menuOpen == true)
			{
				GUILayout.BeginArea(new Rect(Screen.width * 0.5f - 96, layoutVertical, 192, 600));
				
				//GUI Menu
				if(GUILayout.Button("Resume")) 
				{
					PlayerPrefs.SetFloat("Audio Volume", sliderVolume);
					charSelectOpen = false;
					menuOpen = false;
					EnableCombat();
				}
				
				if(GUILayout.Button("Spawn")) 
				{
					charSelectOpen = true;
					menuOpen = false;
					DisableCombat();
				}
				
				if(Network.peerType == NetworkPeerType.Client)
				{
					if(GUILayout.Button("Disconnect")) 
					{
						// Announces the departure to all peers through the chat RPC before the
						// local player is removed and the connection closed.
						myChat.networkView.RPC("SendChat", RPCMode.All, myChat.myPlayerName + " has left the game.", "SERVER");
						
						RespawnStaticVehicle();
						myPlayerSpawn.DestroyMyPlayer();
						
						// LevelLoad survives scene loads, so it is destroyed explicitly before
						// leaving the session.
						Destroy(GameObject.FindWithTag("LevelLoad"));
						
						Network.Disconnect(200);
					}
				}
				else if(Network.peerType == NetworkPeerType.Server)
				{
					if(GUILayout.Button("Stop Server")) 
					{
						Destroy(GameObject.FindWithTag("LevelLoad"));
						Destroy(GameObject.FindWithTag("Chat"));
						
						MasterServer.UnregisterHost();
						Network.Disconnect(1000);
					}
				}
				
				//Volume
				sliderVolume = GUILayout.HorizontalSlider(sliderVolume, 0.0f, 1.0f);
				GUILayout.Label("Volume");
				
				//End GUI Menu
				GUILayout.EndArea();
			}
			
			//Top Left Screen - Description GUI
			if(infoOpen == true)
			{
				if(Network.peerType == NetworkPeerType.Client)
				{
					GUILayout.BeginArea(new Rect(4, 112, 120, 300));
						GUILayout.Label("Ping: ", "LabelSmall");
					GUILayout.EndArea();
					
					GUILayout.BeginArea(new Rect(120, 112, 300, 300));
						// On a client the first connection is the server, so this is the ping to
						// the server.
						GUILayout.Label(Network.GetAveragePing(Network.connections[0]).ToString(), "LabelSmallWhiteLeft");
					GUILayout.EndArea();
				}
				else if(Network.isServer)
				{
					GUILayout.BeginArea(new Rect(4, 112, 120, 300));
						GUILayout.BeginVertical();
							GUILayout.Label("Local IP: ", "LabelSmall");
							GUILayout.Label("Public IP: ", "LabelSmall");
							GUILayout.Label("Players: ", "LabelSmall");
						GUILayout.EndVertical();
					GUILayout.EndArea();

					GUILayout.BeginArea(new Rect(120, 112, 300, 300));
						GUILayout.BeginVertical();
							GUILayout.Label(Network.player.ipAddress, "LabelSmallWhiteLeft");
							GUILayout.Label(Network.player.externalIP + ":" + Network.player.externalPort, "LabelSmallWhiteLeft");
							GUILayout.Label((Network.connections.Length + 1).ToString(), "LabelSmallWhiteLeft");
						GUILayout.EndVertical();
					GUILayout.EndArea();
				}
			}
		}
	}
	
	/// <summary>
	/// Runs on every peer: freezes the local player's scripts and movement, waits ten seconds, then
	/// only the server moves everyone to the next level.
	/// </summary>
	[RPC]
	public IEnumerator GameOver()
	{
		menuEnabled = false;
		GetComponent<PlayerSpawn>().enabled = false;
		if(GameObject.FindWithTag("MyPlayer"))
		{
			GameObject myPlayer = GameObject.FindWithTag("MyPlayer");
			
			//Disable Script
			myPlayer.GetComponent<PlayerSerialized>().enabled = false;
			myPlayer.GetComponent<PlayerUI>().enabled = false;
			
			//Stop player from moving
			myPlayer.GetComponent<PlayerMovement>().movementType = movementList.None;
			
			if(myPlayer.GetComponent<PlayerEnterVehicle>())
				myPlayer.GetComponent<PlayerEnterVehicle>().enabled = false;
			if(myPlayer.GetComponent<PlayerExitVehicle>())
				myPlayer.GetComponent<PlayerExitVehicle>().enabled = false;
						
			if(myPlayer.GetComponent<PlayerMeleeCombat>())
				myPlayer.GetComponent<PlayerMeleeCombat>().enabled = false;
			
			if(myPlayer.GetComponent<PlayerLauncher>())
				myPlayer.GetComponent<PlayerLauncher>().enabled = false;
		}			
		
		yield return new WaitForSeconds(10);
		
		if(Network.isServer)
		{
			// Removes buffered RPCs in groups 0 to 5, covering this menu's group 4 and LevelLoad's
			// group 5, so peers joining later do not replay calls from the finished round.
			Network.RemoveRPCsInGroup(0);
			Network.RemoveRPCsInGroup(1);
			Network.RemoveRPCsInGroup(2);
			Network.RemoveRPCsInGroup(3);
			Network.RemoveRPCsInGroup(4);
			Network.RemoveRPCsInGroup(5);
			
			LevelLoad myLevelLoad = (LevelLoad)GameObject.FindWithTag("LevelLoad").GetComponent(typeof(LevelLoad));
			// The level prefix goes up by one, e.g. 3 becomes 4, so messages tagged with the old
			// level's prefix are set apart from the new one.
			myLevelLoad.LoadLevelNow(myLevelLoad.levelPrefix + 1);
		}
	}
}
