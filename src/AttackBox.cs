/*
 * Deals damage to whatever a short-lived attack volume collides with. The health math runs only on
 * the server, and the results go out as RPCs to every peer. Awake schedules TimeOut after
 * lifeTime, and a hit can call it early when destroyOnHit is set. Damage is capped at the target's
 * remaining health, so the killing hit removes exactly what is left before the destroy or death
 * RPCs follow.
 */
using System;

[Serializable]
public class AttackBox : UnityEngine.MonoBehaviour
{
	private UnityEngine.ContactPoint contact;
	
	private UnityEngine.Quaternion rot;
	
	private UnityEngine.Vector3 pos;
	
	public bool destroyOnHit;
	
	public bool skipEffects;
	
	public bool destroyAfterTime = true;
	
	private float lifeTime = 0.5f;
	
	public bool dontDamageMonster;
	
	public float damage = 1;
	
	public virtual void Awake()
	{
		if (destroyAfterTime)
		{
			Invoke("TimeOut", lifeTime);
		}
	}
	
	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		if (UnityEngine.Network.isServer)
		{
			// Only the first contact point is used; rot turns world up onto its normal so hit
			// effects face out of the struck surface.
			contact = other.contacts[0];
			rot = UnityEngine.Quaternion.FromToRotation(new UnityEngine.Vector3(0f, 1f, 0f), contact.normal);
			pos = contact.point;
			if (other.gameObject.GetComponent(typeof(Destruction)))
			{
				Destruction myDestructionScript = (Destruction) other.gameObject.GetComponent(typeof(Destruction));
				float destActualHealth = myDestructionScript.health;
				// Capping example: with health 0.6 and damage 1, TakeDamage is sent with 0.6,
				// followed by debris and the destroyed state.
				if (destActualHealth <= damage)
				{
					// Buffered calls are replayed to peers that join later, so lasting state
					// changes use AllBuffered while one-off effects use All.
					other.gameObject.networkView.RPC("TakeDamage", UnityEngine.RPCMode.AllBuffered, destActualHealth);
					other.gameObject.networkView.RPC("SpawnDebris", UnityEngine.RPCMode.All);
					other.gameObject.networkView.RPC("SpawnDestroyed", UnityEngine.RPCMode.AllBuffered);
				}
				else
				{
					other.gameObject.networkView.RPC("TakeDamage", UnityEngine.RPCMode.AllBuffered, damage);
					other.gameObject.networkView.RPC("HitEffect", UnityEngine.RPCMode.All, rot, pos);
				}
			}
			else if (other.gameObject.GetComponent(typeof(PlayerStats)))
			{
				// When dontDamageMonster is set, players whose PlayerType is HeroMonster are
				// skipped; other players take damage as usual.
				if (!(dontDamageMonster && ((PlayerType) other.gameObject.GetComponent(typeof(PlayerType))).characterType == characterList.HeroMonster))
				{
					PlayerStats hitPlayerStats = (PlayerStats) other.gameObject.GetComponent(typeof(PlayerStats));
					float playerActualHealth = hitPlayerStats.playerHealth;
					if (playerActualHealth <= damage)
					{
						other.gameObject.networkView.RPC("TakeDamage", UnityEngine.RPCMode.All, playerActualHealth);
						if (!skipEffects)
						{
							other.gameObject.networkView.RPC("SpawnDebris", UnityEngine.RPCMode.All);
						}
						other.gameObject.networkView.RPC("Die", UnityEngine.RPCMode.AllBuffered);
					}
					else
					{
						other.gameObject.networkView.RPC("TakeDamage", UnityEngine.RPCMode.All, damage);
						if (!skipEffects)
						{
							other.gameObject.networkView.RPC("HitEffect", UnityEngine.RPCMode.All);
						}
					}
				}
			}
		}
		// This runs on every peer, not only the server, so each copy removes itself locally.
		if (destroyOnHit)
		{
			TimeOut();
		}
	}
	
	public virtual void TimeOut()
	{
		// Children are detached so they outlive the box; removing the rigidbody and collider stops
		// further hits at once.
		transform.DetachChildren();
		UnityEngine.Object.Destroy(rigidbody);
		UnityEngine.Object.Destroy(collider);
		if (audio)
		{
			// With an AudioSource present, destruction waits for the clip's length so the sound
			// can finish.
			UnityEngine.Object.Destroy(gameObject, audio.clip.length);
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
