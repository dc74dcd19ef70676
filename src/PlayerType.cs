/*
 * Marks each character prefab's kind; PlayerStats.Die checks it for HeroMonster.
 */
using UnityEngine;

public enum characterList {HeroMonster, Enviro, Soldier, Police}

public class PlayerType : MonoBehaviour {
	
	public characterList characterType;
}
