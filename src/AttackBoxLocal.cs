/*
 * Applies an attack volume's full damage to what it hits, and only the server copy keeps the
 * physics that raise collisions. TakeDamage RPCs go out first. Health and the vulnerable flag are
 * then read to decide on the debris, destroyed or death RPCs.
 */
using System;

[Serializable]
public class AttackBoxLocal : UnityEngine.MonoBehaviour
{
	private UnityEngine.ContactPoint contact;
	
	private UnityEngine.Quaternion rot;
	
	private UnityEngine.Vector3 pos;
	
	public bool destroyOnHit;
	
	public bool skipEffects;
	
	public float damage = 1;
	
	public virtual void Awake()
	{
		// Clients lose the rigidbody and collider, so collisions and their damage come from the
		// server copy alone.
		if (!UnityEngine.Network.isServer)
		{
			UnityEngine.Object.Destroy(rigidbody);
			UnityEngine.Object.Destroy(collider);
			enabled = false;
		}
		else
		{
			gameObject.layer = 21;
			gameObject.tag = "MyAttackBox";
		}
	}
	
	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		if (!skipEffects)
		{
			// Contact data only feeds the HitEffect call, so it is read only when effects are on.
			contact = other.contacts[0];
			rot = UnityEngine.Quaternion.FromToRotation(new UnityEngine.Vector3(0f, 1f, 0f), contact.normal);
			pos = contact.point;
		}
		if (other.gameObject.GetComponent(typeof(Destruction)))
		{
			Destruction myDestructionScript = (Destruction) other.gameObject.GetComponent(typeof(Destruction));
			other.gameObject.networkView.RPC("TakeDamage", UnityEngine.RPCMode.AllBuffered, damage);
			if (!skipEffects)
			{
				other.gameObject.networkView.RPC("HitEffect", UnityEngine.RPCMode.All, rot, pos);
			}
			// The destroyed state is sent only when health is at or below zero and the target is
			// vulnerable.
			if (myDestructionScript.health <= 0 && myDestructionScript.vulnerable)
			{
				if (!skipEffects)
				{
					other.gameObject.networkView.RPC("SpawnDebris", UnityEngine.RPCMode.All);
				}
				other.gameObject.networkView.RPC("SpawnDestroyed", UnityEngine.RPCMode.AllBuffered);
			}
		}
		else if (other.gameObject.GetComponent(typeof(PlayerStats)))
		{
			PlayerStats myStats = (PlayerStats) other.gameObject.GetComponent(typeof(PlayerStats));
			// Health is read after the TakeDamage RPC is sent.
			other.gameObject.networkView.RPC("TakeDamage", UnityEngine.RPCMode.AllBuffered, damage);
			if (!skipEffects)
			{
				other.gameObject.networkView.RPC("HitEffect", UnityEngine.RPCMode.All);
			}
			if (myStats.playerHealth <= 0 && myStats.vulnerable)
			{
				other.gameObject.networkView.RPC("SpawnDebris", UnityEngine.RPCMode.All);
				other.gameObject.networkView.RPC("Die", UnityEngine.RPCMode.AllBuffered);
			}
		}
		if (destroyOnHit)
		{
			// Unlike AttackBox, the object itself stays; only its rigidbody and collider go, which
			// ends further hits.
			UnityEngine.Object.Destroy(rigidbody);
			UnityEngine.Object.Destroy(collider);
		}
	}
}
