/*
 * Drives the chat box in a loaded game world, as server or as client, by pressing keys and typing
 * through Host, and checks which lines Shows finds on screen. World chooses the peer type before
 * the level loads, then steps two frames before it looks up the chat by its tag.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ChatTests : SceneTest {
	static ChatBox World (bool server) {
		PlayerPrefs.SetString("Player Name", "Bob");
		Levels.Register();
		if (server) Network.InitializeServer(8, 25000, false);
		else Network.Connect("127.0.0.1", 25000);
		Application.LoadLevel("gameworld");
		Host.Step();
		Host.Step();
		return GameObject.FindWithTag("Chat").GetComponent<ChatBox>();
	}

	// Enter opens the chat, the text is typed, and Enter sends it.
	static void Say (string text) {
		Host.PressKey(KeyCode.Return);
		Host.Step();
		Host.Type(text);
		Host.PressKey(KeyCode.Return);
		Host.Step();
		Host.Step();
	}

	[Fact]
	public void EnterOpensTheChatAndSendsALineThatHidesAfterFiveSeconds () {
		World(true);
		Assert.True(Shows("SERVER: Bob (127.0.0.1) has joined the game."));
		Say("hello");
		Assert.True(Shows("Bob: hello"));
		Host.Run(5);
		Assert.False(Shows("Bob: hello"));
	}

	[Fact]
	public void ServerCommandsNeverKickTheServerAndTheChatKeepsEightLines () {
		World(true);
		Say("/kick Bob");
		Say("/kickip 127.0.0.1");
		Say("/showip Bob");
		Assert.True(Shows("SERVER: Bob is being kicked.") && Shows("SERVER: 127.0.0.1 is being kicked."));
		Assert.False(Shows("Bob: /showip Bob"));
		Assert.True(Network.isServer);
		for (int i = 0; i < 8; i++) Say("line " + i);
		Assert.Equal(8, Host.screen.FindAll(item => item.style == "ChatBox").Count);
		Assert.True(Shows("Bob: line 0") && !Shows("SERVER: 127.0.0.1 is being kicked."));
	}

	[Fact]
	public void AClientIgnoresTypedCommandsReportsItsIpAndLeavesWhenKickedByName () {
		ChatBox chat = World(false);
		Say("/kick Bob");
		Assert.False(Shows("SERVER: Bob is being kicked."));
		TextWriter console = Console.Out, log = new StringWriter();
		// The console is captured around the call because, on a client, the RPC that reaches the
		// server is only written by Debug.Log. The console is restored before the assertion.
		Console.SetOut(log);
		chat.networkView.RPC("ShowMyIP", RPCMode.All, "Bob");
		Console.SetOut(console);
		Assert.Contains("RPC SendChat sent to the server", log.ToString());
		// A kick for an IP or a name that is not this client's leaves it connected.
		Host.ReceiveRPC(chat.networkView, "KickMyIP", "10.0.0.9");
		Host.ReceiveRPC(chat.networkView, "KickMyself", "Ann");
		// A kick that does not come from the server is not obeyed.
		chat.networkView.RPC("KickMyself", RPCMode.All, "Bob");
		Assert.True(Network.isClient);
		// Only a kick for its own name, received from another peer, disconnects the client.
		Host.ReceiveRPC(chat.networkView, "KickMyself", "Bob");
		Assert.False(Network.isClient);
	}
}
