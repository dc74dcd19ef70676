/*
 * Plays a scripted conversation with voice, animation and on-screen choices. Start passes this
 * component to script through its c property and runs its Dialogue method, which fills the public
 * fields and then calls Act, PlayerSpeak or PlayerEnd. Each of those runs DefineAct to turn the
 * field values into scene objects and a loaded clip, then sets the acting, playerSpeaking and
 * playerEnding flags that OnGUI reads. The player steps wait in Choice until a button click clears
 * their flag.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public class ConversationGeneric : MonoBehaviour {
	
	/// <summary>
	/// Receives this component as c and must expose a Dialogue method.
	/// </summary>
	public object script;
	private Transform mySpeaker;
	private Transform mySpeakerTarget;
	private float mySpeakerMoveSpeed;
	private float mySpeakerLookSpeed;
	private AudioClip mySpeakerAudio;
	private string mySpeakerAnimation;
	private string mySpeakerText;
	
	private Transform myCam;
	private Transform myCameraTarget;
	private float myCameraSpeed;
	
	//Externally defined
	public string speaker;
	public string speakerTarget;
	public string cam;
	public string cameraTarget;
	public float speakerMoveSpeed;
	public float speakerLookSpeed;
	public float cameraSpeed;
	public string speakerAnimation;
	public string speakerAudio;
	public string speakerText;
	
	/// <summary>
	/// Stays true after Act returns, so the text and the speaker's turning persist until
	/// PlayerSpeak or PlayerEnd clears it.
	/// </summary>
	private bool acting = false;
	private bool playerSpeaking = false;
	private bool playerEnding = false;
	
	// Use this for initialization
	public void Start () {
		RuntimeServices.SetProperty(script, "c", this);
		UnityRuntimeServices.Invoke(script, "Dialogue", new object[0], typeof(MonoBehaviour));

	}
	
	// Update is called once per frame
	public void Update () {
		if (acting == true){
				mySpeaker.LookAt(mySpeakerTarget);
		}
	}
	
	public void OnGUI () { 
		if(acting == true){
			GUI.Label (new Rect(60, Screen.height - 260, Screen.width - 60, 200), mySpeakerText);
		}
		if (playerSpeaking == true) {
			// Each answer clears playerSpeaking, which ends the wait in Choice, and plays its
			// reply clip.
			if (GUI.Button(new Rect(60, Screen.height - 260, Screen.width - 60, 50), "Rar.")) {
				playerSpeaking = false;
				audio.clip = (AudioClip)Resources.Load("Dialogue/Omegalodon_Okay", typeof(AudioClip));
				audio.Play();
			 }
			if (GUI.Button(new Rect(60, Screen.height - 210, Screen.width - 60, 50), "Rawr?")) {
				playerSpeaking = false;
				audio.clip = (AudioClip)Resources.Load("Dialogue/Omegalodon_What", typeof(AudioClip));
				audio.Play();
			}
			if (GUI.Button(new Rect(60, Screen.height - 160, Screen.width - 60, 50), "ROAR!")) {
				playerSpeaking = false;
				audio.clip = (AudioClip)Resources.Load("Dialogue/Omegalodon_Roar", typeof(AudioClip));
				audio.Play();
			}
		}
		if (playerEnding == true) {
			if (GUI.Button(new Rect(60, Screen.height - 260, Screen.width - 60, 50), "Grrr.")) {
				playerEnding = false;
				audio.clip = (AudioClip)Resources.Load("Dialogue/Omegalodon_Bye", typeof(AudioClip));
				audio.Play();
			 }
		}
	}
	
	public void DefineAct(){ 
		// Each tag must exist and match an object, or the .transform access fails.
		mySpeaker = GameObject.FindWithTag(speaker).transform;
		mySpeakerTarget = GameObject.FindWithTag(speakerTarget).transform;		
		myCameraTarget = GameObject.FindWithTag(cameraTarget).transform;		
		mySpeakerMoveSpeed = speakerMoveSpeed;
		mySpeakerLookSpeed = speakerLookSpeed;
		myCameraSpeed = cameraSpeed;
		mySpeakerAnimation = speakerAnimation;
		// speakerAudio names a clip under a Dialogue resources folder.
		mySpeakerAudio = (AudioClip)Resources.Load("Dialogue/" + speakerAudio, typeof(AudioClip));
		mySpeakerText = speakerText;
	}
	
	public IEnumerator Act () {
		DefineAct();
		mySpeaker.animation.Play(mySpeakerAnimation);
		audio.clip = mySpeakerAudio;
		audio.Play();
		acting = true;
		// Holds the caller for the clip's length.
		yield return new WaitForSeconds(audio.clip.length);
	}
	
	public IEnumerator PlayerSpeak () {
		DefineAct();
		mySpeaker.animation.Play(mySpeakerAnimation);
		audio.clip = mySpeakerAudio;
		audio.Play();
		acting = false;
		playerEnding = false;
		playerSpeaking = true;
		yield return StartCoroutine(Choice());
	}
	
		public IEnumerator PlayerEnd () {
		DefineAct();
		mySpeaker.animation.Play(mySpeakerAnimation);
		acting = false;
		playerSpeaking = false;
		playerEnding = true;
		yield return StartCoroutine(Choice());
		// Runs only after the closing choice is clicked.
		Resources.UnloadUnusedAssets();
	}
	
	public IEnumerator Choice () {
		while (playerSpeaking == true || playerEnding == true) {
			yield return null;
		}
	}
}
