/*
 * Plays the monster's voice responses on the server. Trigger contacts set off crush and nightfall
 * lines, and heavy AttackBox hits set off a damage line.
 */
using System;

[Serializable]
public class MonsterCrushResponse : UnityEngine.MonoBehaviour
{
	public TrudyResponses myTrudyResponses;
	
	public TimeOfDay myTimeOfDay;
	
	public bool alreadyPlayedNightfall;
	
	public virtual void Awake()
	{
		// TrudyResponses lives on this object; TimeOfDay comes from the object tagged World, which
		// must exist.
		myTrudyResponses = (TrudyResponses) GetComponent(typeof(TrudyResponses));
		myTimeOfDay = (TimeOfDay) UnityEngine.GameObject.FindWithTag("World").GetComponent(typeof(TimeOfDay));
		if (!UnityEngine.Network.isServer)
		{
			enabled = false;
		}
	}
	
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (UnityEngine.Network.isServer)
		{
			if (other.gameObject.layer == 8)
			{
				myTrudyResponses.TreeCrushAudio();
			}
			// This is checked on each trigger entry. Nightfall plays the first time the monster
			// touches anything once timeOfDay reaches 0.75, and never again.
			if (!alreadyPlayedNightfall && !(myTimeOfDay.timeOfDay < 0.75f))
			{
				myTrudyResponses.StartCoroutine_Auto(myTrudyResponses.NightfallAudio());
				alreadyPlayedNightfall = true;
			}
		}
	}
	
	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		// Only AttackBox hits with damage above 20 count, and not those from objects that also
		// carry PlayerHitArea.
		if (UnityEngine.Network.isServer && other.gameObject.GetComponent(typeof(AttackBox)) && !(((AttackBox) other.gameObject.GetComponent(typeof(AttackBox))).damage <= 20) && !other.gameObject.GetComponent(typeof(PlayerHitArea)))
		{
			myTrudyResponses.TakeDamageAudio();
		}
	}
}
