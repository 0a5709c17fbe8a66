/*
 * Builds the game scene in code and drives it from text commands. The constructor resets the
 * engine's static loop state and creates the scene objects and prefabs, wiring their scripts
 * through reflection. It then adds either a test walker or the player container, spawned through
 * the network layer. Main hands each line of standard input to Polecenie, which sets input or
 * calls Klatki. Klatki runs the frames, drops one-frame input after the first and returns a text
 * snapshot. Scene and input live in static engine state, so a new Scena replaces the last one's
 * scene.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The host's part: lays out the game scene as its scene file would, spawns the local player as the
/// network layer would, runs the frames and hands in the input typed on standard input.
/// </summary>
public class Scena {
	public readonly GameObject celownik, postument, chodzik;
	public readonly Joystick joystick;
	public readonly NetworkConnection polaczenie = new NetworkConnection();

	// gracz połączenia albo chodzik testowy
	public GameObject Gracz => chodzik ?? polaczenie.player;

	// argument: indeks wybranej postaci albo "test"
	public Scena(string argument) {
		// Objects, pending Invoke and Destroy calls, time and axes are static and would carry over
		// from an earlier Scena. Keys, touches and the click are dropped later by Pusc instead.
		PlayerLoop.Reset();
		Input.axes.Clear();

		// In the stub every collider is an endless plane at its object's height, so click rays
		// land on this ground at y 0.
		var ziemia = new GameObject("ziemia").AddComponent<MeshCollider>();
		celownik = new GameObject("celownik");
		var managery = new GameObject("managery");
		managery.AddComponent<GameManager>();
		var siec = managery.AddComponent<ManagerSieci>();
		var gra = managery.AddComponent<ManagerGry>();
		var klikniecia = managery.AddComponent<WspolrzedneKlikniecia>();
		Ustaw(klikniecia, "koliderTerenu", ziemia);
		Ustaw(klikniecia, "celownikZPlaca", celownik.transform);
		gra.joystick = joystick = new GameObject("joystick").AddComponent<Joystick>();
		var kamera = new GameObject("kamera") { tag = "MainCamera" };
		kamera.transform.position = new Vector3(0, 10, -10);
		kamera.transform.LookAt(Vector3.zero);
		gra.kamera = kamera.AddComponent<Camera>();
		kamera.AddComponent<ruchKamery>();
		postument = new GameObject("postument");
		postument.AddComponent<slotPostaci>();

		// prefabrykaty
		var prefabPocisku = PlayerLoop.Prefab("pocisk");
		// Prefabs stay out of the scene: AddComponent runs no Awake on them, and no frame reaches
		// them until Instantiate copies them.
		prefabPocisku.AddComponent<pocisk>();
		var uklad = PlayerLoop.Prefab("ukladCelowniczy").AddComponent<ukladCelowniczy>();
		uklad.celownikPoziomy = Dziecko(uklad.gameObject, "celownikPoziomy", new Vector3(0, 0, 1));
		uklad.celownikPionowy = Dziecko(uklad.gameObject, "celownikPionowy", new Vector3(0, 1, 0));
		// The prefabs are added in order, so index i of prefabPostaci is postac i; an index
		// outside 0..3, such as 9, matches none.
		for (int i = 0; i < 4; i++) {
			var postac = PlayerLoop.Prefab("postac" + i);
			postac.AddComponent<Rigidbody>();
			var animator = postac.AddComponent<Animator>();
			var bohater = postac.AddComponent<ruchBohatera>();
			Ustaw(bohater, "animator", animator);
			Ustaw(bohater, "netAnimator", postac.AddComponent<NetworkAnimator>());
			Ustaw(bohater, "pociskPrefab", prefabPocisku);
			bohater.slotKamery = Dziecko(postac, "slotKamery", new Vector3(0, 6, -8)).gameObject;
			bohater.slotNaPocisk = Dziecko(postac, "slotNaPocisk", new Vector3(0, 1.5f, 0.8f));
			var sloty = postac.AddComponent<slotyBohatera>();
			Ustaw(sloty, "prefabUkladCelowniczy", uklad.gameObject);
			sloty.slotCelownika = Dziecko(postac, "slotCelownika", new Vector3(0, 2, 0));
			siec.prefabPostaci.Add(postac);
		}

		if (argument == "test") {
			chodzik = new GameObject("chodzik");
			chodzik.AddComponent<Rigidbody>();
			chodzik.AddComponent<testRuchuBohatera>().slotKamery = Dziecko(chodzik, "slotKamery", new Vector3(0, 6, -8)).gameObject;
			return;
		}
		var kontener = PlayerLoop.Prefab("kontenerGracza");
		kontener.AddComponent<Rigidbody>();
		kontener.AddComponent<kontenerGracza>().slotKamery = Dziecko(kontener, "slotKamery", new Vector3(0, 6, -8)).gameObject;
		// "2" gives 2, "9" stays 9 though no prefab has that index, and text that is not a number
		// gives 0.
		siec.idAktywnaPostac = int.TryParse(argument, out var id) ? id : 0;
		// Instantiate has already run the copy's Awake when this call links it to polaczenie and
		// sets connectionToClient on its NetworkBehaviours, so only Start and later calls see the
		// link.
		NetworkServer.ReplacePlayerForConnection(polaczenie, UnityEngine.Object.Instantiate(kontener));
	}

	// jak inspektor: także prywatne pola [SerializeField]
	static void Ustaw(object skrypt, string pole, object wartosc) =>
		skrypt.GetType().GetField(pole, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(skrypt, wartosc);

	/// <summary>
	/// SetParent keeps the world place, so the position set after it is in world space. For a root
	/// at the origin, (0,6,-8) is 6 above it and 8 behind it along -z.
	/// </summary>
	static Transform Dziecko(GameObject ojciec, string nazwa, Vector3 pozycja) {
		var dziecko = new GameObject(nazwa).transform;
		dziecko.SetParent(ojciec.transform);
		dziecko.position = pozycja;
		return dziecko;
	}

	/// <summary>
	/// Pusc leaves axes alone, so the stick stays held over later Klatki calls until it is set
	/// again.
	/// </summary>
	public void Drazek(float x, float y) {
		Input.axes["Horizontal"] = x;
		Input.axes["Vertical"] = y;
	}

	public void Klik(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseButtonDown = true;
	}

	public void Dotyk(float x, float y) => Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });

	public void Klawisz(KeyCode klawisz) {
		Input.keys.Add(klawisz);
		Input.keysDown.Add(klawisz);
	}

	// przycisk UI: Pal, JD albo RPG bohatera gracza
	public void Przycisk(string metoda) {
		// This throws on the container, which has no ruchBohatera. It also throws for a name other
		// than the three, since the switch has no default arm, and Polecenie turns either case
		// into its error line.
		var bohater = Gracz.GetComponent<ruchBohatera>();
		((Action)(metoda switch { "Pal" => bohater.Pal, "JD" => bohater.JD, "RPG" => bohater.RPG }))();
	}

	public void Canvas(bool otwarty) => ManagerGry.instancja.AktywnyCanvas = otwarty;

	/// <summary>
	/// Runs the frames (a click, a touch or a key lasts for the first) and returns what a screen shows.
	/// </summary>
	public string Klatki(int liczba) {
		// For 5 frames this runs one frame with the input, then Pusc, then four more. For 0 or
		// less nothing runs, since Min gives at most 1 and Run skips a count below 1.
		PlayerLoop.Run(Math.Min(liczba, 1));
		Pusc();
		PlayerLoop.Run(liczba - 1);

		var gracz = Gracz;
		// The printed heading is atan2(x, z) in degrees: forward (0,0,1) gives 0.0, and (1,0,0)
		// gives 90.0.
		var przod = postument.transform.forward;
		return $"czas {Time.time:F2}\ngracz {gracz.name} {gracz.transform.position} przod {gracz.transform.forward}\n"
			+ $"kamera {Camera.main.transform.position}\ncelownik {celownik.transform.position}\n"
			+ $"pociski {string.Join(" ", UnityEngine.Object.FindObjectsOfType<pocisk>().Select(p => p.transform.position))}\n"
			+ $"animacje {string.Join(" ", gracz.GetComponent<Animator>()?.triggers ?? [])}\npostument {Math.Atan2(przod.x, przod.z) * 180 / Math.PI:F1}"
			+ string.Concat(UnityEngine.Object.FindObjectsOfType<ukladCelowniczy>().Select(u => "\nuklad celowniczy w " + u.transform.parent?.gameObject.name));
	}

	static void Pusc() {
		Input.mouseButtonDown = false;
		Input.touches.Clear();
		Input.keys.Clear();
		Input.keysDown.Clear();
	}

	// zwraca tekst do wypisania albo null
	public string Polecenie(string linia) {
		// An empty line leaves no words, so s[0] throws and the catch below yields the error line.
		var s = linia.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (s[0]) {
				case "joystick": Drazek(float.Parse(s[1]), float.Parse(s[2])); return null;
				case "klik": Klik(float.Parse(s[1]), float.Parse(s[2])); return null;
				case "dotyk": Dotyk(float.Parse(s[1]), float.Parse(s[2])); return null;
				case "klawisz": Klawisz(Enum.Parse<KeyCode>(s[1])); return null;
				case "przycisk": Przycisk(s[1]); return null;
				case "canvas": Canvas(int.Parse(s[1]) != 0); return null;
				case "klatki": return Klatki(int.Parse(s[1]));
			}
		} catch (Exception) {
		}
		return "nieznane lub błędne polecenie: " + linia;
	}

	public static void Main(string[] args) {
		// Parsing and printed numbers then use a dot as the decimal mark, whatever the machine's
		// culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var scena = new Scena(args.Length > 0 ? args[0] : "0");
		for (string linia; (linia = Console.ReadLine()) != null;) {
			var ekran = scena.Polecenie(linia);
			if (ekran != null) {
				Console.WriteLine(ekran);
			}
		}
	}
}
