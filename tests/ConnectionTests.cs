/*
 * Loads the "gameworld" level through the test host in server, dedicated-server and client roles,
 * and checks how the menus, the version check, a level reload and a leaving player tear down or
 * rebuild objects and network state.
 */
using UnityEngine;
using Xunit;

public class ConnectionTests : SceneTest {
	/// <summary>
	/// Registers the levels, loads "gameworld", steps twice, and returns the MasterSpawn object
	/// that the tests read the menus and network view from.
	/// </summary>
	static GameObject World () {
		Levels.Register();
		Application.LoadLevel("gameworld");
		Host.Step();
		Host.Step();
		return GameObject.FindWithTag("MasterSpawn");
	}

	[Fact]
	public void StopServerOnADedicatedServerQuitsAfterItsScreenSwitchedRenderingOff () {
		// Set before the world loads, so the DedicatedMenu that comes up runs in dedicated mode.
		ConnectMenu.isDedicated = true;
		Network.InitializeServer(8, 25000, false);
		DedicatedMenu menu = World().GetComponent<DedicatedMenu>();
		Assert.True(Shows("DEDICATED SERVER BETA.") && AudioListener.pause);
		// On a dedicated server the camera, the menu and the player spawn must all be off.
		Assert.False(menu.myCamera.enabled || menu.myMenu.enabled || menu.myPlayerSpawn.enabled);
		Host.Click("Stop Server");
		Host.Step();
		Assert.True(Host.quitting && !Network.isServer);
	}

	[Fact]
	public void OffADedicatedServerDedicatedMenuSwitchesItselfOffAndStopServerGoesToTheMenu () {
		Network.InitializeServer(8, 25000, false);
		DedicatedMenu menu = World().GetComponent<DedicatedMenu>();
		// Without isDedicated, the menu turns itself off and shows no banner, while the camera
		// stays on.
		Assert.False(menu.enabled || Shows("DEDICATED SERVER BETA."));
		Assert.True(menu.myCamera.enabled);
		// Unlike the dedicated case, Escape and a step come before Stop Server is clicked.
		Host.Press("Escape");
		Host.Step();
		Host.Click("Stop Server");
		Host.Step();
		Assert.False(Host.quitting || Network.isServer);
		// Back at the menu: a PlayerInfo object exists and no LevelLoad object is left.
		Assert.True(GameObject.FindWithTag("PlayerInfo") && !GameObject.FindWithTag("LevelLoad"));
	}

	[Fact]
	public void AClientWhoseGameVersionDiffersFromTheServersLeavesForTheMenu () {
		PlayerPrefs.SetString("Game Version", "0.9");
		GameObject master = World();
		Network.Connect("127.0.0.1", 25000);
		Assert.Equal(500, Network.minimumAllocatableViewIDs);
		// The stored version is "0.9", so "0.9" keeps the client connected, while "1.0" differs
		// and, after a step, disconnects it, brings up PlayerInfo and destroys the master object.
		master.networkView.RPC("CheckPlayerVersion", RPCMode.All, "0.9");
		Assert.True(Network.isClient);
		master.networkView.RPC("CheckPlayerVersion", RPCMode.All, "1.0");
		Host.Step();
		Assert.False(Network.isClient);
		Assert.True(GameObject.FindWithTag("PlayerInfo") && master == null);
	}

	[Fact]
	public void LevelLoadReloadsTheWorldUnderTheNextPrefixAndKeepsItself () {
		Network.InitializeServer(8, 25000, false);
		GameObject master = World();
		LevelLoad load = GameObject.FindWithTag("LevelLoad").GetComponent<LevelLoad>();
		// The message queue stops at once and runs again two steps later, when the old world is
		// gone and levelPrefix is 1.
		load.LoadLevelNow(1);
		Assert.False(Network.isMessageQueueRunning);
		Host.Step();
		Host.Step();
		Assert.True(master == null && Network.isMessageQueueRunning && load.levelPrefix == 1);
		// Assert.Single returns the one LevelLoad object, which must be the original one rather
		// than a copy from the reload.
		Assert.Equal(load.gameObject, Assert.Single(GameObject.FindGameObjectsWithTag("LevelLoad")));
	}

	[Fact]
	public void ALeaversObjectsAndBufferedCallsAreRemoved () {
		Network.InitializeServer(8, 25000, false);
		Make("Server", Vector3.zero, typeof(NetworkView), typeof(ServerClientFunctions));
		GameObject prefab = Make("Car", Vector3.zero, typeof(NetworkView), typeof(PlayerStats));
		prefab.active = false;
		// Join adds a second player, so the two cars below have different owners.
		NetworkPlayer server = Network.player, guest = Host.Join();
		System.Func<NetworkPlayer, GameObject> spawn = owner => {
			// A player's calls, as they reach the server.
			Network.player = owner;
			// Each spawn adds one buffered RPC, giving 2; once the guest leaves and a step passes,
			// only the guest's car and buffered call go, leaving 1.
			GameObject car = (GameObject)Network.Instantiate(prefab, Vector3.zero, Quaternion.identity, 0);
			car.networkView.RPC("SetPlayerHealth", RPCMode.AllBuffered, 5, 5);
			return car;
		};
		GameObject guestCar = spawn(guest), serverCar = spawn(server);
		Assert.Equal(2, Host.bufferedCalls);
		Host.Leave(guest);
		Host.Step();
		Assert.True(guestCar == null && serverCar != null);
		Assert.Equal(1, Host.bufferedCalls);
	}
}
