/*
 * Builds small scenes of damage components (attack boxes, destructions, players, crashes, water,
 * trains, pylons and spawners), steps Host, and checks health, removed objects and spawned copies.
 * Off and Dest build objects inactive so their fields are set before they wake. Player gives each
 * player inactive placeholder prefabs, and Count then finds the copies that were spawned by their
 * tag.
 */
using UnityEngine;
using Xunit;

public class DamageTests : SceneTest {
	/// <summary>
	/// Every test runs as the server, so RPCMode.All calls run on this peer rather than failing for
	/// want of a connection.
	/// </summary>
	public DamageTests () { Network.InitializeServer(8, 25000, false); }

	/// <summary>
	/// An AttackBox at the given point with the given damage; gravity is off so it does not fall
	/// away before the hit is checked.
	/// </summary>
	static AttackBox Hit (Vector3 at, float damage) {
		AttackBox box = (AttackBox)Make("AttackBox", at, typeof(BoxCollider), typeof(Rigidbody), typeof(AttackBox)).GetComponent(typeof(AttackBox));
		box.rigidbody.useGravity = false;
		box.damage = damage;
		return box;
	}

	[Fact]
	public void AttackBoxHitsWearDownADestructionUntilItIsSmashed () {
		Destruction target = null;
		Load(() => {
			target = (Destruction)Make("Tower", Vector3.zero, typeof(NetworkView), typeof(BoxCollider), typeof(Renderer), typeof(Destruction)).GetComponent(typeof(Destruction));
			target.destructionType = destructionList.Smash;
			target.health = 10;
		});
		for (int i = 0; i < 3; i++) {
			Hit(Vector3.zero, 2.5f);
			Host.Step();
		}
		// Each hit is truncated after subtracting: 10, 7, 4, 1.
		Assert.Equal(1, target.health);
		Hit(Vector3.zero, 2.5f);
		Host.Step();
		// The fourth hit takes 1 to 0, and the Smash destruction is removed in the same step.
		Assert.Equal(0, target.health);
		Assert.True(target == null);
	}

	// Inactive: set fields, then activate it to wake it; left inactive, it is a prefab.
	static GameObject Off (string tag, params System.Type[] types) {
		GameObject go = new GameObject(tag);
		go.tag = tag;
		go.active = false;
		foreach (System.Type type in types) go.AddComponent(type);
		return go;
	}

	static int Count (string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	static Destruction Dest (destructionList type, int health) {
		Destruction d = Off("D", typeof(NetworkView), typeof(BoxCollider), typeof(Rigidbody), typeof(Renderer), typeof(Destruction)).GetComponent<Destruction>();
		d.destructionType = type;
		d.health = health;
		// Kinematic, so the destruction is not moved by the attack boxes' rigidbodies.
		d.rigidbody.isKinematic = true;
		d.gameObject.active = true;
		return d;
	}

	static PlayerStats Player (Vector3 at, characterList type, int health) {
		PlayerStats p = Make("Player", at, typeof(NetworkView), typeof(BoxCollider), typeof(PlayerType), typeof(PlayerStats)).GetComponent<PlayerStats>();
		p.GetComponent<PlayerType>().characterType = type;
		p.playerHealth = health;
		// Inactive placeholders: each hit, death or splash copy a player spawns is counted by
		// these tags.
		p.hitPrefab = Off("Hit");
		p.debrisPrefab = Off("Debris");
		p.splashPrefab = Off("Splash");
		return p;
	}

	// The example's world: its MasterSpawn takes a dead player back to the character select.
	static InGameMenu World () {
		Load(Levels.GameWorld);
		InGameMenu menu = GameObject.FindWithTag("MasterSpawn").GetComponent<InGameMenu>();
		// Closed, so the later checks that a death reopens it mean something.
		menu.charSelectOpen = false;
		return menu;
	}

	[Fact]
	public void ACollapseKeepsItsCrumbleWhichRemovesTheDebrisOnceSunk () {
		Destruction d = Dest(destructionList.Collapse, 25);
		// A Collapse reports 10 points without the value being set here.
		Assert.Equal(10, d.pointValue);
		d.debrisPrefab = Off("Debris", typeof(AudioSource), typeof(ParticleEmitter));
		d.debrisPrefab.particleEmitter.maxEnergy = 1;
		d.destroyPrefab = Off("Crumble", typeof(Renderer), typeof(Collapse));
		d.destroyPrefab.renderer.boundsSize = Vector3.one;
		Hit(Vector3.zero, 30);
		Host.Step();
		GameObject crumble = d.myCrumble, debris = d.myDebris;
		Assert.Same(debris, crumble.GetComponent<Collapse>().myDebris);
		// The destroyed original stays in the scene, but its renderer is off and its collider is
		// gone.
		Assert.False(d.renderer.enabled || d.collider);
		// Sunk its height (1.4 s), it stops the debris; both go after its particle life.
		Host.Run(2);
		Assert.False(debris.particleEmitter.emit);
		Assert.True(crumble);
		// The crumble sinks by 1.4 s and then outlasts that by the 1 s particle life, so it goes
		// at about 2.4 s, between the two runs.
		Host.Run(1);
		Assert.True(crumble == null && debris == null);
	}

	[Fact]
	public void SmashAndWalkOverLeaveTheirWreckAndIndestructibleTakesNoDamage () {
		foreach (destructionList type in new[] { destructionList.Smash, destructionList.WalkOver }) {
			Destruction d = Dest(type, 1);
			d.destroyPrefab = Off("Wreck");
			// Spawns the wreck directly rather than through damage; either type is removed in the
			// same step and leaves one Wreck.
			d.networkView.RPC("SpawnDestroyed", RPCMode.All);
			Host.Step();
			Assert.True(d == null);
		}
		Assert.Equal(2, Count("Wreck"));
		Destruction rock = Dest(destructionList.Indestructible, 5);
		// RPCMode.All runs at once on the server, so health is checked without a step.
		rock.networkView.RPC("TakeDamage", RPCMode.All, 9f);
		Assert.Equal(5, rock.health);
	}

	[Fact]
	public void ARespawnableComesBackWholeWhereItStoodAfterRespawnTime () {
		Destruction d = Dest(destructionList.Respawnable, 10);
		d.respawnTime = 2;
		d.debrisPrefab = Off("Debris");
		Hit(Vector3.zero, 20);
		Host.Step();
		GameObject debris = d.myDebris;
		d.networkView.RPC("SpawnDebris", RPCMode.All);
		// A second SpawnDebris in the same life keeps the first debris.
		Assert.Same(debris, d.myDebris);
		// Moved off the origin so the respawn can be seen to put it back where it stood.
		d.transform.position = Vector3.up;
		// With respawnTime 2, it is still hidden and untouchable at 1.9 s and back at 2.0 s.
		Host.Run(1.9f);
		Assert.False(d.renderer.enabled || d.rigidbody.detectCollisions);
		Host.Run(.1f);
		Assert.True(d.renderer.enabled && d.rigidbody.detectCollisions);
		Assert.Equal(Vector3.zero, d.transform.position);
		Assert.Equal(10, d.health);
		// A new life, new debris.
		d.networkView.RPC("SpawnDebris", RPCMode.All);
		Assert.NotSame(debris, d.myDebris);
	}

	[Fact]
	public void AttackBoxHurtsPlayersAndALethalHitTakesThemBackToTheCharacterSelect () {
		InGameMenu menu = World();
		Vector3 at = Vector3.zero;
		PlayerStats p = Player(at, characterList.Police, 10), monster = Player(Vector3.up * 9, characterList.HeroMonster, 10);
		menu.myPlayerSpawn.myPlayer = p.gameObject;
		// This hit reaches only the HeroMonster, and dontDamageMonster leaves its health at 10.
		Hit(Vector3.up * 9, 4).dontDamageMonster = true;
		Hit(at, 4);
		Host.Step();
		Assert.Equal(10, monster.playerHealth);
		Assert.Equal(6, p.playerHealth);
		// One Hit effect from the police player's hit; the monster hit made none.
		Assert.Equal(1, Count("Hit"));
		AttackBox box = Hit(at, 1);
		// skipEffects: the 1-point hit still takes health from 6 to 5 but adds no Hit copy, and
		// the box stays about half a second.
		box.skipEffects = true;
		Host.Step();
		Assert.Equal(5, p.playerHealth);
		Assert.Equal(1, Count("Hit"));
		Assert.True(box);
		Host.Run(.5f);
		Assert.True(box == null);
		box = Hit(at, 9);
		// destroyOnHit: the lethal 9 on 5 health removes the box and the player, leaves one
		// Debris, and reopens the select, since p is the spawn's player.
		box.destroyOnHit = true;
		Host.Step();
		Assert.True(box == null && p == null);
		Assert.Equal(1, Count("Debris"));
		Assert.True(menu.charSelectOpen);
	}

	[Fact]
	public void AttackBoxLocalDestroysOnlyWhatIsVulnerable () {
		// The rock is indestructible even at 0 health, the hut smashes at 1, and p is not
		// vulnerable; one Claw lands on each, at x 0, 5 and 10.
		Destruction rock = Dest(destructionList.Indestructible, 0), hut = Dest(destructionList.Smash, 1);
		hut.transform.position = Vector3.right * 5;
		rock.debrisPrefab = hut.debrisPrefab = Off("Debris");
		PlayerStats p = Player(Vector3.right * 10, characterList.Enviro, 1);
		p.vulnerable = false;
		for (int x = 0; x <= 10; x += 5) Make("Claw", Vector3.right * x, typeof(BoxCollider), typeof(Rigidbody), typeof(AttackBoxLocal)).rigidbody.useGravity = false;
		Host.Step();
		Assert.True(rock && p && hut == null);
		Assert.Equal(1, Count("Debris"));
	}

	static PlayerStats Driver (Vector3 at) {
		PlayerStats p = Player(at, characterList.Police, 100);
		p.gameObject.AddComponent<PlayerCollide>().canCrash = true;
		p.gameObject.AddComponent<Rigidbody>().useGravity = false;
		return p;
	}

	[Fact]
	public void ACrashAbove15HurtsBothSidesByHalf () {
		PlayerStats car = Driver(Vector3.zero), other = Player(Vector3.forward * 9, characterList.Police, 100);
		Destruction wall = Dest(destructionList.Smash, 100);
		foreach (float speed in new[] { 40f, 15f, 16f }) {
			// At 40 the car hits the wall at z 0 and at 15 and 16 it hits the other player at z 9:
			// the wall goes 100 to 80, the other 100 to 92 (15 does nothing), and the car takes 20
			// + 8 and ends at 72.
			car.transform.position = new Vector3(-1.5f, 0, speed == 40 ? 0 : 9);
			car.rigidbody.velocity = Vector3.right * speed;
			Host.Run(.1f);
		}
		Assert.Equal(80, wall.health);
		Assert.Equal(92, other.playerHealth);
		Assert.Equal(72, car.playerHealth);
		// Two players that can crash each take half, once.
		PlayerStats bus = Driver(new Vector3(0, 0, -9));
		car.transform.position = new Vector3(-1.5f, 0, -9);
		car.rigidbody.velocity = Vector3.right * 40;
		// At 40 each side takes 20: the bus ends at 80, and the car goes from 72 to 52.
		Host.Run(.1f);
		Assert.Equal(80, bus.playerHealth);
		Assert.Equal(52, car.playerHealth);
	}

	[Fact]
	public void TouchingWaterSplashesAndKills () {
		InGameMenu menu = World();
		GameObject ground = Make("Ground", Vector3.down * .5f, typeof(BoxCollider), typeof(Renderer));
		ground.layer = LayerMask.NameToLayer("WorldCollide");
		((BoxCollider)ground.collider).size = new Vector3(10, 1, 10);
		// Water on the left (alpha under 0.1), land on the right.
		Texture2D map = new Texture2D(2, 1);
		map.SetPixel(0, 0, new Color(0, 0, 1, .09f));
		map.SetPixel(1, 0, new Color(0, 1, 0, .1f));
		ground.renderer.material.mainTexture = map;
		PlayerStats sea = Driver(new Vector3(-2.5f, .6f, 0)), land = Driver(new Vector3(2.5f, .6f, 0));
		// Both fall onto the 10-wide ground, sea over its left half and land over its right; only
		// the one over the water pixel dies, leaving one Splash.
		sea.rigidbody.velocity = land.rigidbody.velocity = Vector3.down * 10;
		menu.myPlayerSpawn.myPlayer = sea.gameObject;
		Host.Step();
		Assert.True(sea == null && land);
		Assert.Equal(1, Count("Splash"));
		Assert.True(menu.charSelectOpen);
	}

	[Fact]
	public void TrainHitDamagesPlayers () {
		PlayerStats p = Player(Vector3.zero, characterList.Enviro, 10);
		p.vulnerable = false;
		for (int i = 0; i < 2; i++) {
			// Two trains of 5 each take health from 10 to 0 even though p is not vulnerable, and
			// each leaves one Hit.
			Make("Train", Vector3.zero, typeof(BoxCollider), typeof(Rigidbody), typeof(TrainHit)).GetComponent<TrainHit>().damage = 5;
			Host.Step();
		}
		Assert.Equal(0, p.playerHealth);
		Assert.Equal(2, Count("Hit"));
	}

	[Fact]
	public void CrushLocalFlattensAWalkOverSimple () {
		GameObject fence = Make("Fence", Vector3.zero, typeof(BoxCollider), typeof(WalkOverSimple));
		fence.GetComponent<WalkOverSimple>().destroyPrefab = Off("Wreck");
		GameObject foot = Make("Foot", Vector3.zero, typeof(BoxCollider), typeof(Rigidbody), typeof(CrushLocal));
		// The foot is a trigger, yet CrushLocal still flattens the fence it touches, leaving one
		// Wreck.
		foot.collider.isTrigger = true;
		Host.Step();
		Assert.True(fence == null);
		Assert.Equal(1, Count("Wreck"));
	}

	[Fact]
	public void ADestroyedPylonSwitchesOnItsTargetsAndDropsItsWires () {
		GameObject pylon = Make("Pylon", Vector3.up, typeof(ActivateOnDestroy), typeof(Elecpylon_WireDestroy));
		GameObject fire = Off("Fire");
		pylon.GetComponent<ActivateOnDestroy>().activateTargets = new[] { fire };
		Transform wire = new GameObject("Wire").transform;
		wire.parent = pylon.transform;
		// Once freed, the wire keeps its x and z but drops from height 20 to the pylon's height of
		// 1.
		wire.position = new Vector3(3, 20, 0);
		Elecpylon_WireDestroy wires = pylon.GetComponent<Elecpylon_WireDestroy>();
		wires.parent = pylon.transform;
		wires.children = new[] { wire };
		Object.Destroy(pylon);
		Host.Step();
		Assert.True(fire.active);
		Assert.True(wire && wire.parent == null);
		Assert.Equal(new Vector3(3, 1, 0), wire.position);
	}

	[Fact]
	public void ObjectSpawnDropsAnItemWithOneViewIdAndIgnoresABadIndex () {
		ObjectSpawn crate = Make("Crate", Vector3.zero, typeof(NetworkView), typeof(ObjectSpawn)).GetComponent<ObjectSpawn>();
		crate.spawnItems = new[] { Off("Item", typeof(NetworkView)) };
		// At a drop rate of 1000000 nothing drops; at 1 an item drops, at y 1 with the roll
		// point's x and z, and it gets a view ID.
		crate.dropRate = 1000000;
		crate.SpawnObjectRoll(Vector3.zero);
		Assert.Equal(0, Count("Item"));
		crate.dropRate = 1;
		crate.SpawnObjectRoll(new Vector3(4, 9, 4));
		GameObject item = GameObject.FindWithTag("Item");
		Assert.Equal(new Vector3(4, 1, 4), item.transform.position);
		Assert.NotEqual(default(NetworkViewID), item.networkView.viewID);
		NetworkViewID id = Network.AllocateViewID();
		// Index 1 is past the one-item spawnItems array, so nothing is made; index 0 makes an item
		// that carries the given view ID.
		crate.networkView.RPC("SpawnObject", RPCMode.All, id, Vector3.zero, 1);
		Assert.Equal(1, Count("Item"));
		crate.networkView.RPC("SpawnObject", RPCMode.All, id, Vector3.zero, 0);
		Assert.Contains(GameObject.FindGameObjectsWithTag("Item"), g => g.networkView.viewID.Equals(id));
	}
}
