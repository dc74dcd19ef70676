/*
 * Gives each of the renderer's materials except the first a texture loaded from a Resources
 * folder. The texture is chosen at random or by a fixed 1-based index. The first material is
 * shifted out of the list before the loop and pushed back after it, so it keeps its own texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class RandomTextures : UnityEngine.MonoBehaviour
{
	public UnityScript.Lang.Array myMats = new UnityScript.Lang.Array();
	
	public string textureFolderName;
	
	public bool isRandom = true;
	
	public int textureNumber = 1;
	
	private UnityEngine.Material firstMaterial;
	
	private UnityEngine.Texture2D myTexture;
	
	private object[] myTextures;
	
	public virtual void Start()
	{
		myTextures = UnityEngine.Resources.LoadAll(textureFolderName, typeof(UnityEngine.Texture2D));
		myMats = renderer.materials;
		object shifted = myMats.Shift();
		if (!(shifted is UnityEngine.Material)) { shifted = Boo.Lang.Runtime.RuntimeServices.Coerce(shifted, typeof(UnityEngine.Material)); }
		firstMaterial = (UnityEngine.Material) shifted;
		System.Collections.IEnumerator materialEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(myMats);
		while (materialEnumerator.MoveNext())
		{
			object current = materialEnumerator.Current;
			if (!(current is UnityEngine.Material)) { current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Material)); }
			UnityEngine.Material material = (UnityEngine.Material) current;
			object chosenTexture;
			if (isRandom)
			{
				// Integer Range excludes its maximum, so with 4 textures it yields 0 to 3.
				chosenTexture = myTextures[UnityEngine.Random.Range(0, myTextures.Length)];
			}
			else
			{
				// textureNumber counts from 1: a value of 1 picks the first loaded texture, and
				// the folder must hold at least that many textures.
				chosenTexture = myTextures[textureNumber - 1];
			}
			if (!(chosenTexture is UnityEngine.Texture2D)) { chosenTexture = Boo.Lang.Runtime.RuntimeServices.Coerce(chosenTexture, typeof(UnityEngine.Texture2D)); }
			myTexture = (UnityEngine.Texture2D) chosenTexture;
			material.mainTexture = myTexture;
			// Writes the material back into the array slot the enumerator is on.
			UnityScript.Lang.UnityRuntimeServices.Update(materialEnumerator, material);
		}
		myMats.Unshift(firstMaterial);
	}
}
