/*
 * Every interval seconds, activates flashParent and all its children, then deactivates them onTime
 * seconds later.
 */
using UnityEngine;

public class FlashOnOff : MonoBehaviour {

	public GameObject flashParent;
	public float interval = 1;
	public float onTime = 0.3f;
	
	public void Awake () {
		InvokeRepeating("Flasher", interval, interval);
	}
	
	public void Flasher () {
		flashParent.SetActiveRecursively(true);
		Invoke("FlashOff",onTime);
	}
	
	public void FlashOff () {
		flashParent.SetActiveRecursively(false);
	}
}
