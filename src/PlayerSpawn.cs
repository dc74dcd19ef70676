/*
 * Manages the local player's avatar: SpawnPlayer shows a countdown through OnGUI, then
 * network-creates the selected character at a random spawn point of its team, while the vehicle
 * methods swap the avatar for a vehicle and back. Each swap first has every peer destroy the
 * current avatar by buffered RPC, and the spawning flag stops a second SpawnPlayer call during a
 * countdown.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class PlayerSpawn : MonoBehaviour {
	
	public bool isDemo;
	public DemoLockText demoLock;
	
	public GameObject playerCharacterPrefab;
	public GameObject playerVehiclePrefab;
	public GameObject staticVehicle;
	private GameObject spawnParent;
	public GameObject myPlayer;
	public int myCharacterHealth;
	public int myCharacterEnergy;
	public float humanTextureOffset;
	public float policeTextureOffset;
	public float soldierTextureOffset;
	
	public GameObject[] characterList;
	public GameObject[] spawnParentList;
	
	public int mySelection;
	
	private int mySpawnRoll;
	private Transform mySpawnPoint;
	private Array mySpawns;
	public int spawnTimer;
	
	private int myCount;
	private bool spawning;
	private Vector3 newSpawnPos;
	
	public GUISkin mySkin;
	public Texture barsUI;
	public Texture healthUI;
	public Texture energyUI;
	public Texture monsterReticleUI;
	public Texture cityReticleUI;
	public Texture enviroReticleUI;
	public Texture mapUI;
	public Texture markerCityUI;
	public Texture markerEnviroUI;
	public Texture markerMonsterUI;
	public Texture markerSelfUI;
	public Texture crosshairUI;
	
	public InGameMenu myMenu;
	
	public PlayerSpawn(){
		mySpawns=new Array();
	}
	
	public virtual void Awake () {
		isDemo=ConnectMenu.isDemo;
		// Outside demo mode the lock component is destroyed, not just left disabled.
		if (isDemo) {
			demoLock.enabled=true;
		}
		else {
			Destroy(demoLock);
		}
	}
	
	public virtual IEnumerator SpawnPlayer (){
		if (!spawning) {
			// A static vehicle the player had taken is re-enabled on every peer, buffered for late
			// joiners, before its reference is dropped.
			if (staticVehicle && playerVehiclePrefab) {
				staticVehicle.networkView.RPC("RespawnEnable",RPCMode.AllBuffered);
			}
			staticVehicle=null;
			DestroyMyPlayer();
			myCount=spawnTimer;
			spawning=true;
			// With spawnTimer 5 the screen shows 5, then one lower each second, near 1 when the
			// wait ends.
			InvokeRepeating("SpawnCount",1.0f,1.0f);
			yield return new WaitForSeconds(spawnTimer);
			CancelInvoke("SpawnCount");
			spawning=false;
			playerCharacterPrefab=characterList[mySelection];
			spawnParent=spawnParentList[mySelection];
			mySpawns=new Array(spawnParent.GetComponentsInChildren(typeof(SpawnPoint)));
			// Any spawn point of the team may be picked, the last one included.
			mySpawnRoll=Random.Range(0,mySpawns.length);
			mySpawnPoint=((Component)mySpawns[mySpawnRoll]).transform;
			// Any selection but 0 lands at a random spot within 3 units of the point on the ground
			// plane.
			if (mySelection!=0) {
				Vector2 randSpawnOffset=Random.insideUnitCircle*3;
				newSpawnPos=new Vector3(mySpawnPoint.position.x+randSpawnOffset.x,mySpawnPoint.position.y,mySpawnPoint.position.z+randSpawnOffset.y);
			}
			else {
				newSpawnPos=mySpawnPoint.position;
			}
			if (mySelection!=0) {
				myPlayer=(GameObject)Network.Instantiate(playerCharacterPrefab,newSpawnPos,mySpawnPoint.rotation,0);
			}
			else {
				// While an object tagged Trudy exists, selection 0 spawns nothing: a sound plays
				// and character selection reopens.
				if (!GameObject.FindWithTag("Trudy")) {
					myPlayer=(GameObject)Network.Instantiate(playerCharacterPrefab,newSpawnPos,mySpawnPoint.rotation,0);
				}
				else {
					myMenu.audio.Play();
					myMenu.charSelectOpen=true;
				}
			}
		}
	}
	
	/// <summary>
	/// The vehicle keeps the passed health, energy and motion; health is sent buffered so late
	/// joiners see it.
	/// </summary>
	public virtual void SpawnPlayerVehicleEnter (Vector3 vehiclePos, Quaternion vehicleRot, int myVehicleHealth, int myVehicleEnergy, Vector3 myVehicleVelocity, Vector3 myVehicleAngularVelocity){
		DestroyMyPlayer();
		myPlayer=(GameObject)Network.Instantiate(playerVehiclePrefab,vehiclePos,vehicleRot,0);
		myPlayer.networkView.RPC("SetPlayerHealth",RPCMode.AllBuffered,myVehicleHealth,myVehicleEnergy);
		myPlayer.rigidbody.velocity=myVehicleVelocity;
		myPlayer.rigidbody.angularVelocity=myVehicleAngularVelocity;
	}
	
	public virtual void SpawnPlayerVehicleExit (Vector3 playerExitSpawnPos, Quaternion playerExitSpawnRot){
		DestroyMyPlayer();
		// Clearing both vehicle fields keeps a later SpawnPlayer from re-enabling a vehicle.
		playerVehiclePrefab=null;
		staticVehicle=null;
		myPlayer=(GameObject)Network.Instantiate(playerCharacterPrefab,playerExitSpawnPos,playerExitSpawnRot,0);
		myPlayer.networkView.RPC("SetPlayerHealth",RPCMode.AllBuffered,myCharacterHealth,myCharacterEnergy);
	}
	
	public virtual void DestroyMyPlayer (){
		// myPlayer is not cleared here; each peer destroys the object when the RPC arrives.
		if (myPlayer) {
			myPlayer.networkView.RPC("DestroyMeNow",RPCMode.AllBuffered);
		}
	}
	
	public virtual void OnGUI (){
		if (spawning) {
			GUI.skin=mySkin;
			GUILayout.BeginArea(new Rect(((Screen.width*0.5f)-200),((Screen.height*0.5f)-128),400,600));
			GUILayout.Label(myCount.ToString(),"LabelHuge");
			GUILayout.EndArea();
		}
	}
	
	public virtual void SpawnCount (){
		myCount=(myCount-1);
	}
}
