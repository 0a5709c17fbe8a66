using UnityEngine;

/// <summary>
/// The scene's game manager: the joystick, the camera, the local player and the fire flag.
/// WspolrzedneKlikniecia sits on its object.
/// </summary>
public class ManagerGry : MonoBehaviour {
	public static ManagerGry instancja;

	public Joystick joystick;
	public Camera kamera;
	public GameObject objektGraczLokalny;
	public bool fStrzelaj;
	public bool AktywnyCanvas;	//otwarty canvas UI - klik nie celuje

	void Awake() {
		instancja = this;
	}
}
