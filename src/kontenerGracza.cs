/*
 * Networked player container. For the local player, a delayed setup registers it with ManagerGry,
 * takes the shared joystick, attaches the follow camera, then asks the server to swap it for the
 * selected character prefab. Keys 3 and 4 request those prefab ids directly, and LateUpdate moves
 * it by joystick. The server command builds the new object, hands the connection over to it and
 * destroys the old one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class kontenerGracza : NetworkBehaviour {
	public float moveSpeed = 8;

	public Joystick joystick;
	public GameObject slotKamery;

	void OpoznioneSprawdzenie() {
		ManagerGry.instancja.objektGraczLokalny = gameObject;
		joystick = ManagerGry.instancja.joystick;
		var kamera = ManagerGry.instancja.kamera;
		kamera.transform.position = slotKamery.transform.position;
		kamera.GetComponent<ruchKamery>().Gracz = gameObject.transform;
		// The camera was just placed at slotKamery, so the offset equals slot position minus
		// player position, and ruchKamery holds the camera there.
		kamera.GetComponent<ruchKamery>().ofsetKamery = kamera.GetComponent<ruchKamery>().transform.position - kamera.GetComponent<ruchKamery>().Gracz.position;
		kamera.transform.LookAt(gameObject.transform);
		CmdZmienPrefabrykatGracza(GameManager.gameManager.GetComponent<ManagerSieci>().idAktywnaPostac);
	}

	void Start() {
		gameObject.GetComponent<Rigidbody>().transform.rotation = Quaternion.LookRotation(Vector3.zero);
		if (!isLocalPlayer) {
			return;
		}
		// Invoke finds the method by its string name, so renaming OpoznioneSprawdzenie stops it
		// running without any compile error.
		Invoke("OpoznioneSprawdzenie", 0.5f);	//bardzo niedobre rozwiązanie, ale działa
	}

	/// <summary>
	/// Requests the same swap as the delayed setup, using ManagerSieci.idAktywnaPostac.
	/// </summary>
	void Podmien() {
		CmdZmienPrefabrykatGracza(GameManager.gameManager.GetComponent<ManagerSieci>().idAktywnaPostac);
	}
	
	void Update() {
		if (!isLocalPlayer) {
			return;
		}

		if (Input.GetKeyDown(KeyCode.Alpha3)) {
			CmdZmienPrefabrykatGracza(3);
		}

		if (Input.GetKeyDown(KeyCode.Alpha4)) {
			CmdZmienPrefabrykatGracza(4);
		}
	}

	void LateUpdate() {
		if (!isLocalPlayer || !joystick) {
			return;
		}

		// Joystick X drives world x and Y drives world z; for example (0.3, 0.3) has magnitude
		// about 0.42.
		Vector3 move = Vector3.right * joystick.X + Vector3.forward * joystick.Y;

		if (move != Vector3.zero) {
			gameObject.GetComponent<Rigidbody>().transform.rotation = Quaternion.LookRotation(move);

			// Input of magnitude 0.5 or less only turns the object, so the (0.3, 0.3) example
			// rotates without moving.
			if (move.magnitude <= 0.5f) return;
			// At full deflection (1, 0) it moves 8 world units per second along x.
			gameObject.GetComponent<Rigidbody>().transform.Translate(move * moveSpeed * Time.deltaTime, Space.World);
		}
	}

	[Command]
	public void CmdZmienPrefabrykatGracza(int id) {
		//w tej funkcji musimy zabawić się z hierarchią. http://answers.unity.com/answers/1348256/view.html
		// ElementAtOrDefault returns null past the end, so both checks drop invalid indices
		// without spawning.
		if (id < 0) {
			return;
		}
		var prefab = GameManager.gameManager.GetComponent<ManagerSieci>().prefabPostaci.ElementAtOrDefault(id);
		if (prefab == null) {
			return;
		}
		// The new instance starts at the old object's position.
		var gobj = Instantiate(prefab);
		gobj.transform.position = gameObject.transform.position;
		if (!isServer) {
			NetworkServer.Spawn(gobj);		//spawnuje stronę serwerową naszego nowego prefaba. UWAGA PTASZKA - na tym dziale SPAWN nie może być DISABLED 
		}
		// The old object is removed after a one-second delay, not at once.
		Destroy(gameObject, 1f);
		// Makes the new object the player object for this client's connection.
		NetworkServer.ReplacePlayerForConnection(connectionToClient, gobj);

	}
}
