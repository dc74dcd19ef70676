/*
 * An empty behaviour with no fields or methods of its own.
 */
using UnityEngine;

public class NPCPrisoner : MonoBehaviour {
}
