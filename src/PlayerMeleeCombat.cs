/*
 * An empty behaviour that Levels adds to each character prefab.
 */
using UnityEngine;

public class PlayerMeleeCombat : MonoBehaviour {
}
