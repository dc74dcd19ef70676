/*
 * Deals a fixed damage to any player it runs into and sends a hit effect. It then sends debris and
 * death when that player's health is at zero or below and the player is vulnerable.
 */
using System;

[Serializable]
public class TrainHit : UnityEngine.MonoBehaviour
{
	public float damage = 1;
	
	public virtual void Awake()
	{
		if (!UnityEngine.Network.isServer)
		{
			enabled = false;
		}
	}
	
	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		UnityEngine.Debug.Log(gameObject.name + "hit " + other.gameObject.name);
		if (other.gameObject.GetComponent(typeof(PlayerStats)))
		{
			PlayerStats myStats = (PlayerStats) other.gameObject.GetComponent(typeof(PlayerStats));
			other.gameObject.networkView.RPC("TakeDamage", UnityEngine.RPCMode.AllBuffered, damage);
			other.gameObject.networkView.RPC("HitEffect", UnityEngine.RPCMode.All);
			// Health is read after the TakeDamage RPC is sent.
			if (myStats.playerHealth <= 0 && myStats.vulnerable)
			{
				other.gameObject.networkView.RPC("SpawnDebris", UnityEngine.RPCMode.All);
				other.gameObject.networkView.RPC("Die", UnityEngine.RPCMode.AllBuffered);
			}
		}
	}
}
