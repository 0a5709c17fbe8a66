/*
 * Holds references to a horizontal and a vertical crosshair transform.
 */
using UnityEngine;

public class ukladCelowniczy : MonoBehaviour {
    public Transform celownikPoziomy;
    public Transform celownikPionowy;
}
