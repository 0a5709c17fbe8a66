using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chosen character and the character prefabs that kontenerGracza swaps in.
/// </summary>
public class ManagerSieci : MonoBehaviour {
	public int idAktywnaPostac;
	public List<GameObject> prefabPostaci = new List<GameObject>();
}
