using UnityEngine;
using Xunit;

public class DamageTests : SceneTest {
	static AttackBox Hit (Vector3 at, float damage) {
		AttackBox box = (AttackBox)Make("AttackBox", at, typeof(BoxCollider), typeof(Rigidbody), typeof(AttackBox)).GetComponent(typeof(AttackBox));
		box.rigidbody.useGravity = false;
		box.damage = damage;
		return box;
	}

	[Fact]
	public void AttackBoxHitsWearDownADestructionUntilItIsSmashed () {
		Network.InitializeServer(8, 25000, false);
		Destruction target = null;
		Load(() => {
			target = (Destruction)Make("Tower", Vector3.zero, typeof(NetworkView), typeof(BoxCollider), typeof(Renderer), typeof(Destruction)).GetComponent(typeof(Destruction));
			target.destructionType = destructionList.Smash;
			target.health = 10;
		});
		for (int i = 0; i < 3; i++) {
			Hit(Vector3.zero, 2.5f);
			Host.Step();
		}
		// Each hit is truncated after subtracting: 10, 7, 4, 1.
		Assert.Equal(1, target.health);
		Hit(Vector3.zero, 2.5f);
		Host.Step();
		Assert.Equal(0, target.health);
		Assert.True(target == null);
	}
}
