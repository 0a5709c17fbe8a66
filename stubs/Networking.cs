// A plain stand-in of the engine's old networking layer, written from what this project calls; it is
// not the engine. A single-process host: the server and its one local client, so a command runs in place.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Networking {
	public class CommandAttribute : Attribute {}

	public class NetworkConnection {
		public GameObject player;
	}

	public class NetworkBehaviour : MonoBehaviour {
		public bool isServer => true;
		public bool isLocalPlayer => connectionToClient != null && connectionToClient.player == gameObject;
		public NetworkConnection connectionToClient { get; internal set; }
	}

	public static class NetworkServer {
		static readonly List<GameObject> spawned = new List<GameObject>();

		public static void Spawn(GameObject obj) => spawned.Add(obj);

		// stary gracz traci isLocalPlayer
		public static bool ReplacePlayerForConnection(NetworkConnection conn, GameObject player) {
			conn.player = player;
			foreach (var skrypt in player.components.OfType<NetworkBehaviour>()) {
				skrypt.connectionToClient = conn;
			}
			return true;
		}
	}

	public class NetworkAnimator : NetworkBehaviour {
		public void SetTrigger(string triggerName) => GetComponent<Animator>().SetTrigger(triggerName);
	}
}
