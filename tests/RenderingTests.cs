/*
 * Covers the rendering and animation helpers: alpha fades, flashing, trigger-driven animations and
 * shadows, layer culling, spawn-point hiding, wires, UV scrolling, server animation sync, and what
 * a dedicated server skips. SyncSpy starts at -1 and records the time passed to each SyncAnimation
 * RPC it receives.
 */
using UnityEngine;
using Xunit;

public class RenderingTests : SceneTest {
	static T New<T> (params System.Type[] more) where T : Component { return Make(typeof(T).Name, Vector3.zero, more).AddComponent<T>(); }

	/// <summary>
	/// Gives the object's Animation a clip named idle and returns that Animation.
	/// </summary>
	static Animation Idle (Component c) { c.animation.clip = new AnimationClip { name = "idle" }; return c.animation; }

	public class SyncSpy : MonoBehaviour { public float time = -1; [RPC] void SyncAnimation (float t) { time = t; } }

	[Fact]
	public void FadeAlphaFadesOverFadeTimeThenDisablesItself () {
		FadeAlpha f = New<FadeAlpha>(typeof(Renderer));
		f.startAlpha = 0.8f; f.fadeTime = 2;
		// At 0.52 s the alpha is about 0.6. By 2.12 s it is 0 and the script has disabled itself.
		Host.Run(0.52f);
		Assert.Equal(0.6, f.renderer.material.color.a, 3);
		Host.Run(1.6f);
		Assert.True(f.renderer.material.color.a == 0 && !f.enabled);
	}

	[Fact]
	public void FlashOnOffShowsFlashParentForOnTimeEveryInterval () {
		GameObject flash = null;
		Load(() => {
			flash = new GameObject("Flash");
			flash.active = false;
			FlashOnOff f = New<FlashOnOff>();
			f.flashParent = flash; f.interval = 2; f.onTime = 0.5f;
		});
		// With an interval of 2 and onTime of 0.5, the flash is off at 1.2 s, on at 2.1 s, off
		// again at 2.7 s and on at 4.2 s.
		Host.Run(1.2f);
		Assert.False(flash.active);
		Host.Run(0.9f);
		Assert.True(flash.active);
		Host.Run(0.6f);
		Assert.False(flash.active);
		Host.Run(1.5f);
		Assert.True(flash.active);
	}

	[Fact]
	public void ShadowCullAndEnterExitAnimReactToEnterAndExit () {
		EnterExitAnim door = New<EnterExitAnim>(typeof(BoxCollider), typeof(ShadowCull), typeof(Animation), typeof(AudioSource));
		door.collider.isTrigger = true;
		door.enterAnimation = "open"; door.exitAnimation = "shut";
		door.enterSound = new AudioClip();
		door.exitSound = new AudioClip { length = 1 };
		Renderer body = New<Renderer>(typeof(BoxCollider), typeof(Rigidbody));
		// Shadows start off, so the first step can show that entering the trigger switches them
		// on.
		body.castShadows = body.receiveShadows = false;
		Host.Step();
		Assert.True(body.castShadows && body.receiveShadows && !door.animation.isPlaying);
		// Moving the body away on layer 31 makes it leave the trigger. Its shadows go off and the
		// door plays shut with the exit sound; moving it back plays open with the enter sound.
		body.gameObject.layer = 31;
		body.transform.position = Vector3.up * 5;
		Host.Step();
		Assert.True(!body.castShadows && !body.receiveShadows && door.animation.IsPlaying("shut") && door.audio.clip == door.exitSound && door.audio.isPlaying);
		body.transform.position = Vector3.zero;
		Host.Step();
		Assert.True(door.animation.IsPlaying("open") && door.audio.clip == door.enterSound);
	}

	[Fact]
	public void LayerCullSpawnPointAndAnimationsActAtStart () {
		Camera cam = New<LayerCull>(typeof(Camera)).camera;
		Renderer hidden = New<SpawnPoint>(typeof(Renderer)).renderer;
		// SpawnPoint hides its renderer at start except in a debug build, so the flag is set only
		// around the second one.
		Debug.isDebugBuild = true;
		Renderer shown = New<SpawnPoint>(typeof(Renderer)).renderer;
		Debug.isDebugBuild = false;
		Animation now = Idle(New<PlayOnStart>(typeof(Animation)));
		Animation later = Idle(New<OffsetAnimation>(typeof(Animation)));
		later.GetComponent<OffsetAnimation>().offset = 1;
		Host.Step();
		float[] d = cam.layerCullDistances;
		// LayerCull sets layer 8 to 200 and layer 11 to 600. OffsetAnimation with an offset of 1
		// plays only after about a second.
		Assert.True(d[8] == 200 && d[11] == 600);
		Assert.True(!hidden.enabled && shown.enabled && now.isPlaying);
		Host.Run(1.1f);
		Assert.True(later.isPlaying);
	}

	[Fact]
	public void WiresDrawALineThroughTheAttachPoints () {
		Transform a = Make("A", Vector3.zero).transform, b = Make("B", Vector3.one).transform;
		Wires w = New<Wires>();
		w.myAttachPoints = new[] { a, b };
		Host.Step();
		LineRenderer line = w.GetComponent<LineRenderer>();
		Assert.True(line.GetPosition(0) == Vector3.zero && line.GetPosition(1) == Vector3.one);
	}

	[Fact]
	public void ADedicatedServerRunsNoWiresUVAnimOrOffsetAnimation () {
		Network.InitializeServer(8, 25000, false);
		ConnectMenu.isDedicated = true;
		Wires w = New<Wires>();
		UVAnim uv = New<UVAnim>(typeof(Renderer));
		uv.scrollSpeed = Vector3.one;
		Animation anim = Idle(New<OffsetAnimation>(typeof(Animation)));
		Host.Run(1);
		// On a dedicated server, Wires adds no LineRenderer and disables itself, OffsetAnimation
		// never plays, and UVAnim leaves the offset at 0.
		Assert.True(w.GetComponent<LineRenderer>() == null && !w.enabled && !anim.isPlaying && uv.renderer.material.GetTextureOffset("_MainTex").x == 0);
	}

	[Fact]
	public void AnimSyncServerSendsClipTimeAlsoWhenAskedAfterALoad () {
		Network.InitializeServer(8, 25000, false);
		SyncSpy spy = null;
		Load(() => {
			Idle(spy = New<SyncSpy>(typeof(NetworkView), typeof(Animation)));
			spy.gameObject.AddComponent<AnimSync>();
		});
		// By 1.9 s the spy already holds 0, so one RPC has come in. At 2 s it receives 1.98.
		Host.Run(1.9f);
		Assert.Equal(0, spy.time);
		Host.Run(0.1f);
		Assert.Equal(1.98, spy.time, 3);
	}
}
