/*
 * Spins a helicopter's main and tail rotors at power degrees per second and, once takeOff is
 * called, glides the object toward flyTo.
 */
using UnityEngine;

public class NPCSkyhook : MonoBehaviour {
	
	private Transform flyTarget;
	public Transform flyTo;
	private float smooth = 5.0f;
	private Transform rotormain;
	private Transform rotortail;
	public float power;
	private int idlePower = 100;
	private int flyPower = 1000;
	
	public virtual void Start () {
		// With its own transform as the target, the Lerp below keeps the object where it is until
		// takeOff.
		flyTarget = transform;
		rotormain = transform.Find("skyhook/root/rotormain");
		rotortail = transform.Find("skyhook/root/rotortail");
	}
	
	public virtual void Update () {
		rotormain.Rotate ( 0, 0, -power* Time.smoothDeltaTime, Space.Self );
		rotortail.Rotate ( 0, power* Time.smoothDeltaTime, 0, Space.Self );

		// Each frame covers 5×deltaTime of the remaining distance, about 8% at 60 fps, so the
		// approach slows as it nears the target.
		transform.position = Vector3.Lerp(transform.position, flyTarget.position, Time.deltaTime * smooth);
	}
	
	public virtual void  takeOff () {
		flyTarget = flyTo;
		power = flyPower;
	}
}
