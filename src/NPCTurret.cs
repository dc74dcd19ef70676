/*
 * Turns a turret's rotator around the world Y axis at 100 degrees per second. Disabling the script
 * while it is off screen stops its Update.
 */
using UnityEngine;

public class NPCTurret : MonoBehaviour {
	
    public virtual void OnBecameVisible() {
        enabled = true;
    }
    public virtual void OnBecameInvisible() {
        enabled = false;
    }
	
	private int idleRotateSpeed = 100;
	public Transform rotator;
	
	public virtual void Start () {
		rotator = transform.Find("turret/root/rotator");
	}
	
	public virtual void Update () {
		rotator.Rotate (0, idleRotateSpeed * Time.smoothDeltaTime, 0, Space.World);
	}
}
