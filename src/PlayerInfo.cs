/*
 * Keeps the object holding the player's name alive across scene loads.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerInfo : MonoBehaviour {
	public string playerName;
	
	public virtual void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
