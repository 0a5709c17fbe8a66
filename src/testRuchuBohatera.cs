/*
 * Single-player movement test. On Start it takes the joystick and camera from ManagerGry and
 * points the camera at this object. Each physics step it then faces and moves along the joystick
 * direction.
 */
using UnityEngine;

public class testRuchuBohatera : MonoBehaviour {
    public testRuchuBohatera instancja;

	public float moveSpeed = 8;

	public Joystick joystick;
	public GameObject slotKamery;

    [SerializeField] Animator animator;

    void Start()
    {
        instancja = this;
        joystick = ManagerGry.instancja.joystick;

        var kamera = ManagerGry.instancja.kamera;
        kamera.transform.position = slotKamery.transform.position;
        kamera.GetComponent<ruchKamery>().Gracz = gameObject.transform;
        // Offset is slot position minus own position, which ruchKamery then holds.
        kamera.GetComponent<ruchKamery>().ofsetKamery = kamera.GetComponent<ruchKamery>().transform.position - kamera.GetComponent<ruchKamery>().Gracz.position;
        kamera.transform.LookAt(gameObject.transform);
    }

    
    void FixedUpdate () {
        if(Input.GetKey("p")) {
        }

        Vector3 move = Vector3.right * joystick.X + Vector3.forward * joystick.Y;

        if (move != Vector3.zero) {
            gameObject.GetComponent<Rigidbody>().transform.rotation = Quaternion.LookRotation(move);
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. Any nonzero input moves
            // it, with no 0.5 threshold.
            gameObject.GetComponent<Rigidbody>().transform.Translate(move * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
