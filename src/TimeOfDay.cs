/*
 * Moves a day cycle from timeOfDay 0 to 1 over the scoreboard countdown. The server adds one step
 * each second and broadcasts it. SetTime on every peer turns that value into the sun's angle and
 * light, and the sky, fog and ambient colour.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TimeOfDay : MonoBehaviour
{
	Color dayColor=new Color(0.6f, 0.7f, 1, 1);
	
	Color duskAndDawnColor=new Color(1, 0.5f, 0, 1);
	
	Color nightColor=new Color(0, 0.02f, 0.08f, 1);
	
	public Transform skyBox;
	
	public Transform sun;
	
	public float timeOfDay;
	
	public float timeStep;
	
	ScoreBoard myScoreBoard;
	
	public float myTotalTime;
	
	public virtual void  Start()
	{
		myScoreBoard = ((ScoreBoard)GameObject.FindWithTag("MasterSpawn").GetComponent(typeof(ScoreBoard)));
		myTotalTime = myScoreBoard.countdownTotalTime;
		// One step per second spreads the cycle over the countdown: for example, 300 seconds gives
		// steps of 1/300.
		timeStep = 1 / myTotalTime;
	}
	
	public virtual void  FixedUpdate()
	{
		// Only the server advances time, on the fixed step that reaches or passes each whole second.
		if (Network.isServer && (int)Time.time != (int)(Time.time - Time.deltaTime))
		{
			// Sending stops once the value reaches 1.
			if (!(timeOfDay >= 1))
			{
				timeOfDay += timeStep;
				networkView.RPC("SetTime", RPCMode.All, timeOfDay);
			}
		}
	}
	
	[RPC]
	public virtual void  SetTime( float myTimeOfDay  )
	{
		timeOfDay = myTimeOfDay;
		// LerpAngle sweeps the sun's x angle from 45 to 135 degrees, so 0.5 gives 90.
		float rot = Mathf.LerpAngle(45, 135, myTimeOfDay);
		sun.transform.localEulerAngles = new Vector3(rot, 110, 90);
		sun.light.intensity = Mathf.Lerp(0.4f, 0.2f, myTimeOfDay);
		sun.light.shadowStrength = Mathf.Lerp(1, 0.75f, myTimeOfDay);
		// The colour blends from day toward a dusk-to-night mix that itself darkens with time: at
		// 0.5 it is halfway between day and a half dusk, half night colour, and at 1 it is pure
		// night.
		Color col = Color.Lerp(dayColor, Color.Lerp(duskAndDawnColor, nightColor, myTimeOfDay), myTimeOfDay);
		skyBox.renderer.material.color = col;
		RenderSettings.fogColor = col;
		RenderSettings.ambientLight = col;
	}
	
	[RPC]
	public virtual void AdvanceTime()
	{
		SetTime(timeOfDay + timeStep);
	}
}
