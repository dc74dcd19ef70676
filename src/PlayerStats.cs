using UnityEngine;

public class PlayerStats : MonoBehaviour {
	public int playerHealth;
	public int playerEnergy;
	// Read by AttackBoxLocal and TrainHit before a lethal hit makes the player Die.
	public bool vulnerable = true;
	public GameObject hitPrefab;
	public GameObject debrisPrefab;
	public GameObject splashPrefab;

	[RPC]
	public void TakeDamage (float damage) {
		// Damage is truncated toward zero after subtracting, as in Destruction.
		playerHealth = (int)(playerHealth - damage);
	}

	[RPC]
	public void SetPlayerHealth (int health, int energy) {
		playerHealth = health;
		playerEnergy = energy;
	}

	[RPC]
	public void HitEffect () {
		if (hitPrefab) Instantiate(hitPrefab, transform.position, transform.rotation);
	}

	[RPC]
	public void SpawnDebris () {
		if (debrisPrefab) Instantiate(debrisPrefab, transform.position, transform.rotation);
	}

	[RPC]
	public void SpawnSplash () {
		if (splashPrefab) Instantiate(splashPrefab, transform.position, Quaternion.identity);
	}

	[RPC]
	public void DestroyMeNow () {
		Destroy(gameObject);
	}

	[RPC]
	public void Die () {
		GameObject masterSpawn = GameObject.FindWithTag("MasterSpawn");
		PlayerType myType = (PlayerType)GetComponent(typeof(PlayerType));
		// Only the server starts the monster-death ending, buffered so late joiners see it too.
		if (Network.isServer && myType.characterType == characterList.HeroMonster) {
			masterSpawn.networkView.RPC("EnableEndMonsterDeath", RPCMode.AllBuffered);
		}
		// The owner removes its player and goes back to the character select.
		if (networkView.isMine) {
			((PlayerSpawn)masterSpawn.GetComponent(typeof(PlayerSpawn))).DestroyMyPlayer();
			((InGameMenu)masterSpawn.GetComponent(typeof(InGameMenu))).OpenCharSelect();
		}
	}
}
