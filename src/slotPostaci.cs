/*
 * Spins its object about world up at vObrotu degrees per second, each frame.
 */
using UnityEngine;

public class slotPostaci : MonoBehaviour {
	[Header("Options")] [Range(0, 100)] [SerializeField] float vObrotu = 10;

	void stalyObrot() {
		transform.Rotate(Vector3.up * Time.deltaTime * vObrotu, Space.World);
	}

	void Start() {
	}

	void Update() {
		stalyObrot();
	}
}
