/*
 * Turns a player's hard impacts into crash damage on the server and kills players that land in
 * water. Impact strength is the relative speed scaled by how squarely it meets the contact normal.
 * Above 15, half of it goes to this player and half to the object or player hit. Every collision
 * not caused by a projectile then probes the ground under the contact point and reads a splat
 * map's alpha to detect water.
 */
using System;

[Serializable]
public class PlayerCollide : UnityEngine.MonoBehaviour
{
	private UnityEngine.ContactPoint contact;
	
	private UnityEngine.Quaternion rot;
	
	private UnityEngine.Vector3 pos;
	
	private float hitVelocity;
	
	private PlayerStats myStats;
	
	public bool canDestroyOnCollide;
	
	public bool canCrash;
	
	private float crashDamage;
	
	public bool destroyInWater = true;
	
	public virtual void Awake()
	{
		myStats = (PlayerStats) GetComponent(typeof(PlayerStats));
		// Only the server keeps the script running; RPCs carry the outcome to the other peers.
		if (!UnityEngine.Network.isServer)
		{
			enabled = false;
		}
	}
	
	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		if (UnityEngine.Network.isServer && !other.gameObject.GetComponent(typeof(PlayerProjectile)))
		{
			contact = other.contacts[0];
			rot = UnityEngine.Quaternion.FromToRotation(new UnityEngine.Vector3(0f, 1f, 0f), contact.normal);
			pos = contact.point;
			// Both vectors go through the same local transform, so their dot product equals the
			// world-space cosine between the impact direction and the surface normal.
			UnityEngine.Vector3 myRelativeCollideDirection = transform.InverseTransformDirection(-other.relativeVelocity).normalized;
			UnityEngine.Vector3 myRelativeNormalDirection = transform.InverseTransformDirection(-contact.normal).normalized;
			float dotProduct = UnityEngine.Vector3.Dot(myRelativeCollideDirection, myRelativeNormalDirection);
			hitVelocity = other.relativeVelocity.magnitude;
			// Example: a head-on hit at speed 40 gives 40, so each side gets 20. The same speed at
			// 45 degrees gives round(40 × 0.707) = 28, so 14 each.
			crashDamage = UnityEngine.Mathf.Round(UnityEngine.Mathf.Abs(hitVelocity) * dotProduct);
			// Only damage of 16 or more after rounding counts as a crash.
			if (canCrash && !(crashDamage <= 15))
			{
				// If the half is at least the remaining health, the player goes straight to debris
				// and death, with no TakeDamage call.
				if (myStats.playerHealth <= crashDamage * 0.5f)
				{
					networkView.RPC("SpawnDebris", UnityEngine.RPCMode.All);
					networkView.RPC("Die", UnityEngine.RPCMode.AllBuffered);
				}
				else
				{
					networkView.RPC("TakeDamage", UnityEngine.RPCMode.AllBuffered, crashDamage * 0.5f);
					networkView.RPC("HitEffect", UnityEngine.RPCMode.All);
				}
				if (other.gameObject.GetComponent(typeof(Destruction)))
				{
					Destruction myDestructionScript = (Destruction) other.gameObject.GetComponent(typeof(Destruction));
					if (myDestructionScript.health <= crashDamage * 0.5f)
					{
						other.gameObject.networkView.RPC("SpawnDebris", UnityEngine.RPCMode.All);
						other.gameObject.networkView.RPC("SpawnDestroyed", UnityEngine.RPCMode.AllBuffered);
					}
					else
					{
						other.gameObject.networkView.RPC("TakeDamage", UnityEngine.RPCMode.AllBuffered, crashDamage * 0.5f);
						other.gameObject.networkView.RPC("HitEffect", UnityEngine.RPCMode.All, rot, pos);
					}
				}
				// A player that can crash takes its own half in its own handler.
				else if (other.gameObject.GetComponent(typeof(PlayerStats)) && !(other.gameObject.GetComponent(typeof(PlayerCollide)) && ((PlayerCollide) other.gameObject.GetComponent(typeof(PlayerCollide))).canCrash))
				{
					PlayerStats hitPlayerStats = (PlayerStats) other.gameObject.GetComponent(typeof(PlayerStats));
					if (hitPlayerStats.playerHealth <= crashDamage * 0.5f)
					{
						other.gameObject.networkView.RPC("SpawnDebris", UnityEngine.RPCMode.All);
						other.gameObject.networkView.RPC("Die", UnityEngine.RPCMode.AllBuffered);
					}
					else
					{
						other.gameObject.networkView.RPC("TakeDamage", UnityEngine.RPCMode.AllBuffered, crashDamage * 0.5f);
						other.gameObject.networkView.RPC("HitEffect", UnityEngine.RPCMode.All);
					}
				}
			}
			if (destroyInWater)
			{
				UnityEngine.LayerMask myMask = 1 << UnityEngine.LayerMask.NameToLayer("WorldCollide");
				UnityEngine.RaycastHit myHit;
				// The ray starts half a unit above the contact and reaches one unit down, so it
				// finds WorldCollide ground within half a unit either side of the contact.
				if (UnityEngine.Physics.Raycast(contact.point + new UnityEngine.Vector3(0f, 0.5f, 0f), UnityEngine.Vector3.down, out myHit, 1f, myMask.value))
				{
					// UV coordinates are scaled to pixel coordinates; GetPixel needs the texture
					// to be readable.
					UnityEngine.Texture2D splatMap = (UnityEngine.Texture2D) myHit.collider.renderer.material.mainTexture;
					UnityEngine.Vector2 pixelUV = myHit.textureCoord;
					pixelUV.x = pixelUV.x * splatMap.width;
					pixelUV.y = pixelUV.y * splatMap.height;
					float alpha = splatMap.GetPixel((int) pixelUV.x, (int) pixelUV.y)[3];
					// Alpha is scaled by 10 and truncated, so only alpha below 0.1 counts as
					// water: 0.05 gives 0, while 0.15 gives 1.
					int colAlpha = (int) (alpha * 10);
					if (colAlpha == 0)
					{
						networkView.RPC("SpawnSplash", UnityEngine.RPCMode.All);
						networkView.RPC("Die", UnityEngine.RPCMode.AllBuffered);
					}
				}
			}
		}
	}
}
