/*
 * Checks the small motion scripts frame by frame: acceleration, spinning, floating, look-at and
 * face-camera turning, sun facing, and the skyhook's rotors and take-off. New makes an object
 * named after the component type, with any extra components. Child finds or creates a
 * slash-separated path of children for scripts that look up their parts by path.
 */
using UnityEngine;
using Xunit;

public class MovementTests : SceneTest {
	static T New<T> (params System.Type[] more) where T : Component { return Make(typeof(T).Name, Vector3.zero, more).AddComponent<T>(); }

	static Transform Child (Transform t, string path) {
		foreach (string n in path.Split('/')) { Transform c = t.Find(n) ?? new GameObject(n).transform; c.parent = t; t = c; }
		return t;
	}

	static bool Near (float a, float b) { return Mathf.Abs(a - b) < 0.01f; }

	static void Faces (Vector3 to, params Component[] all) {
		foreach (Component c in all) Assert.True(Vector3.Distance(to.normalized, c.transform.forward) < 0.01f);
	}

	[Fact]
	public void AccelerateSpeedsUpByMyAccelEachFrame () {
		Accelerate a = New<Accelerate>();
		a.translateVector = Vector3.forward; a.myAccel = 1;
		Host.Step();
		// The first step leaves it at rest. After 0.04 s more it has reached about 0.06.
		Assert.Equal(0, a.transform.position.z);
		Host.Run(0.04f);
		Assert.True(Near(a.transform.position.z, 0.06f));
	}

	[Fact]
	public void RotateInPlaceTurnsFloatingAndNPCTurretOnlyWhileVisible () {
		RotateInPlace r = New<RotateInPlace>();
		r.rotateSpeedY = 50;
		Floating f = New<Floating>(typeof(Renderer));
		NPCTurret turret = New<NPCTurret>(typeof(Renderer));
		Transform rotator = Child(turret.transform, "turret/root/rotator");
		Host.Run(1);
		float y = f.transform.position.y;
		Assert.True(Near(r.transform.eulerAngles.y, 50) && Near(rotator.eulerAngles.y, 100));
		// Hiding the renderers stops both scripts. The float still moves once and then holds,
		// while the turret rotator gains only 2 more degrees in a whole second.
		f.renderer.enabled = turret.renderer.enabled = false;
		Host.Step();
		Assert.NotEqual(y, y = f.transform.position.y);
		Host.Run(1);
		Assert.True(f.transform.position.y == y && Near(rotator.eulerAngles.y, 102));
	}

	[Fact]
	public void LookAtFaceCameraAndFaceSunTurnToTheirTargets () {
		Transform t = Make("Target", new Vector3(10, 10, 0)).transform;
		Make("Cam", -Vector3.forward, typeof(Camera)).tag = "MainCamera";
		TimeOfDay time = New<TimeOfDay>();
		time.tag = "World"; time.enabled = false; time.timeOfDay = 0.5f;
		LookAt a = New<LookAt>(); a.target = t;
		LookAt_Smooth b = New<LookAt_Smooth>(); b.lookTarget = t;
		LookAtVertical c = New<LookAtVertical>(); c.target = t;
		LookAtVertical_Smooth d = New<LookAtVertical_Smooth>(); d.lookTarget = t;
		FaceCamera e = New<FaceCamera>();
		FaceSun sun = New<FaceSun>();
		Host.Run(2);
		Faces(new Vector3(1, 1, 0), a, b);
		Faces(Vector3.right, c, d);
		Faces(-Vector3.forward, e);
		// With timeOfDay at 0.5, the sun-facing object ends at a yaw of 108.25 degrees.
		Assert.True(Near(sun.transform.eulerAngles.y, 108.25f));
	}

	[Fact]
	public void NPCSkyhookSpinsRotorsAndAfterTakeOffFliesToFlyToAtSmooth () {
		NPCSkyhook hook = New<NPCSkyhook>();
		hook.power = 100;
		hook.flyTo = Make("Pad", Vector3.up * 10).transform;
		Transform main = Child(hook.transform, "skyhook/root/rotormain"), tail = Child(hook.transform, "skyhook/root/rotortail");
		Host.Run(0.5f);
		// Before take-off the rotors turn (main to 310 on z, tail to 50 on y, in 0.5 s) while the
		// body stays at y 0. One step after takeOff it has risen by 1.
		Assert.True(Near(main.eulerAngles.z, 310) && Near(tail.eulerAngles.y, 50) && hook.transform.position.y == 0);
		hook.takeOff();
		Host.Step();
		Assert.True(Near(hook.transform.position.y, 1));
	}
}
