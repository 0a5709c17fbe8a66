using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class ruchBohatera : NetworkBehaviour {
	public float moveSpeed = 8;
	public Joystick joystick;
	public GameObject slotKamery;

	[SerializeField] Animator animator;
	[SerializeField] NetworkAnimator netAnimator;

	[SerializeField] GameObject pociskPrefab;
	public Transform slotNaPocisk;
	bool fUstawionoNaCel;

	void Start() {
		//INIT
		gameObject.GetComponent<Rigidbody>().transform.rotation = Quaternion.LookRotation(Vector3.zero);
		// The delay gives the local player flag and the scene managers time to be ready before the
		// camera is bound.
		Invoke("OpoznioneSprawdzenie", 0.5f);						//bardzo niedobre rozwiązanie, ale działa

		netAnimator = GetComponent<NetworkAnimator>();
		netAnimator.gameObject.SetActive(true);
	}

	void OpoznioneSprawdzenie() {
		if (isLocalPlayer) {
			ManagerGry.instancja.objektGraczLokalny = gameObject;
			joystick = ManagerGry.instancja.joystick;
			var kamera = ManagerGry.instancja.kamera;

			kamera.transform.position = slotKamery.transform.position;
			kamera.GetComponent<ruchKamery>().Gracz = gameObject.transform;
			// The offset is the slot position minus the hero position; ruchKamery keeps this
			// distance from then on.
			kamera.GetComponent<ruchKamery>().ofsetKamery = kamera.GetComponent<ruchKamery>().transform.position - kamera.GetComponent<ruchKamery>().Gracz.position;
			kamera.transform.LookAt(gameObject.transform);
		}
	}

	//Na przycisk
	public void Pal() {
		// NetworkAnimator sends the trigger to the other clients, so the shooting animation is
		// seen everywhere.
		netAnimator.SetTrigger("trPal");
	}
	public void JD() {
		netAnimator.SetTrigger("trJD");
	}
	public void RPG() {
		netAnimator.SetTrigger("trZPlecowWyrzutniaRakiet");
	}

	[Command]
	void CmdStrzelaj(Vector3 kierunekStrzalu) {
		GameObject pocisk = Instantiate(pociskPrefab, slotNaPocisk.transform.position, Quaternion.identity);
		pocisk.GetComponent<pocisk>().Parametry(kierunekStrzalu);
		NetworkServer.Spawn(pocisk);
	}


	void Update() {

		//Skrypt ma tylko działać po stronie Klienta - Lokalnego odtwarzacza
		if (!isLocalPlayer || joystick == null) {
			return;
		}

		Vector3 move = Vector3.right * joystick.X + Vector3.forward * joystick.Y;

		if (move != Vector3.zero) {
			gameObject.GetComponent<Rigidbody>().transform.rotation = Quaternion.LookRotation(move);

			if (move.magnitude > 0.5f) {
				gameObject.GetComponent<Rigidbody>().transform.Translate(move * moveSpeed * Time.deltaTime, Space.World); //Daje ruch gracaza Z joystick
			}
		}

		//Ognia z broni
		if (ManagerGry.instancja.fStrzelaj == false) {
			return;
		}
		// Cleared before aiming so one click fires exactly one shot.
		ManagerGry.instancja.fStrzelaj = false;

		// Uses the body's own height so turning the torso keeps it level instead of tilting toward
		// the ground.
		Vector3 pozycjaCelownika = new Vector3(ManagerGry.instancja.GetComponent<WspolrzedneKlikniecia>().pozycjaKlikniecia.x, gameObject.GetComponent<Rigidbody>().transform.position.y,
			ManagerGry.instancja.GetComponent<WspolrzedneKlikniecia>().pozycjaKlikniecia.z);
		Vector3 pozycjaCelownikaDolna = ManagerGry.instancja.GetComponent<WspolrzedneKlikniecia>().pozycjaKlikniecia;

		gameObject.GetComponent<Rigidbody>().transform.LookAt(pozycjaCelownika);      //korpus celuje w lokację kliknięcia ( żeby w razie strzelenia z karabinu nie celował gdzieś w niebo)

		//OPCJA gdy kula na placu
		// The barrel slot points at the true hit point, height included, so shots can go downward
		// to the ground.
		slotNaPocisk.LookAt(pozycjaCelownikaDolna);
		CmdStrzelaj(slotNaPocisk.forward);
	}
}
