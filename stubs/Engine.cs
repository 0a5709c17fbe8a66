// A plain stand-in of the Unity engine, written from what this project calls; it is not the
// engine. It keeps the scene's objects, runs their frames and takes the input that the host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>
		/// Copies the object with its children and components; references inside the copy point at its own parts.
		/// </summary>
		public static GameObject Instantiate(GameObject original) {
			var kopie = new Dictionary<Object, Object>();
			Kopiuj(original, kopie);
			foreach (var kopia in kopie.Values) {
				for (var typ = kopia.GetType(); typ != typeof(object); typ = typ.BaseType) {
					foreach (var pole in typ.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						pole.SetValue(kopia, Przepnij(pole.GetValue(kopia), kopie));
					}
				}
			}
			var obiekt = (GameObject)kopie[original];
			obiekt.prefab = false;
			obiekt.transform.parent = null;
			// Awake runs on each copied MonoBehaviour, even if its object is inactive; Unity runs
			// Awake only on active objects.
			foreach (var skrypt in kopie.Values.OfType<MonoBehaviour>()) {
				PlayerLoop.Call(skrypt, "Awake");
			}
			return obiekt;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var obiekt = Instantiate(original);
			obiekt.transform.position = position;
			obiekt.transform.rotation = rotation;
			return obiekt;
		}

		static void Kopiuj(GameObject obiekt, Dictionary<Object, Object> kopie) {
			var kopia = (GameObject)obiekt.MemberwiseClone();
			kopie[obiekt] = kopia;
			GameObject.all.Add(kopia);
			foreach (var komponent in obiekt.components) {
				kopie[komponent] = (Object)komponent.MemberwiseClone();
			}
			foreach (var dziecko in obiekt.transform.children) {
				Kopiuj(dziecko.gameObject, kopie);
			}
		}

		static object Przepnij(object wartosc, Dictionary<Object, Object> kopie) {
			if (wartosc is Object o) {
				return kopie.GetValueOrDefault(o, o);
			}
			if (wartosc is IList lista && wartosc.GetType().IsGenericType) {
				var nowa = (IList)Activator.CreateInstance(wartosc.GetType());
				foreach (var element in lista) {
					nowa.Add(Przepnij(element, kopie));
				}
				return nowa;
			}
			return wartosc;
		}

		/// <summary>
		/// Only the object and its own components are flagged. Children leave the scene through
		/// InScene, but their components still test true, whereas Unity destroys the children too.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => PlayerLoop.Later(t, () => {
			obj.destroyed = true;
			(obj as GameObject)?.components.ForEach(k => k.destroyed = true);
		});

		public static T[] FindObjectsOfType<T>() where T : Object =>
			GameObject.all.Where(o => o.InScene).SelectMany(o => o.components).OfType<T>().ToArray();
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			all.Add(this);
		}

		// aktywny, nie zniszczony i nie w prefabrykacie
		internal bool InScene => !destroyed && active && (transform.parent != null ? transform.parent.gameObject.InScene : !prefab);

		public T AddComponent<T>() where T : Component, new() {
			var komponent = new T { gameObject = this };
			components.Add(komponent);
			if (InScene) {
				PlayerLoop.Call(komponent, "Awake");
			}
			return komponent;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Only flips the flag; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => active = value;
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string methodName, float time) => PlayerLoop.Later(time, () => {
			if (this) {
				PlayerLoop.Call(this, methodName);
			}
		});
	}

	public enum Space { World }

	public class Transform : Component {
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; internal set; }

		public Vector3 position {
			get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		// zachowuje pozycję i obrót w świecie
		public void SetParent(Transform p) {
			var (pozycja, obrot) = (position, rotation);
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = pozycja;
			rotation = obrot;
		}

		public void Translate(Vector3 translation, Space relativeTo) => position += translation;
		public void Rotate(Vector3 eulers, Space relativeTo) => rotation = Quaternion.Euler(eulers) * rotation;
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	/// <summary>
	/// No physics at all: no gravity, velocity or collisions, unlike Unity's Rigidbody.
	/// </summary>
	public class Rigidbody : Component {}

	public class Animator : Component {
		public List<string> triggers = new List<string>();
		/// <summary>
		/// Keeps every name and never clears it, while Unity's Animator consumes a trigger when a
		/// transition uses it.
		/// </summary>
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 s, unlike Unity's measured frame time, so 50 frames make exactly one
		/// second.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time { get; internal set; }
	}

	/// <summary>
	/// The host's side: makes prefabs, clears the scene and runs its frames.
	/// </summary>
	public static class PlayerLoop {
		static readonly List<(float czas, Action akcja)> odlozone = new List<(float, Action)>();

		// poza sceną: działają tylko kopie
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		public static void Reset() {
			GameObject.all.Clear();
			odlozone.Clear();
			Time.time = 0;
		}

		internal static void Later(float delay, Action akcja) => odlozone.Add((Time.time + delay, akcja));

		// wyjątek jest wypisany, a klatka idzie dalej
		internal static void Call(Component skrypt, string metoda) {
			try {
				skrypt.GetType().GetMethod(metoda, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(skrypt, null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		/// <summary>
		/// Each frame: Start where not yet run, FixedUpdate, Update, due Invoke and Destroy, LateUpdate.
		/// </summary>
		public static void Run(int frames) {
			// FixedUpdate runs exactly once a frame here; Unity runs it zero or more times per
			// frame at its fixed timestep.
			for (int i = 0; i < frames; i++) {
				var skrypty = Object.FindObjectsOfType<MonoBehaviour>();
				foreach (var skrypt in skrypty.Where(s => !s.started)) {
					skrypt.started = true;
					Call(skrypt, "Start");
				}
				Faza(skrypty, "FixedUpdate");
				Faza(skrypty, "Update");
				var teraz = odlozone.FindAll(o => o.czas <= Time.time);
				odlozone.RemoveAll(teraz.Contains);
				teraz.ForEach(o => o.akcja());
				Faza(skrypty, "LateUpdate");
				Time.time += Time.deltaTime;
			}
		}

		static void Faza(MonoBehaviour[] skrypty, string metoda) {
			foreach (var skrypt in skrypty.Where(s => s.gameObject.InScene)) {
				Call(skrypt, metoda);
			}
		}
	}

	// urządzenie: stan ustawia gospodarz
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
		/// <summary>
		/// Returns the set value at once, where Unity smooths keyboard axes; an unset axis gives 0.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode key) && GetKey(key);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { P, Alpha3, Alpha4, LeftArrow, RightArrow }

	// ekran 800x600, pionowe pole widzenia 60 stopni
	public class Camera : Component {
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(k => k.gameObject.tag == "MainCamera");

		public Ray ScreenPointToRay(Vector3 position) {
			float tangens = MathF.Tan(MathF.PI / 6);
			var kierunek = new Vector3((position.x / 400 - 1) * tangens * 800 / 600, (position.y / 300 - 1) * tangens, 1);
			return new Ray(transform.position, transform.rotation * kierunek);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
	}

	// każdy kolider to płaski grunt na wysokości obiektu
	public class Collider : Component {
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			float d = (transform.position.y - ray.origin.y) / ray.direction.y;
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, distance = d };
			return d >= 0 && d <= maxDistance;
		}
	}

	public class MeshCollider : Collider {}

	public static class Physics {
		// najbliższe trafienie
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default;
			bool trafiony = false;
			foreach (var kolider in Object.FindObjectsOfType<Collider>()) {
				if (kolider.Raycast(ray, out var h, maxDistance) && (!trafiony || h.distance < hitInfo.distance)) {
					(hitInfo, trafiony) = (h, true);
				}
			}
			return trafiony;
		}
	}

	public class SerializeField : Attribute {}

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {}
	}
}

// An internal type only makes these namespaces exist for the scripts' using lines.
namespace UnityEngine.UI { class Pusta {} }
namespace UnityEngine.SceneManagement { class Pusta {} }
