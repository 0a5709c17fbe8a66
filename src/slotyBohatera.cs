using UnityEngine;
using UnityEngine.Networking;

public class slotyBohatera : MonoBehaviour {
    /// <summary>
    /// Becomes true when this hero is the local player and one has already registered with
    /// ManagerGry by the time Start runs.
    /// </summary>
    private bool fLokalny;
    [SerializeField]
    GameObject prefabUkladCelowniczy;
    public Transform slotKamery;
    public Transform slotCelownika;

    void Start()
    {
        if(ManagerGry.instancja.objektGraczLokalny != null && GetComponent<NetworkBehaviour>().isLocalPlayer) {
            fLokalny = true;
        }

        if(fLokalny) {
            var objUkladCelowniczy = Instantiate(prefabUkladCelowniczy);
            // Parented to the aim slot so the aiming rig follows the hero.
            objUkladCelowniczy.transform.SetParent(slotCelownika);
            objUkladCelowniczy.transform.position = slotCelownika.position;
        }
    }
}
