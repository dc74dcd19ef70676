/*
 * Supplies the Dialogue sequence for the conversation object c. Each step writes speaker, target,
 * animation, audio and text values onto c through dynamic property sets, then yields on a call to
 * c's Act, PlayerSpeak or PlayerEnd.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public class Convo_Test : MonoBehaviour {
	
	public object c;
	
	public IEnumerator Dialogue () {
		RuntimeServices.SetProperty(c, "speaker", "Trudy");
		RuntimeServices.SetProperty(c, "speakerTarget", "Player");
		RuntimeServices.SetProperty(c, "cam", "CONVO_Camera");
		RuntimeServices.SetProperty(c, "cameraTarget", "Trudy");	
		RuntimeServices.SetProperty(c, "speakerMoveSpeed", 5);
		RuntimeServices.SetProperty(c, "speakerLookSpeed", 5);
		RuntimeServices.SetProperty(c, "cameraSpeed", 5);
		RuntimeServices.SetProperty(c, "speakerAnimation", "talk_up");
		RuntimeServices.SetProperty(c, "speakerAudio", "Silence");
		RuntimeServices.SetProperty(c, "speakerText", "Oh my God, it's really you. Anthrocharocles omegalodon! You have NO IDEA how long I've waited to meet you.");
		yield return UnityRuntimeServices.Invoke(c, "Act", new object[0], typeof(MonoBehaviour));

		// Fields that are not set again keep their earlier values, so the targets and speakerText
		// carry over from the previous step.
		RuntimeServices.SetProperty(c, "speakerAnimation", "flail");
		RuntimeServices.SetProperty(c, "speakerAudio", "Silence");
		// The text label is hidden during this step because PlayerSpeak clears acting.
		yield return UnityRuntimeServices.Invoke(c, "PlayerSpeak", new object[0], typeof(MonoBehaviour));
		
		RuntimeServices.SetProperty(c, "speakerAnimation", "talk_up");
		RuntimeServices.SetProperty(c, "speakerAudio", "Silence");
		RuntimeServices.SetProperty(c, "speakerText", "You answered my question!");
		yield return UnityRuntimeServices.Invoke(c, "Act", new object[0], typeof(MonoBehaviour));
		
		// No audio is set here because PlayerEnd plays no speaker clip.
		RuntimeServices.SetProperty(c, "speakerAnimation", "idle");
		yield return UnityRuntimeServices.Invoke(c, "PlayerEnd", new object[0], typeof(MonoBehaviour));
		
	}
}
