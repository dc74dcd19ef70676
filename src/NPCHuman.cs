/*
 * Gives an NPC a behaviour component and a random texture variant chosen by humanType. Each type
 * sets a first column (humanStart) and a spread (humanIndex) in a texture strip 64 columns wide,
 * then adds the behaviour component by its class name.
 */
using UnityEngine;

public class NPCHuman : MonoBehaviour {
	
	public string humanType = "random";
	private float offset;
	private int humanIndex;
	private int humanStart;
	
	public virtual void Start () {
		if( humanType == "random" )
		{
			humanIndex = 15;
			humanStart = 0;
			
			gameObject.AddComponent("NPCRandom");
		}
		else
		{
			if( humanType == "police" )
			{
				humanIndex = 3;
				humanStart = 16;
				
				gameObject.AddComponent("NPCPolice");
			}	

			if( humanType == "soldier" )
			{
				humanIndex = 3;
				humanStart = 20;
				
				gameObject.AddComponent("NPCSoldier");
			}		

			if( humanType == "prisoner" )
			{
				humanIndex = 3;
				humanStart = 24;
				
				gameObject.AddComponent("NPCPrisoner");
			}	

			if( humanType == "brooklyn" )
			{
				humanIndex = 0;
				humanStart = 24;
				
				gameObject.AddComponent("NPCBrooklyn");
			}
			
			if( humanType == "freesong" )
			{
				humanIndex = 0;
				humanStart = 25;
				
				gameObject.AddComponent("NPCFreesong");
			}
			
			if( humanType == "smokes" )
			{
				humanIndex = 0;
				humanStart = 26;
				
				gameObject.AddComponent("NPCSmokes");
			}
			
			if( humanType == "watts" )
			{
				humanIndex = 0;
				humanStart = 27;
				
				gameObject.AddComponent("NPCWatts");
			}
			
			if( humanType == "trudy" )
			{
				humanIndex = 0;
				humanStart = 28;
				
				gameObject.AddComponent("NPCTrudy");
			}
			
			if( humanType == "pressworth" )
			{
				humanIndex = 0;
				humanStart = 29;
				
				gameObject.AddComponent("NPCPressworth");
			}			
			
			if( humanType == "zombie" )
			{
				humanIndex = 3;
				humanStart = 30;
				
				gameObject.AddComponent("NPCZombie");
			}
		}
		// The column is humanStart plus a rounded random value from 0 to humanIndex. For "police"
		// that gives columns 16 to 19, so the offset runs from 16/64 = 0.25 to 19/64 ≈ 0.297.
		offset = ( Mathf.Round( Random.value*(humanIndex) ) + humanStart)/64;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (offset, 0));
	}
}
