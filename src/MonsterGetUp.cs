/*
 * Keeps a spawned monster lying down and snoring until its owner presses a key. It then plays the
 * get-up sequence on every peer and hands control to the movement, combat and UI scripts. Awake
 * runs everywhere so all peers show the ground pose and hear the snoring; only the owner keeps
 * Update enabled to read input.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class MonsterGetUp : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject playerModel;
	
	public UnityEngine.AnimationClip onGroundAnim;
	
	public UnityEngine.AnimationClip getUpAnim;
	
	public UnityEngine.GameObject mySpeaker;
	
	public UnityEngine.AudioClip onGroundSound;
	
	public float mySpawnTime;
	
	public PlayerMovement myMovement;
	
	public PlayerMeleeCombat myCombat;
	
	public PlayerEffects myEffects;
	
	public PlayerUI myUI;
	
	public virtual void Awake()
	{
		// Snore fires right away and then every 7 seconds until GetUpBuffered cancels it.
		InvokeRepeating("Snore", 0f, 7f);
		playerModel.animation.Play(onGroundAnim.name);
		playerModel.animation[onGroundAnim.name].layer = 0;
		playerModel.animation[getUpAnim.name].layer = 0;
		mySpawnTime = UnityEngine.Time.time;
		if (!networkView.isMine)
		{
			enabled = false;
		}
	}
	
	public virtual void Update()
	{
		// Keys pressed within 3 seconds of spawning are ignored so the monster cannot rise at
		// once.
		// Snoring stops once GetUp starts, so later key presses start no second GetUp.
		if (UnityEngine.Input.anyKeyDown && !(UnityEngine.Time.time - mySpawnTime <= 3f) && IsInvoking("Snore"))
		{
			StartCoroutine_Auto(GetUp());
		}
	}
	
	public virtual System.Collections.IEnumerator GetUp()
	{
		networkView.RPC("PlayGetUp", UnityEngine.RPCMode.All);
		// The animation goes to All, but stopping the snore and ground pose is buffered, so peers
		// joining later never see the monster still lying down.
		networkView.RPC("GetUpBuffered", UnityEngine.RPCMode.AllBuffered);
		// The owner regains control after 1.5 seconds and the effects turn on; this script then
		// disables itself.
		yield return new UnityEngine.WaitForSeconds(1.5f);
		myMovement.enabled = true;
		myCombat.enabled = true;
		myUI.enabled = true;
		networkView.RPC("GetUpEffects", UnityEngine.RPCMode.AllBuffered);
		enabled = false;
	}
	
	[UnityEngine.RPC]
	public virtual void PlayGetUp()
	{
		playerModel.animation.Play(getUpAnim.name);
	}
	
	[UnityEngine.RPC]
	public virtual void GetUpEffects()
	{
		myEffects.enabled = true;
		playerModel.animation.Stop(getUpAnim.name);
	}
	
	[UnityEngine.RPC]
	public virtual void GetUpBuffered()
	{
		CancelInvoke("Snore");
		playerModel.animation.Stop(onGroundAnim.name);
	}
	
	public virtual void Snore()
	{
		// Snoring is silent while the speaker's AudioSource is disabled.
		if (mySpeaker.audio.enabled)
		{
			mySpeaker.audio.PlayOneShot(onGroundSound);
		}
	}
}
