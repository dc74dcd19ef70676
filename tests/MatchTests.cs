/*
 * Drives whole matches on a local server: the clock moving the sun, the nuke ending a match, the
 * scoreboard counting down, and the world reloading with the next level prefix after each ending.
 * World starts the server, registers the levels, loads the game world and steps once. The step
 * means its objects exist before the tests look them up by tag.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class MatchTests : SceneTest {
	static GameObject World () {
		Network.InitializeServer(8, 25000, false);
		Levels.Register();
		Application.LoadLevel("gameworld");
		Host.Step();
		return GameObject.FindWithTag("MasterSpawn");
	}

	static TimeOfDay Clock () { return GameObject.FindWithTag("World").GetComponent<TimeOfDay>(); }

	/// <summary>
	/// Reads the prefix held by the level loader. Each ending should raise it by one.
	/// </summary>
	static int Prefix () { return GameObject.FindWithTag("LevelLoad").GetComponent<LevelLoad>().levelPrefix; }

	[Fact]
	public void TimeMovesOnUntilTheNukeEndsTheMatchAndTheServerReloadsTheWorld () {
		GameObject master = World();
		TimeOfDay time = Clock();
		Host.Run(1);
		Assert.Equal(48, time.sun.localEulerAngles.x, 2);
		GameObject zone = Make("Zone", Vector3.one * 100, typeof(BoxCollider), typeof(AdvanceTimeScript));
		zone.collider.isTrigger = true;
		Make("Car", Vector3.one * 100, typeof(BoxCollider), typeof(Rigidbody)).rigidbody.useGravity = false;
		Host.Step();
		// The zone trigger touching the car pushes the clock on. One step brings timeOfDay to 2/30
		// and the sun from 48 to 51 degrees.
		Assert.Equal(2 / 30f, time.timeOfDay, 4);
		Assert.Equal(51, time.sun.localEulerAngles.x, 2);

		GameObject player = (GameObject)Object.Instantiate(master.GetComponent<PlayerSpawn>().characterList[3]);
		GameObject blast = Make("Blast", Vector3.zero, typeof(Renderer), typeof(FadeAlpha));
		blast.GetComponent<FadeAlpha>().enabled = blast.renderer.enabled = false;
		GameObject speaker = Make("Pressworth", Vector3.zero, typeof(AudioSource));
		speaker.tag = "PressworthDialogue";
		GameObject n = Make("Nuke", Vector3.zero);
		// The nuke object stays inactive until every Nuke_Trigger field below is set, and is
		// switched on only then.
		n.active = false;
		Nuke_Trigger nuke = n.AddComponent<Nuke_Trigger>();
		(nuke.nukeAudioSource = n.AddComponent<AudioSource>()).clip = new AudioClip { length = 5 };
		nuke.nukeAnim = n.AddComponent<Animation>();
		nuke.nukeParticle = n.AddComponent<ParticleEmitter>();
		nuke.coreRenderer = n.AddComponent<Renderer>();
		nuke.nukeFadeAlpha = new[] { blast.GetComponent<FadeAlpha>(), blast.GetComponent<FadeAlpha>() };
		nuke.nukeRenderer = new[] { blast.renderer, blast.renderer };
		nuke.pressworthAudio = new[] { new AudioClip { length = 3 } };
		n.active = true;
		// At 1.9 s the core still shows. By 2.1 s it is hidden, the blast shows, the dialogue
		// speaker plays, the camera shake size is 0.5 and the player UI is off.
		Host.Run(1.9f);
		Assert.True(nuke.coreRenderer.enabled);
		Host.Run(0.2f);
		Assert.True(!nuke.coreRenderer.enabled && blast.renderer.enabled && speaker.audio.isPlaying);
		Assert.Equal(0.5f, (float)typeof(PlayerCamera).GetField("shakeSize", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Camera.main.GetComponent<PlayerCamera>()), 3);
		Assert.True(Shows("The city was") && !player.GetComponent<PlayerUI>().enabled);
		// Bloom is read once the blast has started, so that the rise of exactly 1 over the next
		// second can be checked.
		float bloom = Camera.main.GetComponent<BloomAndLensFlares>().bloomIntensity;
		Host.Run(1);
		Assert.Equal(bloom + 1, Camera.main.GetComponent<BloomAndLensFlares>().bloomIntensity, 2);
		// Ten more seconds end the match. The world reloads with prefix 1, the old TimeOfDay is
		// destroyed (so it compares equal to null), and a new clock starts at 0.
		Host.Run(9);
		Assert.Equal(1, Prefix());
		Assert.True(time == null && Clock().timeOfDay == 0);
	}

	[Fact]
	public void ScoreBoardShowsMinutesAndSecondsAndEndsTheMatchOnce () {
		GameObject master = World();
		ScoreBoard board = master.GetComponent<ScoreBoard>();
		Clock().enabled = false;
		// With 131 s in total and half the day gone, 65.5 s remain, which shows as 01:05.
		board.countdownTotalTime = 131;
		Clock().timeOfDay = 0.5f;
		Host.Step();
		Assert.Equal("01:05", board.timeLeftString);
		Clock().timeOfDay = 1;
		Host.Step();
		// Two steps are taken at the end of the day before checking that "Time ran out." shows and
		// that the board has switched itself off.
		Host.Step();
		Assert.True(Shows("Time ran out.") && !board.enabled);
		// Enabled again, it does not end the match a second time.
		board.enabled = true;
		// TimeOut_GameOver is turned off here, so that a second ending would show up as it being
		// switched back on.
		master.GetComponent<TimeOut_GameOver>().enabled = false;
		Host.Step();
		Assert.False(master.GetComponent<TimeOut_GameOver>().enabled);
	}

	[Fact]
	public void TimeOfDayStepsOnWholeSecondsAndStopsAtOne () {
		World();
		Clock().timeOfDay = 0.98f;
		// The time moves on in steps of 1/30 per whole second: 0.98 + 1/30 comes to about 1.013.
		// After that, two more seconds leave it unchanged.
		Host.Run(1);
		Assert.Equal(0.98f + 1 / 30f, Clock().timeOfDay);
		Host.Run(2);
		Assert.Equal(0.98f + 1 / 30f, Clock().timeOfDay);
	}

	[Fact]
	public void EachEndingReloadsTheWorldWithTheNextLevelPrefix () {
		// The second pass reuses the world reloaded by the first. Each monster death must
		// therefore raise the prefix by one and leave a single LevelLoad object.
		for (int prefix = 1; prefix <= 2; prefix++) {
			GameObject master = prefix == 1 ? World() : GameObject.FindWithTag("MasterSpawn");
			GameObject monster = (GameObject)Object.Instantiate(master.GetComponent<PlayerSpawn>().characterList[0]);
			monster.networkView.RPC("Die", RPCMode.All);
			Host.Step();
			Assert.True(Shows("Omegalodon was"));
			Host.Run(10);
			Assert.Equal(prefix, Prefix());
			Assert.Single(GameObject.FindGameObjectsWithTag("LevelLoad"));
		}
	}
}
