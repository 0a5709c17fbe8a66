using UnityEngine;

/// <summary>
/// A projectile: flies along the direction handed to Parametry at its speed.
/// </summary>
public class pocisk : MonoBehaviour {
	public float predkosc = 20;
	Vector3 kierunekLotu;

	public void Parametry(Vector3 kierunek) {
		kierunekLotu = kierunek;
	}

	void Update() {
		transform.Translate(kierunekLotu * predkosc * Time.deltaTime, Space.World);
	}
}
