/*
 * Checks sound effect components and the camera shakes they start. Cam builds a camera whose
 * target sits at its own position, so Shaken, the largest distance from the origin over some
 * frames, measures the shake. The constructor fixes Random.seed so random picks repeat from run to
 * run.
 */
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest {
	public SoundTests () { Random.seed = 5; }

	static AudioClip Clip (float length) { return new AudioClip { length = length }; }

	// It follows a target at the origin from 0 units: its distance from there is the shake.
	static PlayerCamera Cam () {
		PlayerCamera cam = Make("Main Camera", Vector3.zero, typeof(Camera), typeof(PlayerCamera)).GetComponent<PlayerCamera>();
		cam.tag = "MainCamera";
		cam.cameraTarget = new GameObject("Target").transform;
		cam.cameraSpawns = new[] { cam.cameraTarget };
		return cam;
	}

	static float Shaken (PlayerCamera cam, int frames) {
		float most = 0;
		for (int i = 0; i < frames; i++) {
			Host.Step();
			most = Mathf.Max(most, cam.transform.position.magnitude);
		}
		return most;
	}

	static GameObject Body (Vector3 at) {
		GameObject go = Make("Body", at, typeof(BoxCollider), typeof(Rigidbody));
		go.rigidbody.useGravity = false;
		return go;
	}

	[Fact]
	public void AnAttackHitPlaysAClipAndShakesTheCameraByDistanceOnce () {
		PlayerCamera cam = Cam();
		Vector3 at = Vector3.right * 60;
		GameObject hit = Body(at);
		hit.AddComponent<AudioSource>();
		hit.AddComponent<Effect_AttackHit>().attackHitSounds = new[] { Clip(1) };
		Make("Wall", at, typeof(BoxCollider));
		// 60 units away: 1 - 0.6.
		Assert.InRange(Shaken(cam, 20), .35f, .401f);
		Assert.True(hit.audio.isPlaying);
		Host.Run(.7f);
		// After the clip, moving away and back makes a second contact that neither plays nor
		// shakes: the shake is given once.
		hit.transform.position = Vector3.up * 9;
		Host.Step();
		hit.transform.position = at;
		Assert.Equal(0, Shaken(cam, 5));
		Assert.False(hit.audio.isPlaying);
	}

	[Fact]
	public void EffectAudioShakesOnceAndGoesAfterItsClipOrShakesWhileItLoops () {
		PlayerCamera cam = Cam();
		GameObject boom = Make("Boom", Vector3.right * 10, typeof(AudioSource));
		boom.audio.pitch = 2;
		boom.AddComponent<Effect_Audio>().destroySounds = new[] { Clip(1) };
		// Capped at 0.2.
		Assert.InRange(Shaken(cam, 20), .18f, .201f);
		Host.Run(5);
		// Clip length over pitch (2 +- 0.2), plus 5 s.
		Assert.True(boom);
		Host.Run(.2f);
		Assert.True(boom == null);
		GameObject fire = Make("Fire", Vector3.right * 10, typeof(AudioSource));
		fire.audio.loop = true;
		fire.AddComponent<Effect_Audio>().destroySounds = new[] { Clip(1) };
		// A looping source is never removed and still shakes at the 0.2 cap after 9 s.
		Host.Run(9);
		Assert.InRange(Shaken(cam, 20), .18f, .201f);
	}

	[Fact]
	public void SoundOnEnterTriggerPlaysOnceForEachEntry () {
		GameObject gate = Make("Gate", Vector3.zero, typeof(AudioSource), typeof(BoxCollider), typeof(SoundOnEnterTrigger));
		gate.collider.isTrigger = true;
		gate.GetComponent<SoundOnEnterTrigger>().soundList = new[] { Clip(.1f) };
		GameObject a = Body(Vector3.zero), b = Body(Vector3.up * 9);
		Host.Step();
		Assert.True(gate.audio.isPlaying);
		// The 0.1 s clip has ended by now.
		Host.Run(.2f);
		// A second collider while the first is inside: the same entry.
		b.transform.position = Vector3.zero;
		Host.Step();
		Assert.False(gate.audio.isPlaying);
		// Both leave and one comes back: a new entry plays the clip again.
		a.transform.position = b.transform.position = Vector3.up * 9;
		Host.Step();
		a.transform.position = Vector3.zero;
		Host.Step();
		Assert.True(gate.audio.isPlaying);
	}

	[Fact]
	public void MusicDucksAndOnlyTheOwnerQuipsForAll () {
		DuckMusic music = Make("Music", Vector3.zero, typeof(AudioSource), typeof(DuckMusic)).GetComponent<DuckMusic>();
		music.Duck();
		// Duck drops the volume to 0.2, and Unduck brings it back to 0.5.
		Assert.Equal(.2f, music.audio.volume);
		music.Unduck();
		Assert.Equal(.5f, music.audio.volume);
		AudioClip clip = Clip(1);
		System.Func<Quips> player = () => {
			Quips q = Make("Player", Vector3.zero, typeof(NetworkView), typeof(AudioSource), typeof(Quips)).GetComponent<Quips>();
			q.quipSpeaker = q.audio;
			q.soundList = new[] { clip };
			return q;
		};
		Network.InitializeServer(8, 25000, false);
		Quips mine = player();
		// The owner's first quip comes at about 2 s: it is silent at 1.9 s and playing by 2.1 s.
		Host.Run(1.9f);
		Assert.False(mine.audio.isPlaying);
		Host.Run(.2f);
		Assert.True(mine.audio.isPlaying);
		// A client's copy of the server's player is not its own.
		Network.Connect("127.0.0.1", 25000);
		Quips theirs = player();
		Host.Run(2.1f);
		Assert.False(theirs.audio.isPlaying);
	}

	[Fact]
	public void PlayerCameraFollowsItsTargetAndItsShakesGoAgainCappedAt08 () {
		PlayerCamera cam = Cam();
		cam.StartCoroutine(cam.ShakeSmall());
		cam.StartCoroutine(cam.ShakeLarge());
		// A small and a large shake started together peak near 0.3.
		Assert.InRange(Shaken(cam, 20), .27f, .301f);
		Host.Run(.2f);
		for (int i = 0; i < 5; i++) cam.ShakeStart();
		// Five ShakeStart calls stack up to the 0.8 cap.
		Assert.InRange(Shaken(cam, 20), .72f, .801f);
		for (int i = 0; i < 5; i++) cam.ShakeStop();
		// Matching ShakeStop calls end the shake, back to 0 to five places.
		Assert.Equal(0, Shaken(cam, 2), 5);
		cam.cameraTarget.position = Vector3.forward * 50;
		cam.cameraTarget.rotation = Quaternion.Euler(0, 90, 0);
		cam.cameraDistance = 10;
		cam.cameraHeight = 2;
		cam.cameraSpeed = 5;
		Host.Run(3);
		// The target is at z 50, turned 90 degrees about y, so its forward is +x; 10 behind it and
		// 2 up is (-10, 2, 50).
		Assert.True(Vector3.Distance(new Vector3(-10, 2, 50), cam.transform.position) < .01f);
	}
}
