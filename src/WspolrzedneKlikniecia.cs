/*
 * Turns a fresh left click or touch into a world point by raycasting from the main camera, stores
 * it in pozycjaKlikniecia, moves the crosshair there and sets ManagerGry.fStrzelaj so the shooting
 * code picks it up. LateUpdate calls only the variant that hits any collider; the terrain-only
 * variant is kept beside it. Both do nothing while a canvas is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WspolrzedneKlikniecia : MonoBehaviour {
	Camera kamera;

	[SerializeField] MeshCollider koliderTerenu;
	[SerializeField] Transform celownikZPlaca;
	Ray promien;
	public Vector3 pozycjaKlikniecia;

	void PozycjaKliknieciaWTeren() {
		// A click or a touch that has just begun passes this gate; a touch aims at its own point.
		if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			if(ManagerGry.instancja.AktywnyCanvas) {
				return;
			}

			// The mouse ray is built first and replaced by the touch ray when a touch has begun.
			promien = kamera.ScreenPointToRay(Input.mousePosition);

			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
				promien = kamera.ScreenPointToRay(Input.GetTouch(0).position);
			}
		
			// Tests only the terrain collider, up to 1000 units along the ray.
			if (koliderTerenu.Raycast(promien, out var h, 1000)) {
				pozycjaKlikniecia = h.point;
				// The crosshair keeps its own height and takes only x and z from the hit.
				celownikZPlaca.position = new Vector3(pozycjaKlikniecia.x, celownikZPlaca.position.y, pozycjaKlikniecia.z);
				ManagerGry.instancja.fStrzelaj = true;
			}
		}
	}

	void PozycjaKliknieciaWDowolnyCel() {
		if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			if(ManagerGry.instancja.AktywnyCanvas) {
				return;
			}

			promien = kamera.ScreenPointToRay(Input.mousePosition);

			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
				promien = kamera.ScreenPointToRay(Input.GetTouch(0).position);
			}

			// Hits the nearest collider of any object within 1000 units, and the crosshair takes
			// the full hit point, height included.
			if (Physics.Raycast(promien, out var h, 1000)) {
				pozycjaKlikniecia = h.point;
				celownikZPlaca.position = pozycjaKlikniecia ;
				ManagerGry.instancja.fStrzelaj = true;
			}
		}
	}

	void Start() {
		kamera = Camera.main;
	}

	void LateUpdate() {
		PozycjaKliknieciaWDowolnyCel();
	}
}
