/*
 * Lets a player lift a vehicle hanging below an attach point. The owner turns Fire1 presses and
 * releases into buffered StartAttach and EndAttach RPCs. Each peer therefore runs the same raycast
 * and holds the same otherObject, while only the server moves the object each physics step.
 */
using System;

[Serializable]
public class PlayerAttachObject : UnityEngine.MonoBehaviour
{
	private bool inputFireDown;
	
	private bool inputFireUp;
	
	private bool inputFireHeld;
	
	public UnityEngine.GameObject otherObject;
	
	public UnityEngine.Transform attachPoint;
	
	public UnityEngine.LayerMask attachLayerMask;
	
	public virtual void FixedUpdate()
	{
		if (networkView.isMine)
		{
			// The edges come from the held state, which a frame without a physics step cannot lose.
			inputFireDown = UnityEngine.Input.GetButton("Fire1") && !inputFireHeld;
			inputFireUp = !UnityEngine.Input.GetButton("Fire1") && inputFireHeld;
			inputFireHeld = UnityEngine.Input.GetButton("Fire1");
			if (inputFireDown)
			{
				// Buffering replays the attach and detach order to late joiners, which rebuilds
				// otherObject on their side.
				networkView.RPC("StartAttach", UnityEngine.RPCMode.AllBuffered);
			}
			else if (inputFireUp)
			{
				networkView.RPC("EndAttach", UnityEngine.RPCMode.AllBuffered);
			}
		}
		if (UnityEngine.Network.isServer && otherObject)
		{
			// The held object sits 3 units below the attach point, matching the ray's reach, and
			// takes this player's rotation.
			UnityEngine.Vector3 newPos = new UnityEngine.Vector3(attachPoint.position.x, attachPoint.position.y - 3, attachPoint.position.z);
			otherObject.rigidbody.MovePosition(newPos);
			otherObject.rigidbody.MoveRotation(transform.rotation);
		}
	}
	
	[UnityEngine.RPC]
	public virtual void StartAttach()
	{
		UnityEngine.RaycastHit myHit;
		// Casts 3 units straight down; the hit collider needs a rigidbody with Vehicle, canBeLifted
		// and collision detection on.
		if (UnityEngine.Physics.Raycast(attachPoint.position, -UnityEngine.Vector3.up, out myHit, 3f, attachLayerMask.value) && myHit.collider.attachedRigidbody && myHit.collider.attachedRigidbody.gameObject.GetComponent(typeof(Vehicle)) && ((Vehicle) myHit.collider.attachedRigidbody.gameObject.GetComponent(typeof(Vehicle))).canBeLifted && myHit.collider.attachedRigidbody.detectCollisions)
		{
			otherObject = myHit.collider.attachedRigidbody.gameObject;
			// Gravity is off while the object is held so it does not sag between MovePosition
			// steps; EndAttach turns it back on.
			otherObject.rigidbody.useGravity = false;
		}
		else
		{
			otherObject = null;
		}
		UnityEngine.Debug.DrawRay(attachPoint.position, -UnityEngine.Vector3.up, UnityEngine.Color.red, 5f);
		UnityEngine.Debug.Log(otherObject);
	}
	
	[UnityEngine.RPC]
	public virtual void EndAttach()
	{
		if (otherObject)
		{
			otherObject.rigidbody.useGravity = true;
		}
		otherObject = null;
	}
}
