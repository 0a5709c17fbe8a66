using System;
using UnityEngine;

/// <summary>
/// The stick: X and Y in -1..1, read each frame from the axes "Horizontal" and "Vertical".
/// </summary>
public class Joystick : MonoBehaviour {
	public JoystickTyp typ = JoystickTyp.WszystkieOsie;
	public float X { get; private set; }
	public float Y { get; private set; }

	void Update() {
		// Poziomy pomija oś pionową, Pionowy poziomą
		X = typ == JoystickTyp.Pionowy ? 0 : Math.Clamp(Input.GetAxis("Horizontal"), -1, 1);
		Y = typ == JoystickTyp.Poziomy ? 0 : Math.Clamp(Input.GetAxis("Vertical"), -1, 1);
	}
}
