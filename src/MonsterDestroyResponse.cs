/*
 * On the server, each collision looks up the responses on the parent of the object tagged Trudy. A
 * line plays when the thing hit is at zero health or below. Destroyed objects on layer 11 get the
 * building line, and players get the player-destroyed line.
 */
using System;

[Serializable]
public class MonsterDestroyResponse : UnityEngine.MonoBehaviour
{
	public AttackBox myAttackBox;
	
	public virtual void Awake()
	{
		if (!UnityEngine.Network.isServer)
		{
			enabled = false;
		}
	}
	
	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		if (UnityEngine.Network.isServer)
		{
			// The lookup is repeated on every collision and needs an object tagged Trudy whose
			// parent holds TrudyResponses.
			UnityEngine.GameObject myTrudy = UnityEngine.GameObject.FindWithTag("Trudy").transform.parent.gameObject;
			TrudyResponses myTrudyResponses = (TrudyResponses) myTrudy.GetComponent(typeof(TrudyResponses));
			PlayerStats myTrudyStats = (PlayerStats) myTrudy.GetComponent(typeof(PlayerStats));
			if (other.gameObject.GetComponent(typeof(Destruction)))
			{
				Destruction destroyedObjectDestruction = (Destruction) other.gameObject.GetComponent(typeof(Destruction));
				// Health is read as it stands when this collision arrives, so only targets already
				// at zero or below trigger a line.
				if (destroyedObjectDestruction.health <= 0)
				{
					UnityEngine.Debug.Log("Destroyed object.");
					if (other.gameObject.layer == 11)
					{
						myTrudyResponses.StartCoroutine_Auto(myTrudyResponses.BuildingDestroyAudio());
					}
				}
			}
			else if (other.gameObject.GetComponent(typeof(PlayerStats)))
			{
				PlayerStats victimStats = (PlayerStats) other.gameObject.GetComponent(typeof(PlayerStats));
				if (victimStats.playerHealth <= 0)
				{
					UnityEngine.Debug.Log("Killed player.");
					myTrudyResponses.PlayerDestroyAudio();
				}
			}
		}
	}
}
