using UnityEngine;

/// <summary>
/// Gives scripts the object that carries ManagerSieci.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager gameManager;

	void Awake() {
		gameManager = this;
	}
}
