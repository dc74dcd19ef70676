using UnityEngine;
using Xunit;

public class EventTests : SceneTest {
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
		GameObject plane = Make("Plane", Vector3.up * 10, typeof(NetworkView), typeof(AudioSource), typeof(BoxCollider), typeof(Rigidbody), typeof(Event_PlaneCrash));
		plane.rigidbody.isKinematic = true;
		GameObject wing = Make("Wing", Vector3.up * 10, typeof(Renderer));
		wing.transform.parent = plane.transform;
		wing.renderer.enabled = false;
		plane.GetComponent<Event_PlaneCrash>().planeParts = new[] { wing };
		Make("Ground", Vector3.zero, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
		GameObject field = Make("Field", Vector3.down * 50, typeof(NetworkView), typeof(BoxCollider), typeof(Renderer), typeof(Event_ForceField));
		field.tag = "Field";
		field.collider.enabled = field.renderer.enabled = false;
		GameObject wall = Make("Wall", Vector3.down * 70, typeof(NetworkView), typeof(Renderer), typeof(Event_WallNodeRaise));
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
		Send(trigger, "Crash", new[] { plane }, null);
		Send(trigger, "ForceFieldFade", null, "Field");
		Send(trigger, "Raise", new[] { wall }, null);
		Send(trigger, "ActivateStrike", new[] { strike }, null);
		Host.Run(1);
		Assert.True(plane.rigidbody.isKinematic);
		Object.Destroy(trigger);
		Host.Step();
		Assert.True(wing.renderer.enabled && field.renderer.enabled && field.collider.enabled && s.myFade.enabled);
		Assert.False(plane.rigidbody.isKinematic);
		Host.Run(2);
		// The first touch of the ground breaks the plane up; its wing flies on by itself.
		Assert.True(plane.rigidbody == null && wing.transform.parent == null);
		Assert.True(wing.rigidbody.velocity.z > 50 && wall.transform.parent.animation.IsPlaying("raise"));
		Assert.Equal(new Vector2(0, 0), wall.renderer.material.GetTextureOffset("_MainTex"));
		Host.Run(0.2f);
		Assert.Equal(new Vector2(0.5f, 0), wall.renderer.material.GetTextureOffset("_MainTex"));
		Assert.True(strike.renderer.enabled && !strike.collider.enabled);
		Host.Run(1.3f);
		Assert.True(!strike.renderer.enabled && strike.collider.enabled && strike.particleEmitter.emit);
	}
}
