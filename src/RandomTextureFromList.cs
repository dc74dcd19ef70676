/*
 * At start, gives every renderer material except the first a random texture from myTextures.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class RandomTextureFromList : MonoBehaviour {
	
	public Array myMats;
	private Material firstMaterial;
	
	private Texture2D myTexture;
	public Texture2D[] myTextures;
	
	public RandomTextureFromList(){
		myMats=new Array();
	}
	
	public virtual void Start () {
		myMats=new Array(renderer.materials);
		// The first material is removed so the loop skips it, then restored.
		firstMaterial=(Material)myMats.Shift();
		foreach (Material mat in myMats) {
			myTexture=myTextures[Random.Range(0,myTextures.Length)];
			mat.mainTexture=myTexture;
		}
		myMats.Unshift(firstMaterial);
	}
}
