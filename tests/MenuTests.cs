/*
 * Exercises the character menu and PlayerSpawn on a hosted game world. It covers countdown spawns,
 * demo-locked characters, the escape menu's volume slider, spawn point rolls, the single-monster
 * rule, and swapping between a character and a vehicle. World registers the levels, starts the
 * server, loads the game world and steps twice before returning the master spawn's PlayerSpawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	static PlayerSpawn World () {
		Levels.Register();
		Network.InitializeServer(8, 25000, false);
		Application.LoadLevel("gameworld");
		Host.Step();
		Host.Step();
		return GameObject.FindWithTag("MasterSpawn").GetComponent<PlayerSpawn>();
	}

	[Fact]
	public void ClickingPoliceSpawnsAnOfficerAtAPoliceSpawnPointAfterTheCountdown () {
		World();
		Host.Click("Police");
		Host.Step();
		Host.Step();
		// Two steps after the click the countdown shows 3 and the cursor is locked. Three seconds
		// later the officer exists at an x between 297 and 303.
		Assert.True(Shows("3") && Screen.lockCursor);
		Host.Run(3);
		GameObject player = GameObject.FindWithTag("MyPlayer");
		Assert.Equal("Police(Clone)", player.name);
		Assert.InRange(player.transform.position.x, 297, 303);
	}

	[Fact]
	public void DemoLockedCharactersShowNotInDemoAndNeverSpawn () {
		PlayerSpawn spawn = World();
		foreach (string locked in new[] { "Soldier", "Omegalodon" }) {
			// Each locked button uses the disabled style. Clicking it shows the notice for about a
			// second, and no player is spawned even once the countdown time has passed.
			Assert.Contains(Host.screen, item => item.text == locked && item.style == "ButtonDisabled");
			Host.Click(locked);
			Host.Step();
			Host.Step();
			Assert.True(Shows("NOT IN"));
			Host.Run(1);
			Assert.False(Shows("NOT IN"));
		}
		Host.Run(3);
		Assert.True(GameObject.FindWithTag("MyPlayer") == null);
		Assert.True(ConnectMenu.isDemo && spawn.isDemo);
	}

	[Fact]
	public void EscapeOpensTheServerMenuAndSavesTheVolumeForTheNextLevel () {
		World();
		// Join adds a second peer, which the menu counts as 2 under "Players: ".
		Host.Join();
		Host.Press("Escape");
		Host.Press("Tab");
		Host.Step();
		// As host the menu offers Stop Server but not Disconnect.
		Assert.True(Shows("Resume") && Shows("Stop Server") && !Shows("Disconnect") && Shows("Players: ") && Shows("2"));
		Host.Slide(0.3f);
		Host.Step();
		Host.Click("Resume");
		Host.Step();
		// Reloading the world checks that the 0.3 slider value has carried over to the new
		// InGameMenu.
		Application.LoadLevel("gameworld");
		Host.Step();
		Assert.Equal(0.3f, GameObject.FindWithTag("MasterSpawn").GetComponent<InGameMenu>().sliderVolume);
	}

	[Fact]
	public void PlayerSpawnRollsEverySpawnPointAndLetsInOnlyOneMonster () {
		PlayerSpawn spawn = World();
		// With the timer at 0, each SpawnPlayer finishes within one step. The z position divided
		// by 10 and rounded names the spawn point used, and 30 rolls must hit all of 0, 1 and 2.
		spawn.spawnTimer = 0;
		spawn.mySelection = 3;
		var rolls = new System.Collections.Generic.HashSet<float>();
		for (int i = 0; i < 30; i++) {
			spawn.StartCoroutine(spawn.SpawnPlayer());
			Host.Step();
			rolls.Add(Mathf.Round(spawn.myPlayer.transform.position.z / 10));
		}
		Assert.Equal(new float[] { 0, 1, 2 }, rolls.OrderBy(z => z));
		// Another peer's monster already holds Trudy.
		Object.Instantiate(spawn.characterList[0]);
		// Choosing Trudy while one already exists leaves myPlayer null, reopens character select
		// and keeps a single Trudy.
		spawn.mySelection = 0;
		spawn.myMenu.charSelectOpen = false;
		spawn.StartCoroutine(spawn.SpawnPlayer());
		Host.Step();
		Assert.True(spawn.myPlayer == null && spawn.myMenu.charSelectOpen);
		Assert.Single(GameObject.FindGameObjectsWithTag("Trudy"));
	}

	[Fact]
	public void LeavingAVehicleBringsBackTheParkedOneAndRespawnsTheCharacterThere () {
		PlayerSpawn spawn = World();
		// The parked tank is the static vehicle hidden while it is driven. The inactive tank
		// object is the prefab spawned for the driver.
		GameObject kiosk = Make("Parked Tank", Vector3.one, typeof(NetworkView), typeof(Rigidbody), typeof(Renderer), typeof(Destruction));
		GameObject tank = Make("Tank", Vector3.zero, typeof(NetworkView), typeof(Rigidbody), typeof(PlayerStats), typeof(PlayerExitVehicle));
		tank.active = false;
		tank.rigidbody.useGravity = false;
		spawn.mySelection = 3;
		spawn.StartCoroutine(spawn.SpawnPlayer());
		// The 3 s countdown is waited out so that the police character exists first.
		Host.Run(3.1f);
		GameObject police = spawn.myPlayer;
		spawn.playerVehiclePrefab = tank;
		spawn.staticVehicle = kiosk;
		kiosk.networkView.RPC("RespawnDisable", RPCMode.AllBuffered);
		// Entering passes 7 as health, and the spawned vehicle must carry that value.
		spawn.SpawnPlayerVehicleEnter(kiosk.transform.position, Quaternion.identity, 7, 5, Vector3.forward, Vector3.zero);
		Host.Step();
		GameObject vehicle = spawn.myPlayer;
		Assert.True(police == null && !kiosk.renderer.enabled);
		Assert.Equal(7, vehicle.GetComponent<PlayerStats>().playerHealth);
		// RespawnStaticVehicle puts the character at the vehicle's position at once. One step
		// later the vehicle is gone, the parked tank shows again, the prefab field is cleared, and
		// the police is back at full health of 100.
		spawn.myMenu.RespawnStaticVehicle();
		Assert.Equal(vehicle.transform.position, spawn.myPlayer.transform.position);
		Host.Step();
		Assert.True(vehicle == null && kiosk.renderer.enabled && spawn.playerVehiclePrefab == null);
		Assert.Equal("Police(Clone)", spawn.myPlayer.name);
		Assert.Equal(100, spawn.myPlayer.GetComponent<PlayerStats>().playerHealth);
	}
}
