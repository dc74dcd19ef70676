/*
 * Checks the texture-picking scripts: frame offsets on sprite sheets, UV scrolling, player and NPC
 * frame choice, random textures from a Resources folder or from a list, and the holoscreen's on
 * and off materials. New gives each object a Renderer and a NetworkView. Off and Mats read the
 * main texture offset and the material array that the asserts check.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TextureTests : SceneTest {
	static T New<T> () where T : Component { return Make(typeof(T).Name, Vector3.zero, typeof(Renderer), typeof(NetworkView)).AddComponent<T>(); }

	static Vector2 Off (Component c) { return c.renderer.material.GetTextureOffset("_MainTex"); }

	static Material[] Mats (Component c) { return c.renderer.materials; }

	[Fact]
	public void AnimatedTextureAndUIShowTheFrameAndUVAnimsScroll () {
		AnimatedTexture a = New<AnimatedTexture>();
		UVAnim u = New<UVAnim>();
		UVAnimConstant c = New<UVAnimConstant>();
		// After 3.5 s, UVAnim has scrolled y to 7 (2 × 3.5) and UVAnimConstant has scrolled x to
		// 3.5 (1 × 3.5).
		u.scrollSpeed = c.scrollSpeed = new Vector2(1, 2);
		AnimatedUI ui = New<AnimatedUI>();
		ui.animatedTexture = new Texture2D(60, 40) { name = "Sheet" };
		ui.rows = 2; ui.columns = 3; ui.scale = 1;
		Host.Run(3.5f);
		Assert.True(Off(a).x == 0.25f && Off(a).y == 0.75f);
		Assert.Equal(7, Off(u).y, 3);
		Assert.Equal(3.5, Off(c).x, 3);
		Assert.True(Shows("Sheet"));
	}

	[Fact]
	public void TextureOffsetPlayerTextureAndNPCHumanPickTheirFrame () {
		TextureOffset t = null; PlayerTexture p = null;
		Load(() => {
			t = New<TextureOffset>();
			t.groupLength = 3; t.groupStart = 4; t.totalFrames = 16;
			p = New<PlayerTexture>();
			p.offset = 16; p.myRend = p.renderer;
		});
		// Offset × 16 gives the frame, which must fall in the group starting at 4. A PlayerTexture
		// offset of 16 shows as an x of 0.25.
		float f = Off(t).x * 16, random = 0;
		Assert.True(f >= 4 && f <= 7 && Off(p).x == 0.25f);
		foreach (string type in "random random random police soldier prisoner brooklyn freesong smokes watts trudy pressworth zombie".Split(' ')) {
			NPCHuman h = New<NPCHuman>();
			h.humanType = type;
			Host.Step();
			// Each humanType adds the matching component, named "NPC" plus the type with its first
			// letter upper-cased. It is looked up in the same assembly as TextureOffset.
			Assert.NotNull(h.GetComponent(t.GetType().Assembly.GetType("NPC" + char.ToUpper(type[0]) + type.Substring(1))));
			// The frames of the three random humans (x × 64) are summed for the check below.
			if (type == "random") random += Off(h).x * 64;
		}
		// Frames 0-15; all on 0 is a 1 in 27000 chance.
		Assert.True(random > 0 && random <= 45);
	}

	[Fact]
	public void RandomTexturesTextureAllButTheFirstMaterial () {
		string dir = System.AppContext.BaseDirectory + "Resources/Signs/";
		Directory.CreateDirectory(dir);
		// Two 24-byte files named a and b in Resources/Signs give the scripts something to load.
		foreach (string f in new[] { "a", "b" }) File.WriteAllBytes(dir + f + ".png", new byte[24]);
		Texture2D own = new Texture2D(1, 1), listed = new Texture2D(1, 1);
		RandomTextures n = New<RandomTextures>(), r = New<RandomTextures>();
		n.textureFolderName = r.textureFolderName = "Signs";
		// With isRandom off, textureNumber 2 picks the second file, b.
		n.isRandom = false; n.textureNumber = 2;
		RandomTextureFromList l = New<RandomTextureFromList>();
		l.myTextures = new[] { listed };
		Component[] all = { n, r, l };
		foreach (Component c in all) c.renderer.sharedMaterials = new[] { new Material(null) { mainTexture = own }, new Material(null), new Material(null) };
		Host.Step();
		// Every script keeps material 0 as it was and textures the other two.
		foreach (Component c in all) Assert.True(Mats(c)[0].mainTexture == own && Mats(c)[1].mainTexture && Mats(c)[2].mainTexture);
		Assert.True(Mats(n)[1].mainTexture.name == "b" && Mats(n)[2].mainTexture.name == "b" && Mats(l)[2].mainTexture == listed);
	}

	[Fact]
	public void HoloscreenPlayAnimShowsOnForItsSeconds () {
		Network.InitializeServer(8, 25000, false);
		AnimatedTexture anim = New<AnimatedTexture>();
		Material on = anim.renderer.material, off = new Material(null);
		anim.gameObject.AddComponent<Holoscreen>().myOffMaterial = off;
		Host.Step();
		// The holoscreen starts on its off material. The 1 s PlayAnim RPC switches to the animated
		// material and enables AnimatedTexture, and after 1.1 s both revert.
		Assert.Same(off, anim.renderer.material);
		anim.networkView.RPC("PlayAnim", RPCMode.All, 1f);
		Host.Run(0.9f);
		Assert.True(anim.renderer.material == on && anim.enabled);
		Host.Run(0.2f);
		Assert.True(anim.renderer.material == off && !anim.enabled);
	}
}
