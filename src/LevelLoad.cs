/*
 * Keeps one persistent object, in network group 5, that loads the "gameworld" scene on all peers
 * through a buffered RPC, pausing network messages and setting a new level prefix around each
 * load.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelLoad : MonoBehaviour
{
	public int								levelPrefix;
	
	public void Awake()
	{
		DontDestroyOnLoad(this);
		networkView.group = 5;
	}
	
	public void LoadLevelNow(int myLevelPrefix)
	{
		networkView.RPC("LoadNewLevel", RPCMode.AllBuffered, "gameworld", myLevelPrefix);
	}
	
	[RPC]
	public IEnumerator LoadNewLevel(string nextLevel, int newLevelPrefix)
	{
		levelPrefix = newLevelPrefix;
		
		Network.isMessageQueueRunning = false;
		Network.SetLevelPrefix(levelPrefix);
		Application.LoadLevel(nextLevel);
		yield return null;
		yield return null;
		// Messages stay paused for two frames after LoadLevel so the new scene's objects exist
		// before queued network messages are handled.
		Network.isMessageQueueRunning = true;
	}
}
