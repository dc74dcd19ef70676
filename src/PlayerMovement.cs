/*
 * An empty behaviour with one enum field whose only value is None.
 */
using UnityEngine;

public enum movementList {None}

public class PlayerMovement : MonoBehaviour {
	
	public movementList movementType;
}
