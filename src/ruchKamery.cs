/*
 * Makes the camera follow Gracz at offset ofsetKamery, closing a fraction of the gap each frame
 * and looking at the target. LateUpdate drives it once a player script assigns Gracz and the
 * offset. The other methods can also rotate the offset around world up, by mouse X or by the arrow
 * keys, before following.
 */
using UnityEngine;

public class ruchKamery : MonoBehaviour {
	public Transform Gracz;

	/// <summary>
	/// Fraction of the remaining distance covered per frame; 0.125 closes one eighth of the gap.
	/// </summary>
	[Range(0.1f, 1f)]
	[Header("Options")] public float wspWygladzenia = 0.125f;
	public bool fObrocZaGraczem = true;
	public float PredkoscRotacji = 5;
	public bool fPatrzaNaGracza = false;
	public bool fObrocNaGracza = false;
	public Vector3 ofsetKamery;

	void Start() {
	}

	public void ObrocKamere () {
		if (fObrocNaGracza) {
			// Mouse X times PredkoscRotacji gives degrees of turn about world up this frame.
			Quaternion obrotKamery = Quaternion.AngleAxis(Input.GetAxis("Mouse X") * PredkoscRotacji, Vector3.up);
			ofsetKamery = obrotKamery * ofsetKamery;
		}

		Vector3 actualCamPosition = Gracz.position + ofsetKamery;
		// Slerp treats both positions as vectors from the world origin, not as a straight path.
		transform.position = Vector3.Slerp(transform.position, actualCamPosition, wspWygladzenia);
		if (fPatrzaNaGracza || fObrocNaGracza) {
			transform.LookAt(Gracz.position);
		}
	}

	void ObrocKamereZKlawisza() {
		if (Input.GetKey(KeyCode.LeftArrow)) {
			// Vector3.left.x is -1, so the left arrow turns -5 degrees per frame at speed 5, and
			// the right arrow +5.
			Quaternion obrotKamery = Quaternion.AngleAxis(Vector3.left.x * PredkoscRotacji, Vector3.up);
			ofsetKamery = obrotKamery * ofsetKamery;
		}

		if (Input.GetKey(KeyCode.RightArrow)) {
			Quaternion obrotKamery = Quaternion.AngleAxis(-Vector3.left.x * PredkoscRotacji, Vector3.up);
			ofsetKamery = obrotKamery * ofsetKamery;
		}
		Vector3 actualCamPosition = Gracz.position + ofsetKamery;
		transform.position = Vector3.Slerp(transform.position, actualCamPosition, wspWygladzenia);

		if (fPatrzaNaGracza || fObrocNaGracza) {
			transform.LookAt(Gracz.position);
		}
	}

	public void ObrocKamere_z_Palca() {
		Vector3 endCamPosition = Gracz.position + ofsetKamery;
		Vector3 actualCamPosition = Vector3.Lerp(transform.position, endCamPosition, wspWygladzenia);

		transform.position = actualCamPosition;
		transform.LookAt(Gracz.position);
	}

	void LateUpdate() {
		// Does nothing until a player script sets Gracz.
		if (Gracz == null) {
			return;
		}
		Vector3 endCamPosition = Gracz.position + ofsetKamery;
		// With 0.125, a camera 8 units from its goal moves 1 unit this frame.
		Vector3 actualCamPosition = Vector3.Lerp(transform.position, endCamPosition, wspWygladzenia);

		transform.position = actualCamPosition;
		transform.LookAt(Gracz.position);
	}

	void Update() {
	}
}
