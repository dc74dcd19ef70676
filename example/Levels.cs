// The start plays Unity's part: these builders make the objects of the two levels, as the scenes would.
using System;
using UnityEngine;

public static class Levels {
	/// <summary>
	/// Maps each level name to its builder, and must run first: Application.LoadLevel logs an error
	/// and loads nothing for a name it can't find.
	/// </summary>
	public static void Register () {
		Host.RegisterLevel("gameworld", GameWorld);
		Host.RegisterLevel("menu", Menu);
	}

	/// <summary>
	/// Sets the tag, then the parent, then adds each component in the given order; a null parent
	/// gives a root object, which the next level load destroys unless it is kept.
	/// </summary>
	static GameObject Make (string name, string tag, Transform parent, params Type[] components) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	// A prefab is kept inactive: it never runs, and its clones are active.
	static GameObject Prefab (string name, string tag, params Type[] components) {
		GameObject prefab = Make(name, tag, null, components);
		prefab.active = false;
		return prefab;
	}

	static GameObject Character (string name, characterList type, int health) {
		// Every character gets the same components and the MyPlayer tag; only the character type
		// and starting health differ.
		GameObject prefab = Prefab(name, "MyPlayer", typeof(NetworkView), typeof(PlayerStats), typeof(PlayerType), typeof(PlayerSerialized), typeof(PlayerUI), typeof(PlayerMovement), typeof(PlayerMeleeCombat));
		prefab.GetComponent<PlayerType>().characterType = type;
		prefab.GetComponent<PlayerStats>().playerHealth = health;
		return prefab;
	}

	static GameObject Destructible (string name, destructionList type, Vector3 position, int health) {
		GameObject go = Make(name, "Untagged", null, typeof(NetworkView), typeof(BoxCollider), typeof(Rigidbody), typeof(Renderer), typeof(Destruction));
		go.transform.position = position;
		go.rigidbody.isKinematic = true;
		Destruction destruction = go.GetComponent<Destruction>();
		destruction.destructionType = type;
		destruction.health = health;
		return destruction.gameObject;
	}

	public static void GameWorld () {
		// Made only when no LevelLoad object is found, so one that outlived an earlier load is not
		// doubled.
		if (!GameObject.FindWithTag("LevelLoad")) Make("LevelLoad", "LevelLoad", null, typeof(NetworkView), typeof(LevelLoad));

		GameObject world = Make("World", "World", null, typeof(NetworkView), typeof(TimeOfDay));
		TimeOfDay timeOfDay = world.GetComponent<TimeOfDay>();
		// The sun and sky are children of World, so destroying World takes them with it.
		timeOfDay.sun = Make("Sun", "Untagged", world.transform, typeof(Light)).transform;
		timeOfDay.skyBox = Make("Sky", "Untagged", world.transform, typeof(Renderer)).transform;

		GameObject cameraObject = Make("Main Camera", "MainCamera", null, typeof(Camera), typeof(AudioListener), typeof(PlayerCamera), typeof(SpectateCamera), typeof(LayerCull), typeof(BloomAndLensFlares));
		cameraObject.GetComponent<BloomAndLensFlares>().enabled = false;
		// A single camera spawn: an empty root object at the origin.
		cameraObject.GetComponent<PlayerCamera>().cameraSpawns = new[] { Make("Camera Spawn", "Untagged", null).transform };
		cameraObject.transform.position = new Vector3(0, 20, -30);

		Make("Guideline", "Guideline", null, typeof(Renderer));

		// MasterSpawn is the hub that PlayerStats.Die and PlayerExitVehicle find by tag; its
		// components reach one another through the fields set below.
		GameObject master = Make("MasterSpawn", "MasterSpawn", null, typeof(NetworkView), typeof(AudioSource), typeof(DemoLockText), typeof(PlayerSpawn), typeof(InGameMenu), typeof(ScoreBoard),
			typeof(TimeOut_GameOver), typeof(Nuke_GameOver), typeof(MonsterDeath_GameOver), typeof(ServerClientFunctions), typeof(DedicatedMenu));
		GameObject chat = Make("Chat", "Chat", null, typeof(NetworkView), typeof(ChatBox));
		PlayerSpawn spawn = master.GetComponent<PlayerSpawn>();
		InGameMenu menu = master.GetComponent<InGameMenu>();
		ChatBox chatBox = chat.GetComponent<ChatBox>();
		ScoreBoard scoreBoard = master.GetComponent<ScoreBoard>();
		DedicatedMenu dedicated = master.GetComponent<DedicatedMenu>();
		// The three game-over components start disabled, so Engine gives them no Update until
		// something enables them.
		master.GetComponent<TimeOut_GameOver>().enabled = false;
		master.GetComponent<Nuke_GameOver>().enabled = false;
		master.GetComponent<MonsterDeath_GameOver>().enabled = false;
		master.audio.clip = (AudioClip)Resources.Load("Dialogue/Silence", typeof(AudioClip));
		// The cross references are all set inside the builder, so they are in place before any
		// Awake or Start of these objects runs.
		scoreBoard.myTimeOfDay = timeOfDay;
		// A short match.
		scoreBoard.countdownTotalTime = 30;
		menu.myPlayerSpawn = spawn;
		menu.myChat = chatBox;
		menu.myServerClient = master.GetComponent<ServerClientFunctions>();
		menu.myDedicated = dedicated;
		chatBox.myMenu = menu;
		chatBox.myPlayerSpawn = spawn;
		dedicated.myPlayerSpawn = spawn;
		dedicated.myChat = chatBox;
		dedicated.myMenu = menu;
		dedicated.myCamera = cameraObject.camera;
		dedicated.mySun = timeOfDay.sun.light;
		spawn.demoLock = master.GetComponent<DemoLockText>();
		spawn.myMenu = menu;
		spawn.spawnTimer = 3;
		spawn.myCharacterHealth = 100;

		// The monster starts with 1000 health, against 100 for each human character.
		GameObject monster = Character("Monster", characterList.HeroMonster, 1000);
		Make("Trudy", "Trudy", monster.transform);
		TrudyResponses responses = monster.AddComponent<TrudyResponses>();
		responses.mySpeaker = monster.AddComponent<AudioSource>();
		// All five lists share one array holding one clip, so SendResponse always draws
		// Random.Range(0, 1), which is 0, and each line plays the Silence clip.
		responses.treeCrushClips = responses.takeDamageClips = responses.playerDestroyClips = responses.nightfallClips = responses.buildingDestroyClips = new[] { master.audio.clip };
		// The order follows characterList, from HeroMonster at 0 to Police at 3, and
		// spawnParentList[i] below holds the spawns for characterList[i].
		spawn.characterList = new[] { monster, Character("Enviro", characterList.Enviro, 100), Character("Soldier", characterList.Soldier, 100), Character("Police", characterList.Police, 100) };
		spawn.spawnParentList = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			spawn.spawnParentList[i] = Make("Spawns " + spawn.characterList[i].name, "Untagged", null);
			// Three points per character at x = i*100 and z = j*10; Soldier (i = 2) gets
			// (200,0,0), (200,0,10) and (200,0,20).
			for (int j = 0; j < 3; j++) Make("Spawn Point", "Untagged", spawn.spawnParentList[i].transform, typeof(Renderer), typeof(SpawnPoint)).transform.position = new Vector3(i * 100, 0, j * 10);
		}

		Destructible("Tower", destructionList.Smash, new Vector3(50, 5, 50), 25);
		Destructible("Kiosk", destructionList.Respawnable, new Vector3(-50, 1, 20), 10);
	}

	public static void Menu () {
		Make("Menu", "Untagged", null, typeof(Credits), typeof(News), typeof(SimpleWebList));
		// Like LevelLoad, made only if none exists, so coming back to the menu keeps a single
		// PlayerInfo.
		if (!GameObject.FindWithTag("PlayerInfo")) Make("Player Info", "PlayerInfo", null, typeof(PlayerInfo));
	}
}
