using UnityEngine;

public class ConnectMenu : MonoBehaviour {
	
	public static bool isDedicated;
	// The demo (trial) lock: it starts on, and nothing turns it off.
	public static bool isDemo = true;
}
