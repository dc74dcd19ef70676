/*
 * Checks that each collider-adding script leaves a collider of its kind carrying its field
 * settings, and adds none to an object that already has a collider.
 */
using UnityEngine;
using Xunit;

public class ColliderTests : SceneTest {
	[Fact]
	public void AddColliderScriptsAddTheirColliderInAwake () {
		Mesh mesh = new Mesh();
		AddBoxCollider a = null; AddSphereCollider b = null; AddMeshCollider c = null;
		// The script fields are written after AddComponent returns, yet the colliders end up
		// carrying them, so the scripts read their fields later than AddComponent.
		Load(() => {
			a = new GameObject("A").AddComponent<AddBoxCollider>();
			a.colliderCenterY = 1; a.colliderSizeX = 2; a.trigger = true;
			b = new GameObject("B").AddComponent<AddSphereCollider>();
			b.colliderRadius = 3; b.colliderCenterZ = 4;
			c = new GameObject("C").AddComponent<AddMeshCollider>();
			c.colliderMesh = mesh; c.isConvex = c.trigger = true;
		});
		BoxCollider box = a.GetComponent<BoxCollider>();
		// colliderCenterY 1 gives center (0, 1, 0) and colliderSizeX 2 gives size (2, 0, 0), so
		// size components left unset stay 0.
		Assert.True(box.center == Vector3.up && box.size == Vector3.right * 2 && box.isTrigger);
		SphereCollider ball = b.GetComponent<SphereCollider>();
		Assert.True(ball.radius == 3 && ball.center == Vector3.forward * 4);
		MeshCollider hull = c.GetComponent<MeshCollider>();
		Assert.True(hull.sharedMesh == mesh && hull.convex && hull.isTrigger);
	}

	[Fact]
	public void AnExistingColliderIsKeptUnchanged () {
		GameObject go = Make("Wall", Vector3.zero, typeof(SphereCollider), typeof(AddBoxCollider), typeof(AddSphereCollider), typeof(AddMeshCollider));
		Assert.True(go.GetComponent<SphereCollider>().radius == 0.5f && go.GetComponent<BoxCollider>() == null && go.GetComponent<MeshCollider>() == null);
	}
}
