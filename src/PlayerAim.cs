/*
 * While the owner holds MoveY, the player's yaw turns toward myAimTarget and pitch and roll stay
 * as they are. Letting go clears the target.
 */
using System;

[Serializable]
public class PlayerAim : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform[] firePoints;
	
	public UnityEngine.GameObject myAimTarget;
	
	public bool inputLockHeld;
	
	private UnityEngine.LayerMask aimLayerMask;
	
	private PlayerUI myPlayerUI;
	
	public virtual void Awake()
	{
		if (!networkView.isMine)
		{
			enabled = false;
		}
		else
		{
			myPlayerUI = (PlayerUI) GetComponent(typeof(PlayerUI));
		}
	}
	
	public virtual void GetInput()
	{
		inputLockHeld = UnityEngine.Input.GetButton("MoveY");
	}
	
	public virtual void Update()
	{
		GetInput();
		if (inputLockHeld)
		{
			if (myAimTarget)
			{
				UnityEngine.Quaternion desiredRot = UnityEngine.Quaternion.LookRotation(myAimTarget.transform.position - transform.position);
				// LerpAngle takes the short way round, so from 350 to 10 degrees it turns 20
				// through 0. At 60 fps each frame covers about 8% of the remaining angle.
				float myYRot = UnityEngine.Mathf.LerpAngle(transform.rotation.eulerAngles.y, desiredRot.eulerAngles.y, 5 * UnityEngine.Time.deltaTime);
				UnityEngine.Quaternion newRot = transform.rotation;
				UnityEngine.Vector3 newEuler = newRot.eulerAngles;
				newEuler.y = myYRot;
				newRot.eulerAngles = newEuler;
				transform.rotation = newRot;
			}
		}
		else
		{
			myAimTarget = null;
		}
	}
}
