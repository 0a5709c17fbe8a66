/*
 * xUnit tests of the game scripts, run through Scena. Each test builds a fresh scene, which resets
 * the engine's static state, and sets input through Scena or straight into Input and the scripts'
 * fields. It then runs frames and checks positions, headings, projectile counts and animation
 * triggers. Most first run 60 frames through Po60Klatkach.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// scena i wejście są statyczne
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Testy {
	static Scena Po60Klatkach(string argument) {
		var scena = new Scena(argument);
		scena.Klatki(60);
		return scena;
	}

	/// <summary>
	/// Two vectors match when their difference is shorter than 0.01.
	/// </summary>
	static void Blisko(Vector3 oczekiwany, Vector3 wynik) => Assert.True((oczekiwany - wynik).magnitude < 0.01f, $"{oczekiwany} != {wynik}");

	[Theory]
	[InlineData("0")]
	[InlineData("9")]
	[InlineData("test")]
	public void GraczIdzieZaJoystickiem(string argument) {
		var scena = Po60Klatkach(argument);
		scena.Drazek(1, 0);
		scena.Klatki(50);
		// 50 frames of 0.02 s make one second, so the range asks for about 8 units a second along
		// +x.
		Assert.InRange(scena.Gracz.transform.position.x, 7.8f, 8.01f);
		Blisko(Vector3.right, scena.Gracz.transform.forward);
	}

	[Theory]
	[InlineData("0")]
	[InlineData("9")]
	public void PodMartwaStrefaGraczTylkoSieObraca(string argument) {
		var scena = Po60Klatkach(argument);
		// A stick at 0.3 must turn the player to face +x but leave it at the origin.
		scena.Drazek(0.3f, 0);
		scena.Klatki(10);
		Blisko(Vector3.zero, scena.Gracz.transform.position);
		Blisko(Vector3.right, scena.Gracz.transform.forward);
	}

	[Fact]
	public void TypJoystickaPomijaDrugaOs() {
		var scena = new Scena("0");
		scena.Drazek(1, 1);
		scena.joystick.typ = JoystickTyp.Poziomy;
		scena.Klatki(1);
		Assert.Equal((1f, 0f), (scena.joystick.X, scena.joystick.Y));
		scena.joystick.typ = JoystickTyp.Pionowy;
		scena.Klatki(1);
		Assert.Equal((0f, 1f), (scena.joystick.X, scena.joystick.Y));
	}

	[Fact]
	public void KlikPrzesuwaCelownikIWystrzeliwujeJedenPocisk() {
		var scena = Po60Klatkach("0");
		// Screen x 600 is half a screen right of centre, about 0.385 sideways per unit forward.
		// The centre ray meets the ground at the origin after about 14.1 units, so the mark lands
		// near x 5.4 on y 0.
		scena.Klik(600, 300);
		scena.Klatki(2);
		var cel = scena.celownik.transform.position;
		Assert.True(cel.y == 0 && cel.x > 1, cel.ToString());
		var lot = Object.FindObjectsOfType<pocisk>().Single().transform;
		var odleglosc = (cel - lot.position).magnitude;
		scena.Klatki(5);
		Assert.Single(Object.FindObjectsOfType<pocisk>());
		// Five frames at 0.02 s and speed 20 bring the projectile 2 units nearer the mark.
		Assert.Equal(odleglosc - 5 * 0.02f * 20, (cel - lot.position).magnitude, 0.01f);
	}

	[Fact]
	public void OtwartyCanvasZatrzymujeKlikADotykCelujeWPunktDotyku() {
		var scena = Po60Klatkach("0");
		scena.Canvas(true);
		scena.Klik(200, 450);
		scena.Klatki(5);
		Assert.Equal(Vector3.zero, scena.celownik.transform.position);
		Assert.Empty(Object.FindObjectsOfType<pocisk>());
		scena.Canvas(false);
		scena.Klik(200, 450);
		scena.Klatki(1);
		var punktDotyku = scena.celownik.transform.position;
		scena.Klik(600, 300);
		scena.Klatki(1);
		// mysz zostaje w (600, 300), a dotyk dopiero się zaczął
		scena.Dotyk(200, 450);
		scena.Klatki(1);
		Assert.Equal(punktDotyku, scena.celownik.transform.position);
		// palec trzymany dalej: bez nowego strzału
		Input.touches.Add(new Touch { phase = TouchPhase.Stationary, position = new Vector2(200, 450) });
		scena.Klatki(2);
		// Three shots: the click after closing the canvas, the click at (600,300) and the new
		// touch; the held touch adds none.
		Assert.Equal(3, Object.FindObjectsOfType<pocisk>().Length);
	}

	[Fact]
	public void KontenerOddajeGraczaWybranejPostaci() {
		var scena = new Scena("2");
		scena.Klatki(27);
		Assert.Equal("postac2", scena.Gracz.name);
		Assert.Single(Object.FindObjectsOfType<kontenerGracza>());
		// bohater innego gracza
		Object.Instantiate(GameManager.gameManager.GetComponent<ManagerSieci>().prefabPostaci[1]);
		scena.Klatki(50);
		Assert.Empty(Object.FindObjectsOfType<kontenerGracza>());
		var uklad = Object.FindObjectsOfType<ukladCelowniczy>().Single();
		Assert.Same(scena.Gracz.GetComponent<slotyBohatera>().slotCelownika, uklad.transform.parent);
		Blisko(scena.Gracz.GetComponent<slotyBohatera>().slotCelownika.position, uklad.transform.position);
	}

	[Fact]
	public void IndeksSpozaListyNicNiePodmienia() {
		var scena = Po60Klatkach("9");
		Assert.Equal("kontenerGracza", scena.Gracz.name);
		// With index 9 the Alpha4 key leaves the container in place, while Alpha3 swaps in postac3
		// within one frame.
		scena.Klawisz(KeyCode.Alpha4);
		scena.Klatki(60);
		Assert.Equal("kontenerGracza", scena.Gracz.name);
		scena.Klawisz(KeyCode.Alpha3);
		scena.Klatki(1);
		Assert.Equal("postac3", scena.Gracz.name);
	}

	[Fact]
	public void KameraTrzymaOdlegloscOdGracza() {
		var scena = Po60Klatkach("0");
		scena.Drazek(1, 0);
		scena.Klatki(50);
		scena.Drazek(0, 0);
		scena.Klatki(150);
		var kamera = Camera.main.transform;
		// After 150 still frames the camera must sit at the (0,6,-8) slot offset and face the
		// player.
		Blisko(new Vector3(0, 6, -8), kamera.position - scena.Gracz.transform.position);
		Blisko((scena.Gracz.transform.position - kamera.position).normalized, kamera.forward);
	}

	[Theory]
	[InlineData(true, -8, 0)]
	[InlineData(false, 0, -8)]
	public void ObrocKamereObracaOfsetOsiaMyszy(bool fObrocNaGracza, float x, float z) {
		var scena = Po60Klatkach("0");
		var ruch = Camera.main.GetComponent<ruchKamery>();
		ruch.fObrocNaGracza = fObrocNaGracza;
		ruch.PredkoscRotacji = 90;
		Input.axes["Mouse X"] = 1;
		ruch.ObrocKamere();
		// With the flag set, a 90° turn about y takes (0,6,-8) to (-8,6,0); without it the offset
		// stays as it was.
		Blisko(new Vector3(x, 6, z), ruch.ofsetKamery);
	}

	[Fact]
	public void PrzyciskiUstawiajaWyzwalaczeAnimacji() {
		var scena = Po60Klatkach("0");
		scena.Przycisk("Pal");
		scena.Przycisk("RPG");
		Assert.Equal(new[] { "trPal", "trZPlecowWyrzutniaRakiet" }, scena.Gracz.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void PostumentObracaSieDziesiecStopniNaSekunde() {
		var scena = new Scena("0");
		scena.Klatki(100);
		// 100 frames make 2 s, so at 10° a second the heading is 20°.
		Blisko(Quaternion.AngleAxis(20, Vector3.up) * Vector3.forward, scena.postument.transform.forward);
	}
}
