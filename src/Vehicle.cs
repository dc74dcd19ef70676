/*
 * Holds only the canBeLifted flag, with no behaviour of its own.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour {
	
	public bool canBeLifted;
}
