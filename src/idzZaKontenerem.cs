/*
 * Stores a parent Transform in a public field; Start and Update are empty.
 */
using UnityEngine;

public class idzZaKontenerem : MonoBehaviour {
    public Transform transformOjca;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
