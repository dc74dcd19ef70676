/*
 * Plays a scripted talk between Trudy and the player and checks its timing, Trudy's animation and
 * facing, the reply buttons and the voice clips. Begin builds the scene and points
 * ConversationGeneric at Convo_Test; the tests advance time with Host.Run and Host.Step, read the
 * spoken line from the first on-screen Label, and click replies by their text.
 */
using UnityEngine;
using Xunit;

public class ConversationTests : SceneTest {
	AudioSource voice;

	// Trudy speaks to the player; the conversation object carries Convo_Test as its script.
	void Begin () {
		Load(() => {
			Make("Trudy", Vector3.zero, typeof(Animation)).tag = "Trudy";
			Make("Player", new Vector3(10, 0, 0)).tag = "Player";
			GameObject convo = Make("Convo", Vector3.zero, typeof(AudioSource), typeof(Convo_Test), typeof(ConversationGeneric));
			convo.GetComponent<ConversationGeneric>().script = convo.GetComponent<Convo_Test>();
			// The AudioSource the conversation plays through; the tests identify each reply's
			// effect by the name of its clip.
			voice = convo.audio;
		});
		Host.Step();
	}

	/// <summary>
	/// Null when no Label is on screen, which the tests read as the line having ended.
	/// </summary>
	static string Line () { return Host.screen.Find(item => item.kind == "Label")?.text; }

	[Fact]
	public void ConvoTestSpeaksEachLineForItsClipTakesAReplyAndEndsOnTheClosingOne () {
		Begin();
		GameObject trudy = GameObject.FindWithTag("Trudy");
		Host.Run(0.9f);
		Assert.StartsWith("Oh my God", Line());
		Assert.True(trudy.animation.IsPlaying("talk_up"));
		// Trudy stands at the origin and the player at x 10, and a yaw of 90 degrees turns forward
		// (+z) toward +x; the check is to one decimal place.
		Assert.Equal(90, trudy.transform.eulerAngles.y, 1);
		Host.Run(0.1f);
		// The line is gone by 1.0 s and the three replies are up.
		Assert.True(Line() == null && Shows("Rar.") && Shows("Rawr?") && Shows("ROAR!"));
		Host.Click("Rawr?");
		Host.Step();
		Assert.Equal("Omegalodon_What", voice.clip.name);
		Host.Run(0.9f);
		Assert.Equal("You answered my question!", Line());
		Host.Run(0.2f);
		// The next replies replace the earlier ones: Grrr. is shown and Rar. is not.
		Assert.True(Line() == null && Shows("Grrr.") && !Shows("Rar."));
		Host.Click("Grrr.");
		Host.Step();
		Assert.Equal("Omegalodon_Bye", voice.clip.name);
		Host.Step();
		Assert.Empty(Host.screen);
	}

	[Fact]
	public void NothingMovesOnUntilAReplyIsClicked () {
		Begin();
		// Ten seconds without a click leave the replies up and show no line.
		Host.Run(10);
		Assert.True(Shows("ROAR!") && Line() == null);
		Host.Click("ROAR!");
		Host.Step();
		Assert.Equal("Omegalodon_Roar", voice.clip.name);
		Host.Run(10);
		Assert.True(Shows("Grrr.") && Line() == null);
		Host.Click("Grrr.");
		Host.Run(1);
		Assert.Empty(Host.screen);
	}
}
