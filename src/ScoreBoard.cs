/*
 * Turns the time-of-day progress into a minutes-and-seconds countdown string and, on the server,
 * ends the round once the countdown reaches zero.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ScoreBoard : MonoBehaviour {
	public int totalPoints;
	public float countdownTotalTime;
	public float countdownTimeLeft;
	public float hoursLeft;
	public float minutesLeft;
	public float secondsLeft;
	public float millisecondsLeft;
	public string timeLeftString;
	public TimeOfDay myTimeOfDay;
	
	private bool hasEnded;
	
	public ScoreBoard(){
		countdownTotalTime=1800.0f;
	}
	
	public virtual void FixedUpdate () {
		// Example: timeOfDay 0.5 gives 900 seconds, so 0 seconds and 15 minutes, shown as 15:00.
		countdownTimeLeft=Mathf.Lerp(countdownTotalTime,0,myTimeOfDay.timeOfDay);
		secondsLeft=countdownTimeLeft%60.0f;
		minutesLeft=(countdownTimeLeft-secondsLeft)/60.0f%60.0f;
		string secondsText=Mathf.Floor(secondsLeft).ToString();
		string minutesText=Mathf.Floor(minutesLeft).ToString();
		timeLeftString=minutesText.PadLeft(2,'0')+":"+secondsText.PadLeft(2,'0');
		// hasEnded makes the buffered end RPC go out only once.
		if (Network.isServer && !(countdownTimeLeft>0) && !hasEnded) {
			hasEnded=true;
			networkView.RPC("EnableEndTimer",RPCMode.AllBuffered);
		}
	}
}
