/*
 * Runs the in-game text chat and the server's chat commands over Unity's legacy networking. OnGUI
 * draws the recent lines and the input field, and a released Return key calls ToggleChat, which
 * either opens the field or sends its text and closes it. Chat lines reach every peer through the
 * SendChat RPC, which also restarts a five-second timer that hides the log through ChatInvisible.
 * Server-typed commands broadcast KickMyself, KickMyIP or ShowMyIP, and each client acts only when
 * the name or external IP matches its own.
 */
using UnityEngine;
using UnityScript.Lang;

public class ChatBox : MonoBehaviour {
	
	public GUISkin mySkin;
	public bool chatOpen;
	private string chatInput = string.Empty;
	private int maxChatLines = 8;
	private Array recentMessages = new Array();
	public string myPlayerName;
	public bool showChat = true;
	public InGameMenu myMenu;
	public PlayerSpawn myPlayerSpawn;
	public Event myEvent;
	
	public virtual void Awake () {
		// RPCs from this view go out in network group 4.
		networkView.group = 4;
		myPlayerName = PlayerPrefs.GetString("Player Name");
	}
	
	public virtual void Start () {
		// Every peer, including this one, gets a join line carrying the player's name and external
		// IP.
		networkView.RPC( "SendChat", RPCMode.All, myPlayerName + " (" + Network.player.externalIP + ") " + "has joined the game.", "SERVER" );
	}
	
	public virtual void OnGUI () {
		GUI.skin = mySkin;
		
		if( myMenu.showUI && showChat )
		{
			// The log area is the bottom 228 pixels with a 4-pixel margin, and the input field
			// sits over its lower 36 pixels.
			GUILayout.BeginArea( new Rect(4, Screen.height-228, Screen.width-8, 228) );
			foreach( string x in recentMessages ) GUILayout.Label(x, "ChatBox");
			GUILayout.EndArea();
		}
		
		if( chatOpen )
		{
			GUI.SetNextControlName("ChatInputField");
			// Input is capped at 128 characters, and line breaks are stripped so Return never ends
			// up in the text.
			chatInput = GUI.TextField( new Rect(4, Screen.height-36, Screen.width-8, 32), chatInput, 128, "ChatField" ).Replace("\n", string.Empty).Replace("\r", string.Empty);
			GUI.FocusControl("ChatInputField");
		}
		
		myEvent = Event.current;
		// Matching on KeyUp toggles once per key press, so Return opens the field and the next
		// Return submits it.
		if( myEvent.type == EventType.KeyUp && myEvent.keyCode == KeyCode.Return ) ToggleChat();
	}
	
	public virtual void  ToggleChat () {
		if( chatOpen )
		{
			// If a hide timer is still pending, the log stays visible until ChatInvisible runs.
			if( !IsInvoking("ChatInvisible") ) showChat = false;
			
			// Text starting with "/" is never broadcast; on a client it is simply dropped.
			if( chatInput.Length > 0 && !chatInput.StartsWith("/"))
			{
				networkView.RPC( "SendChat", RPCMode.All, chatInput, myPlayerName );
			}
			else if( Network.isServer )
			{
				if( chatInput.StartsWith("/kick ") )
				{
					// Removing 6 characters strips "/kick ", so "/kick Bob" targets "Bob".
					// "/kickip " cannot match here because its sixth character is "i", not a
					// space.
					string myKickName = chatInput.Remove(0, 6);
					networkView.RPC( "SendChat", RPCMode.All, myKickName + " is being kicked.", "SERVER" );
					Debug.Log("Kicking players named " + myKickName );
					networkView.RPC( "KickMyself", RPCMode.All, myKickName );
				}

				else if( chatInput.StartsWith("/showip ") )
				{
					// Removing 8 characters strips "/showip " and leaves only the name.
					string myShowIPName = chatInput.Remove(0, 8);
					Debug.Log("Showing IP for " + myShowIPName );
					networkView.RPC( "ShowMyIP", RPCMode.All, myShowIPName );
				}

				else if( chatInput.StartsWith("/kickip ") )
				{
					string myKickIP = chatInput.Remove(0, 8);
					networkView.RPC( "SendChat", RPCMode.All, myKickIP + " is being kicked.", "SERVER" );
					Debug.Log("Kicking player with IP " + myKickIP );
					networkView.RPC( "KickMyIP", RPCMode.All, myKickIP );
				}
			}
			
			chatOpen = false;
		}
		else
		{
			showChat = true;
			chatOpen = true;
		}
		// Input is cleared on both opening and closing, so the field always opens empty.
		chatInput = string.Empty;
	}
	
	[RPC]
	public virtual void SendChat ( string chatInput, string myPlayerName ) {
		CancelInvoke("ChatInvisible");
		showChat = true;
		Invoke("ChatInvisible", 5);
		
		recentMessages.Add( myPlayerName + ": " + chatInput );
		// The log holds at most maxChatLines; with 8, adding a ninth line shifts out the oldest.
		if( recentMessages.length > maxChatLines ) recentMessages.Shift();
	}
	
	public virtual void ChatInvisible () {
		// An open input field keeps the log visible when the timer fires.
		if( !chatOpen ) showChat = false;
	}
	
	// Kicks and bans are obeyed only when they come from the server, the client's only connection.
	[RPC]
	public virtual void KickMyself ( string myKickName, NetworkMessageInfo info ) {
		// Every client whose name matches is removed, so duplicate names are kicked together. The
		// player and the LevelLoad-tagged object are destroyed before disconnecting with a 500 ms
		// timeout.
		if( myPlayerName == myKickName && !Network.isServer && info.sender == Network.connections[0] )
		{
			myMenu.RespawnStaticVehicle();
			myPlayerSpawn.DestroyMyPlayer();

			Destroy(GameObject.FindWithTag("LevelLoad"));
			Network.Disconnect(500);
		}
	}
	
	[RPC]
	public virtual void KickMyIP ( string myKickIP, NetworkMessageInfo info ) {
		if( Network.player.externalIP == myKickIP && !Network.isServer && info.sender == Network.connections[0] )
		{
			myMenu.RespawnStaticVehicle();
			myPlayerSpawn.DestroyMyPlayer();
			
			Destroy(GameObject.FindWithTag("LevelLoad"));
			Network.Disconnect(500);
		}
	}

	[RPC]
	public virtual void ShowMyIP ( string myShowIPName ) {
		if( myPlayerName == myShowIPName && !Network.isServer )
		{
			// The reply goes only to the server, so only the server's log shows the IP.
			networkView.RPC( "SendChat", RPCMode.Server, myShowIPName + " IP: " + Network.player.externalIP, "SERVER" );
		}
	}

	[RPC]
	public virtual void BanMyself ( string myBanIPString, NetworkMessageInfo info ) {
		// Same removal as KickMyIP, matched on the external IP.
		if( Network.player.externalIP == myBanIPString && !Network.isServer && info.sender == Network.connections[0] )
		{
			myMenu.RespawnStaticVehicle();
			myPlayerSpawn.DestroyMyPlayer();
			
			Destroy(GameObject.FindWithTag("LevelLoad"));
			Network.Disconnect(500);
		}
	}
}
