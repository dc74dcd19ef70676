/*
 * Tracks health for a destructible scene object and plays its hit, debris and destruction effects
 * on every peer through networked RPCs. Only the server keeps this component enabled. It records
 * the spawn pose and limits in Awake and broadcasts them buffered, so clients that join later get
 * the same values. SpawnDestroyed picks one outcome by destruction type. Respawnable objects are
 * hidden, then restored after respawnTime by a second buffered RPC that clears the once-per-life
 * flags.
 */
using UnityEngine;
using System.Collections;

public enum destructionList {Collapse, Smash, SmashSkinned, Respawnable, WalkOver, Indestructible}

[System.Serializable]
public class Destruction : MonoBehaviour {
	public destructionList destructionType = destructionList.Collapse;
	public GameObject destroyPrefab;
	public GameObject hitPrefab;
	public GameObject debrisPrefab;
	public GameObject splashPrefab;
	public int health;
	public int pointValue;
	public int energy;
    
	public GameObject myCrumble;
	public GameObject myDebris;

	public float respawnTime = 120;
	
	private Vector3 startPosition;
	private Quaternion startRotation;
	
	private int maxHealth;
	private int maxEnergy;
	
	/// <summary>
	/// Filled in Awake with every child renderer and the materials they hold; the glow and respawn
	/// toggles work on these lists.
	/// </summary>
	public UnityScript.Lang.Array myRenderers = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array myMats = new UnityScript.Lang.Array();
	
	private float accel;
	public bool healsMonster = true;
	
	private bool hasSpawnedDebris;
	private bool hasSpawnedDestroyed;

	// Read by AttackBoxLocal: everything but Indestructible can be destroyed.
	public bool vulnerable { get { return destructionType != destructionList.Indestructible; } }

	public void Awake () {
		networkView.group = 1;
		myRenderers = GetComponentsInChildren(typeof(Renderer));
		foreach (Renderer childRenderer in myRenderers) {
			// Reading materials gives per-renderer instances, so the tint in HitGlow changes only
			// this object and not others sharing the material.
			foreach (Material material in childRenderer.materials) myMats.Add(material);
		}
		// Clients disable the component, so only the server's copy runs its callbacks and
		// broadcasts the original spawn values.
		if (!Network.isServer) enabled = false;
		else {
			startPosition = transform.position;
			startRotation = transform.rotation;
			maxHealth = health;
			maxEnergy = energy;
			// AllBuffered also runs the call on the server itself and replays it to clients that
			// connect later.
			networkView.RPC("SetSpawnInfo", RPCMode.AllBuffered, startPosition, startRotation, maxHealth, maxEnergy);
		}
	}
	
	[RPC]
	public void SetSpawnInfo (Vector3 myStartPosition, Quaternion myStartRotation, int myMaxHealth, int myMaxEnergy) {
		startPosition = myStartPosition;
		startRotation = myStartRotation;
		maxHealth = myMaxHealth;
		maxEnergy = myMaxEnergy;
		// Point value is 40% of full health, rounded: a max health of 25 gives 10.
		pointValue = (int)Mathf.Round(myMaxHealth * 0.4f);
	}
	
	[RPC]
	public IEnumerator HitEffect (Quaternion rot, Vector3 pos) {
		if (hitPrefab) Instantiate(hitPrefab, pos, rot);
		if (destructionType != destructionList.Indestructible) {
			HitGlow();
			yield return new WaitForSeconds(0.1f);
			HitUnGlow();
		}
	}

	public void HitGlow () {
		foreach (Material mat in myMats) {
			// Adds three times red to each material with a main color. HitUnGlow subtracts exactly
			// this amount, so the two must stay matched.
			if (mat.HasProperty("_Color")) mat.color += Color.red * 3;
		}
	}

	public void HitUnGlow () {
		foreach (Material mat in myMats) {
			if (mat.HasProperty("_Color")) mat.color -= Color.red * 3;
		}
	}
	
	[RPC]
	public void SpawnSplash () {
		Instantiate(splashPrefab, transform.position, Quaternion.identity);
	}

	[RPC]
	public void SpawnDebris () {
		// Once per life; RespawnEnable clears the flag.
		if (!hasSpawnedDebris) {
			hasSpawnedDebris = true;
			if (debrisPrefab) myDebris = (GameObject)Instantiate(debrisPrefab, transform.position, transform.rotation);
		}
	}

	[RPC]
	public void SpawnDestroyed () {
		if (!hasSpawnedDestroyed) {
			hasSpawnedDestroyed = true;
			if (destructionType == destructionList.Collapse) {
				// Removing the collider stops further hits on the hidden object while the crumble
				// piece sinks in its place.
				Destroy(collider);
				// The crumble gets the debris, so it can stop and remove it once it has sunk.
				if (destroyPrefab) {
					myCrumble = (GameObject)Instantiate(destroyPrefab, transform.position, transform.rotation);
					((Collapse)myCrumble.GetComponent(typeof(Collapse))).myDebris = myDebris;
				}
				if (audio) audio.Stop();
				renderer.enabled = false;
			}
			if (destructionType == destructionList.Smash) {
				if (destroyPrefab) Instantiate(destroyPrefab, transform.position, transform.rotation);
				Destroy(gameObject);
			}
			if (destructionType == destructionList.SmashSkinned) {
				// SmashSkinned spawns at and destroys the parent, so this object needs a parent
				// transform.
				if (destroyPrefab) Instantiate(destroyPrefab, transform.parent.position, transform.rotation);
				Destroy(transform.parent.gameObject);
			}
			// Only the server schedules the respawn, because the delayed call broadcasts
			// RespawnEnable to all peers.
			if (destructionType == destructionList.Respawnable && Network.isServer) {
				networkView.RPC("RespawnDisable", RPCMode.AllBuffered);
				Invoke("RespawnEnableStart", respawnTime);
			}
			if (destructionType == destructionList.WalkOver) {
				if (destroyPrefab) Instantiate(destroyPrefab, transform.position, transform.rotation);
				Destroy(gameObject);
			}
		}
	}

	[RPC]
	public void TakeDamage (float damage) {
		// The result is truncated after subtraction: health 10 and damage 2.7 give 7.3, stored as
		// 7.
		if (destructionType !=  destructionList.Indestructible) health = (int)(health - damage);
	}

	[RPC]
	public void RespawnDisable () {
		// The rigidbody is frozen and collisions and renderers are turned off, so the object is
		// hidden but stays in the scene for the respawn.
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		rigidbody.useGravity = false;
		rigidbody.detectCollisions = false;
		foreach (Renderer childRenderer in myRenderers) childRenderer.enabled = false;
	}
	
	public void RespawnEnableStart () {
		networkView.RPC("RespawnEnable", RPCMode.AllBuffered);
	}

	[RPC]
	public void RespawnEnable () {
		hasSpawnedDestroyed = false;
		hasSpawnedDebris = false;
		// Position, rotation, health and energy come from the values SetSpawnInfo stored, so every
		// peer resets to the same state.
		transform.position = startPosition;
		transform.rotation = startRotation;
		health = maxHealth;
		energy = maxEnergy;
		rigidbody.constraints = RigidbodyConstraints.None;
		rigidbody.detectCollisions = true;
		rigidbody.useGravity = true;
		foreach (Renderer childRenderer in myRenderers) childRenderer.enabled = true;
	}
}
