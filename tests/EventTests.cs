/*
 * Tests the level event scripts: an OnDestroy_Function on a trigger object names a call and its
 * targets, and destroying the trigger sets off the Event_ components on those targets, which crash
 * a plane, raise a force field and a wall, and fire an orbital strike. Other tests call the events
 * by RPC on a server: a rocket, a silo missile, a zoo fire and more. They then check renderers,
 * colliders, particles, animations and audio as Host time passes.
 */
using UnityEngine;
using Xunit;

public class EventTests : SceneTest {
	/// <summary>
	/// Adds a sender that calls function on the listed targets, or on every object with tag when
	/// tag is not null; listed targets get buffered calls and tagged ones do not.
	/// </summary>
	static void Send (GameObject on, string function, GameObject[] targets, string tag) {
		OnDestroy_Function send = on.AddComponent<OnDestroy_Function>();
		send.myFunctionName = function;
		send.myTargets = targets;
		send.findTargetsByTag = tag != null;
		send.targetTag = tag;
		send.isBuffered = tag == null;
	}

	[Fact]
	public void DestroyingAnEventObjectCrashesThePlaneRaisesTheFieldAndWallAndCallsTheStrike () {
		Network.InitializeServer(8, 25000, false);
		GameObject plane = Make("Plane", Vector3.up * 10, typeof(NetworkView), typeof(AudioSource), typeof(Rigidbody), typeof(Event_PlaneCrash));
		// Kinematic, so the plane hangs at y 10 until the crash call turns this off.
		plane.rigidbody.isKinematic = true;
		// The plane's only collider is on its wing, off until the crash.
		GameObject wing = Make("Wing", Vector3.up * 10, typeof(Renderer), typeof(BoxCollider));
		wing.transform.parent = plane.transform;
		wing.renderer.enabled = wing.collider.enabled = false;
		plane.GetComponent<Event_PlaneCrash>().planeParts = new[] { wing };
		// Ground 1000 wide and deep at the origin, for the falling plane to hit.
		Make("Ground", Vector3.zero, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
		// Tagged "Field" below, so only the tag-based sender reaches it.
		GameObject field = Make("Field", Vector3.down * 50, typeof(NetworkView), typeof(BoxCollider), typeof(Renderer), typeof(Event_ForceField));
		field.tag = "Field";
		field.collider.enabled = field.renderer.enabled = false;
		GameObject wall = Make("Wall", Vector3.down * 70, typeof(NetworkView), typeof(Renderer), typeof(Event_WallNodeRaise));
		// The Animation sits on the wall's parent Node, which is where the raise is checked.
		wall.transform.parent = Make("Node", Vector3.down * 70, typeof(Animation)).transform;
		GameObject strike = Make("Strike", Vector3.down * 90, typeof(NetworkView), typeof(Renderer), typeof(Animation), typeof(AudioSource), typeof(BoxCollider), typeof(Rigidbody), typeof(ParticleEmitter), typeof(FadeAlpha), typeof(Event_OrbitalStrike));
		Event_OrbitalStrike s = strike.GetComponent<Event_OrbitalStrike>();
		s.myRenderer = strike.renderer;
		s.myAnimation = strike.animation;
		s.myAudio = strike.audio;
		s.myCollider = strike.collider;
		(s.myFade = strike.GetComponent<FadeAlpha>()).enabled = s.myCollider.enabled = strike.rigidbody.useGravity = false;
		s.myParticles = new[] { strike.particleEmitter };
		GameObject trigger = new GameObject("Trigger");
		// The plane, the wall and the strike are named directly and get buffered calls; the field
		// is found by its tag.
		Send(trigger, "Crash", new[] { plane }, null);
		Send(trigger, "ForceFieldFade", null, "Field");
		Send(trigger, "Raise", new[] { wall }, null);
		Send(trigger, "ActivateStrike", new[] { strike }, null);
		// A second passes with no effect, since only destroying the trigger sets the events off.
		Host.Run(1);
		Assert.True(plane.rigidbody.isKinematic);
		Object.Destroy(trigger);
		Host.Step();
		Assert.True(wing.renderer.enabled && field.renderer.enabled && field.collider.enabled && s.myFade.enabled);
		Assert.False(plane.rigidbody.isKinematic);
		Host.Run(2);
		// The first touch of the ground breaks the plane up; its wing flies on by itself.
		Assert.True(plane.rigidbody == null && wing.transform.parent == null);
		// After the break-up the wing keeps a speed above 50 along z, and the wall's Node plays
		// "raise".
		Assert.True(wing.rigidbody.velocity.z > 50 && wall.transform.parent.animation.IsPlaying("raise"));
		Assert.Equal(new Vector2(0, 0), wall.renderer.material.GetTextureOffset("_MainTex"));
		Host.Run(0.2f);
		// 0.2 s after the raise starts, the wall's _MainTex offset has moved from (0, 0) to (0.5,
		// 0) along x.
		Assert.Equal(new Vector2(0.5f, 0), wall.renderer.material.GetTextureOffset("_MainTex"));
		// At this point the strike shows but is not yet solid; 1.3 s later the renderer is off and
		// the collider and particles are on.
		Assert.True(strike.renderer.enabled && !strike.collider.enabled);
		Host.Run(1.3f);
		Assert.True(!strike.renderer.enabled && strike.collider.enabled && strike.particleEmitter.emit);
	}

	[Fact]
	public void ALevelWhoseEventTargetIsBuiltFirstReloads () {
		Network.InitializeServer(8, 25000, false);
		GameObject field = null, trigger = null;
		// field and trigger are reassigned each time this builder runs, so after the reload the
		// asserts see the objects from the latest build.
		Load(() => {
			field = Make("Field", Vector3.zero, typeof(NetworkView), typeof(BoxCollider), typeof(Renderer), typeof(Event_ForceField));
			Send(trigger = new GameObject("Trigger"), "ForceFieldFade", new[] { field }, null);
		});
		Application.LoadLevel("test");
		Host.Step();
		// Only the new level's objects are alive.
		Assert.True(field && trigger);
	}

	[Fact]
	public void TheOtherTargetsAnswerTheirEventCalls () {
		Network.InitializeServer(8, 25000, false);
		// One target carries four event scripts, so one RPC to each can be checked on the same
		// object.
		GameObject target = Make("Target", Vector3.zero, typeof(NetworkView), typeof(AudioSource), typeof(Animation), typeof(BoxCollider), typeof(Destruction), typeof(Accelerate),
			typeof(Event_BecomeVulnerable), typeof(Event_LaunchTowerRetract), typeof(Event_VolcanoErupt), typeof(Event_ZooFire));
		// The clip is named "open" so that IsPlaying("open") shows the tower retracting; the
		// length-1 audio clip lets isPlaying be checked.
		target.animation.clip = new AnimationClip { name = "open" };
		target.audio.clip = new AudioClip { length = 1 };
		target.GetComponent<Accelerate>().enabled = false;
		GameObject rocket = Make("Rocket", Vector3.zero, typeof(NetworkView), typeof(AudioSource), typeof(Accelerate), typeof(Event_SpaceRocketLaunch));
		rocket.audio.clip = target.audio.clip;
		Accelerate lift = rocket.GetComponent<Accelerate>();
		lift.enabled = false;
		lift.translateVector = Vector3.up;
		lift.myAccel = 1;
		ParticleEmitter flames = Make("Particle_RocketFlames", Vector3.zero, typeof(ParticleEmitter)).particleEmitter, smoke = Make("Particle_RocketSmoke", Vector3.zero, typeof(ParticleEmitter)).particleEmitter;
		flames.transform.parent = smoke.transform.parent = rocket.transform;
		Event_ZooFire zoo = target.GetComponent<Event_ZooFire>();
		zoo.myIgnitionSound = target.audio;
		// The zoo's smoke and fire and the volcano's splash and smoke all point to the one
		// emitter, so the checks on smoke cover all four.
		zoo.mySmokeParticle = zoo.myFireParticle = target.GetComponent<Event_VolcanoErupt>().splashParticle = target.GetComponent<Event_VolcanoErupt>().smokeParticle = smoke;
		// The emitter's collider starts off; the fire calls turn it on, and Extinguish later
		// removes it.
		smoke.gameObject.AddComponent<BoxCollider>().enabled = false;
		// Each event RPC takes a single float argument, here 0.
		foreach (string call in new[] { "MakeVulnerable", "Retract", "Erupt", "Ignite" }) target.networkView.RPC(call, RPCMode.All, 0f);
		Assert.True(target.GetComponent<Destruction>().destructionType == destructionList.Smash && target.animation.IsPlaying("open") && target.audio.isPlaying);
		Assert.True(smoke.emit && smoke.collider.enabled && smoke.minEmission == 20 && smoke.worldVelocity == new Vector3(0, 8, -2));
		target.networkView.RPC("Extinguish", RPCMode.All, 0f);
		Host.Step();
		// After Extinguish and a step, the emitter stops, and both its collider and the target's
		// AudioSource have been destroyed.
		Assert.True(!smoke.emit && smoke.collider == null && target.audio == null);
		rocket.networkView.RPC("StartEngine", RPCMode.All, 0f);
		rocket.networkView.RPC("Launch", RPCMode.All, 0f);
		Host.Run(1);
		// After 1 s the flames blow downward at -80, the engine sound's pitch is 1.5, and the
		// rocket has risen above y 0.
		Assert.True(flames.emit && flames.localVelocity.y == -80 && rocket.audio.pitch == 1.5f && rocket.transform.position.y > 0);
		rocket.networkView.RPC("Explode", RPCMode.All, 0f);
		Host.Step();
		// Explode destroys the rocket, but its child flames object lives on with emission off.
		Assert.True(rocket == null && flames != null && !flames.emit);
	}

	[Fact]
	public void TheSiloOpensRaisesAndBlowsItsMissileAndTheNukePartsComeOnLater () {
		Network.InitializeServer(8, 25000, false);
		GameObject silo = Make("Silo", Vector3.zero, typeof(NetworkView), typeof(Animation), typeof(Event_SiloDoor), typeof(Event_SiloMissile));
		// Named "rise" so that IsPlaying("rise") confirms the silo raise.
		silo.animation.clip = new AnimationClip { name = "rise" };
		GameObject blast = Make("Blast", Vector3.up, typeof(AudioSource), typeof(ParticleEmitter), typeof(BoxCollider));
		blast.audio.clip = new AudioClip { length = 1 };
		blast.collider.enabled = blast.particleEmitter.emit = false;
		Event_SiloMissile missile = silo.GetComponent<Event_SiloMissile>();
		missile.myAudio = blast.audio;
		missile.myParticles = new[] { blast.particleEmitter };
		missile.myCollider = blast.collider;
		silo.networkView.RPC("SiloOpen", RPCMode.All, 0f);
		silo.networkView.RPC("Raise", RPCMode.All, 0f);
		silo.networkView.RPC("ActivateExplosion", RPCMode.All, 0f);
		Assert.True(silo.animation.IsPlaying("rise") && blast.audio.isPlaying && blast.particleEmitter.emit && blast.collider.enabled);
		// The blast, made at y 1, sits at 0.9 after the three calls, checked to four decimal
		// places.
		Assert.Equal(0.9f, blast.transform.position.y, 4);
		silo.networkView.RPC("MissileDestroy", RPCMode.All, 0f);
		GameObject part = Make("Part", Vector3.zero);
		part.active = false;
		GameObject shell = Make("Shell", Vector3.zero, typeof(Renderer), typeof(BoxCollider));
		shell.active = false;
		// The shell is inactive while NukeEnableParts is added and configured and is activated
		// afterwards; the 1 s delay is measured from that activation.
		shell.AddComponent<NukeEnableParts>().activateTarget = part;
		shell.GetComponent<NukeEnableParts>().timeDelay = 1;
		shell.active = true;
		Host.Run(0.9f);
		// At 0.9 s the silo is destroyed and the part is still off; by 1.1 s the part is on and
		// the shell's renderer and collider are off.
		Assert.True(silo == null && !part.active && shell.renderer.enabled);
		Host.Run(0.2f);
		Assert.True(part.active && !shell.renderer.enabled && !shell.collider.enabled);
	}
}
