// Stand-in for Unity's engine (not Unity itself): legacy networking for one local peer. There is no
// transport: RPCs for this peer run here, calls for other peers are logged, and buffered calls are kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Keeps one peer's network state in Network's static fields, which NetworkView.RPC,
	/// Instantiate, Join and Leave read and change, and which Reset returns to a disconnected
	/// start.
	/// </summary>
	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum NetworkDisconnection { LostConnection, Disconnected }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute {}

	public struct NetworkPlayer {
		internal int index;
		internal int listenPort;

		/// <summary>
		/// The address is fixed in this stub, unlike Unity, which reports the player's own address.
		/// </summary>
		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return listenPort; } }
		public string externalIP { get { return "127.0.0.1"; } }
		public int externalPort { get { return listenPort; } }

		public static bool operator == (NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator != (NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals (object other) { return other is NetworkPlayer && (NetworkPlayer)other == this; }
		public override int GetHashCode () { return index; }
		public override string ToString () { return index.ToString(); }
	}

	// What an RPC method taking it last learns of its call.
	public struct NetworkMessageInfo {
		public NetworkPlayer sender;
	}

	public struct NetworkViewID {
		internal int id;
		// Scene objects belong to the server, player 0.
		internal NetworkPlayer owner;
		public override string ToString () { return "AllocatedID: " + id; }
	}

	public class NetworkView : Behaviour {
		public int group;
		public NetworkViewID viewID;

		public bool isMine { get { return viewID.owner == Network.player; } }

		public void RPC (string name, RPCMode mode, params object[] args) {
			if (Network.peerType == NetworkPeerType.Disconnected) {
				Debug.LogError("Can't send RPC function since no connection was started.");
				return;
			}
			// Only the group and sender are kept, and Join never replays them, unlike Unity, which
			// sends buffered RPCs to players who connect later.
			if (mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered) Network.buffered.Add(new Network.Call { group = group, sender = Network.player });
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer)) Run(name, args, Network.player);
			else Debug.Log("RPC " + name + " sent to " + (mode == RPCMode.Server ? "the server" : "other peers"));
		}

		// Runs the RPC in every script of this object that has a matching [RPC] method, with the
		// sender's NetworkMessageInfo added for a method that takes one last.
		internal void Run (string name, object[] args, NetworkPlayer sender) {
			if (!gameObject) return;
			bool found = false;
			foreach (Component c in gameObject.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (m.Name != name || !m.IsDefined(typeof(RPC), true) || !Matches(m.GetParameters(), args)) continue;
					found = true;
					object result = Engine.Run(m, b, m.GetParameters().Length > args.Length ? args.Append(new NetworkMessageInfo { sender = sender }).ToArray() : args);
					if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
					break;
				}
			}
			if (!found) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + gameObject.name + "'");
		}

		static bool Matches (ParameterInfo[] parameters, object[] args) {
			int count = parameters.Length > 0 && parameters[parameters.Length - 1].ParameterType == typeof(NetworkMessageInfo) ? parameters.Length - 1 : parameters.Length;
			if (count != args.Length) return false;
			for (int i = 0; i < args.Length; i++) if (args[i] != null && !parameters[i].ParameterType.IsInstanceOfType(args[i])) return false;
			return true;
		}
	}

	public static class Network {
		internal sealed class Call {
			internal int group;
			internal NetworkPlayer sender;
		}

		internal static List<Call> buffered = new List<Call>();
		static List<NetworkPlayer> peers = new List<NetworkPlayer>();
		static int nextPlayer = 1, nextViewID = 1;
		static bool disconnecting;
		public static NetworkPeerType peerType;
		public static NetworkPlayer player;
		public static bool isMessageQueueRunning = true;
		public static int minimumAllocatableViewIDs = 100;
		internal static int levelPrefix;

		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
		public static NetworkPlayer[] connections { get { return peers.ToArray(); } }

		internal static void Reset () {
			buffered.Clear(); peers.Clear();
			peerType = NetworkPeerType.Disconnected;
			player = new NetworkPlayer();
			isMessageQueueRunning = true;
			minimumAllocatableViewIDs = 100;
			nextPlayer = 1; nextViewID = 1; levelPrefix = 0;
			disconnecting = false;
		}

		// A host call: this peer becomes the server.
		public static void InitializeServer (int connections, int listenPort, bool useNat) {
			// The connection limit and the NAT flag are ignored in this stub, unlike Unity, which
			// uses them.
			peerType = NetworkPeerType.Server;
			player = new NetworkPlayer { index = 0, listenPort = listenPort };
			nextPlayer = 1;
		}

		// This peer becomes a client of a stand-in server, player 0.
		public static void Connect (string ip, int remotePort) {
			peerType = NetworkPeerType.Client;
			player = new NetworkPlayer { index = 1, listenPort = remotePort };
			peers.Add(new NetworkPlayer { index = 0, listenPort = remotePort });
			Engine.SendToAll("OnConnectedToServer", null);
		}

		internal static NetworkPlayer Join () {
			NetworkPlayer joined = new NetworkPlayer { index = nextPlayer++, listenPort = player.listenPort };
			peers.Add(joined);
			Engine.SendToAll("OnPlayerConnected", joined);
			return joined;
		}

		internal static void Leave (NetworkPlayer left) {
			peers.Remove(left);
			Engine.SendToAll("OnPlayerDisconnected", left);
		}

		public static void Disconnect (int timeout) {
			if (peerType == NetworkPeerType.Disconnected || disconnecting) return;
			disconnecting = true;
			Engine.SendToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
			peerType = NetworkPeerType.Disconnected;
			player = new NetworkPlayer();
			peers.Clear();
			disconnecting = false;
		}

		public static Object Instantiate (Object prefab, Vector3 position, Quaternion rotation, int group) {
			return Engine.Clone(prefab, position, rotation, copy => {
				foreach (NetworkView view in copy.GetComponentsInChildren(typeof(NetworkView))) {
					view.viewID = AllocateViewID();
					view.group = group;
				}
			});
		}

		public static NetworkViewID AllocateViewID () { return new NetworkViewID { id = nextViewID++, owner = player }; }
		public static void SetLevelPrefix (int prefix) { levelPrefix = prefix; }
		/// <summary>
		/// Always 0 in this stub, unlike Unity, which reports the measured ping to that player.
		/// </summary>
		public static int GetAveragePing (NetworkPlayer target) { return 0; }

		public static void DestroyPlayerObjects (NetworkPlayer owner) {
			foreach (GameObject go in Engine.objects.ToArray()) {
				NetworkView view = go.networkView;
				if (view && view.viewID.id != 0 && view.viewID.owner == owner) Object.Destroy(go);
			}
		}

		public static void RemoveRPCs (NetworkPlayer sender) { buffered.RemoveAll(c => c.sender == sender); }
		public static void RemoveRPCsInGroup (int group) { buffered.RemoveAll(c => c.group == group); }
	}

	public static class MasterServer {
		/// <summary>
		/// An empty body in this stub, unlike Unity, which removes the host from the master
		/// server's list.
		/// </summary>
		public static void UnregisterHost () {}
	}
}
