/*
 * Checks the monster: lying down and getting up on a key, Trudy's spoken reactions to trees,
 * kills, nightfall, buildings and heavy hits, turning toward an aim target, and lifting a vehicle.
 * Each test builds the monster inside Load, so its fields are set before its components start.
 * TimeOfDay is disabled, so the clock only changes when a test sets it.
 */
using UnityEngine;
using Xunit;

public class MonsterTests : SceneTest {
	[Fact]
	public void TheMonsterGetsUpOnAKeyThenSpeaksAimsAndCarriesAVehicle () {
		Network.InitializeServer(8, 25000, false);
		// Named one-second clips let the asserts tell which reaction played.
		AudioClip tree = new AudioClip { name = "tree", length = 1 }, kill = new AudioClip { name = "kill", length = 1 };
		GameObject m = null;
		MonsterGetUp up = null;
		Load(() => {
			Make("World", Vector3.zero, typeof(TimeOfDay)).tag = "World";
			GameObject.FindWithTag("World").GetComponent<TimeOfDay>().enabled = false;
			m = Make("Monster", Vector3.zero, typeof(NetworkView), typeof(AudioSource), typeof(Animation), typeof(BoxCollider), typeof(Rigidbody), typeof(PlayerMovement), typeof(PlayerMeleeCombat), typeof(PlayerEffects), typeof(PlayerUI),
				typeof(TrudyResponses), typeof(MonsterGetUp), typeof(MonsterCrushResponse), typeof(MonsterDestroyResponse), typeof(PlayerAim), typeof(PlayerAttachObject));
			m.rigidbody.useGravity = false;
			up = m.GetComponent<MonsterGetUp>();
			// The monster object serves as its own model and speaker.
			up.playerModel = up.mySpeaker = m;
			up.onGroundAnim = new AnimationClip { name = "lie" };
			up.getUpAnim = new AnimationClip { name = "rise" };
			up.onGroundSound = new AudioClip { length = 1 };
			(up.myMovement = m.GetComponent<PlayerMovement>()).enabled = (up.myCombat = m.GetComponent<PlayerMeleeCombat>()).enabled = false;
			(up.myEffects = m.GetComponent<PlayerEffects>()).enabled = (up.myUI = m.GetComponent<PlayerUI>()).enabled = false;
			TrudyResponses trudy = m.GetComponent<TrudyResponses>();
			trudy.mySpeaker = m.audio;
			trudy.treeCrushClips = new[] { tree };
			trudy.playerDestroyClips = new[] { kill };
			Make("Trudy", Vector3.zero).tag = "Trudy";
			GameObject.FindWithTag("Trudy").transform.parent = m.transform;
			GameObject hook = Make("Hook", Vector3.up * 10);
			hook.transform.parent = m.transform;
			m.GetComponent<PlayerAttachObject>().attachPoint = hook.transform;
			// Only layer 14 can be attached, and the car below is put on that layer.
			m.GetComponent<PlayerAttachObject>().attachLayerMask = 1 << 14;
		});
		// It snores, and keys are ignored in the first 3 s.
		Host.PressKey(KeyCode.Return);
		Host.Step();
		// Right after load the lying animation and its sound play. The Return press made at this
		// point is ignored.
		Assert.True(m.audio.isPlaying && m.animation.IsPlaying("lie"));
		Host.Run(3);
		Assert.False(m.animation.IsPlaying("rise"));
		Host.PressKey(KeyCode.Return);
		Host.Step();
		// After the 3 s wait, Return starts the rise while movement stays off. 1.5 s later
		// movement, combat, UI and effects are back on and MonsterGetUp has disabled itself.
		Assert.True(m.animation.IsPlaying("rise") && !m.animation.IsPlaying("lie") && !up.myMovement.enabled);
		Host.Run(1.5f);
		Assert.True(up.myMovement.enabled && up.myCombat.enabled && up.myUI.enabled && up.myEffects.enabled && !up.enabled);

		GameObject crushed = Make("Tree", Vector3.zero, typeof(BoxCollider));
		// A layer 8 trigger at the monster's position plays the tree clip. The object with
		// PlayerStats that follows plays the kill clip.
		crushed.layer = 8;
		crushed.collider.isTrigger = true;
		Host.Step();
		Assert.Same(tree, m.audio.clip);
		Make("Victim", Vector3.zero, typeof(BoxCollider), typeof(PlayerStats));
		Host.Step();
		Assert.Same(kill, m.audio.clip);

		Host.Hold("MoveY");
		// Holding MoveY with a target at x 10 turns the monster to a yaw between 85 and 90
		// degrees.
		m.GetComponent<PlayerAim>().myAimTarget = Make("Target", Vector3.right * 10);
		Host.Run(1);
		Assert.InRange(m.transform.eulerAngles.y, 85, 90);

		// The car starts 2 units below the hook. Holding Fire1 for 0.5 s puts it at y 7 with
		// gravity off, and releasing Fire1 gives it gravity back.
		GameObject car = Make("Car", Vector3.up * 8, typeof(BoxCollider), typeof(Rigidbody), typeof(Vehicle));
		car.layer = 14;
		car.rigidbody.useGravity = false;
		car.GetComponent<Vehicle>().canBeLifted = true;
		Host.Hold("Fire1");
		Host.Run(0.5f);
		Assert.Equal(7, car.transform.position.y, 3);
		Assert.False(car.rigidbody.useGravity);
		Host.Release("Fire1");
		Host.Step();
		Assert.True(car.rigidbody.useGravity);
	}

	[Fact]
	public void NightfallAndBuildingLinesWaitForTheCurrentLineAndHeavyHitsSpeakAtOnce () {
		Network.InitializeServer(8, 25000, false);
		AudioClip line = new AudioClip { length = 1 }, night = new AudioClip { length = 1 }, hurt = new AudioClip { length = 1 }, fall = new AudioClip { length = 1 };
		GameObject m = null;
		Load(() => {
			TimeOfDay time = Make("World", Vector3.zero, typeof(TimeOfDay)).GetComponent<TimeOfDay>();
			time.tag = "World";
			time.enabled = false;
			// The clock is held at 0.8 while another line is already playing, so the nightfall
			// line has to queue.
			time.timeOfDay = 0.8f;
			m = Make("Monster", Vector3.zero, typeof(NetworkView), typeof(AudioSource), typeof(BoxCollider), typeof(Rigidbody), typeof(TrudyResponses), typeof(MonsterCrushResponse));
			m.rigidbody.isKinematic = true;
			TrudyResponses trudy = m.GetComponent<TrudyResponses>();
			trudy.mySpeaker = m.audio;
			trudy.nightfallClips = new[] { night };
			trudy.takeDamageClips = new[] { hurt };
			trudy.buildingDestroyClips = new[] { fall };
			Make("Trudy", Vector3.zero).tag = "Trudy";
			GameObject.FindWithTag("Trudy").transform.parent = m.transform;
		});
		// This one-second line plays first, so the nightfall clip only takes over once it ends, at
		// 1 s.
		m.audio.clip = line;
		m.audio.Play();
		Make("Tree", Vector3.zero, typeof(BoxCollider)).collider.isTrigger = true;
		Host.Step();
		Assert.Same(line, m.audio.clip);
		Host.Run(1);
		Assert.Same(night, m.audio.clip);
		GameObject building = Make("Building", Vector3.right * 20, typeof(NetworkView), typeof(BoxCollider), typeof(Destruction));
		building.layer = 11;
		// The claw overlapping the layer 11 building queues the building line, which again waits
		// out the current clip.
		Make("Claw", Vector3.right * 20, typeof(BoxCollider), typeof(Rigidbody), typeof(MonsterDestroyResponse)).rigidbody.useGravity = false;
		Host.Step();
		Assert.Same(night, m.audio.clip);
		Host.Run(1);
		Assert.Same(fall, m.audio.clip);
		// 20 damage leaves the building line playing, while 21 interrupts it with the hurt line at
		// once. Only hits above 20 speak immediately.
		foreach (float damage in new[] { 20f, 21f }) {
			GameObject box = Make("AttackBox", Vector3.zero, typeof(BoxCollider), typeof(Rigidbody), typeof(AttackBox));
			box.rigidbody.useGravity = false;
			box.GetComponent<AttackBox>().damage = damage;
			Host.Step();
			Assert.Same(damage > 20 ? hurt : fall, m.audio.clip);
		}
	}
}
