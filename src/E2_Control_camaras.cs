/*
 * Keeps one of six camera objects active at a time. Whenever any collider enters this trigger, it
 * switches to the camera that matches the name of the assigned trigger object.
 */
using UnityEngine;
public class E2_Control_camaras : MonoBehaviour {

	/// <summary>
	/// Only this object's name is read: "centro" or "t0" to "t4" pick a camera, and any other name
	/// leaves the cameras as they are.
	/// </summary>
	public GameObject quetrigger;
	public GameObject camaraCentro;
	public GameObject camara0;
	public GameObject camara1;
	public GameObject camara2;
	public GameObject camara3;
	public GameObject camara4;
	
	/// <summary>
	/// Begins with the centre camera as the only active one, so every later switch starts from a
	/// single active camera.
	/// </summary>
	void Start () {
		camara0.SetActive(false);
		camara1.SetActive(false);
		camara2.SetActive(false);
		camara3.SetActive(false);
		camara4.SetActive(false);
		camaraCentro.SetActive(true);
		
	}
	
	void OnTriggerEnter (Collider other) {
		// The entering collider is not checked, so anything that enters fires the switch. The case
		// comes from quetrigger: for example, a trigger named "t2" turns on camara2 and turns off
		// the other five.
		switch (quetrigger.name) {
			case "centro":
				camaraCentro.SetActive(true);
				camara0.SetActive(false);
				camara1.SetActive(false);
				camara2.SetActive(false);
				camara3.SetActive(false);
				camara4.SetActive(false);
				break;
			case "t0":
				camaraCentro.SetActive(false);
				camara0.SetActive(true);
				camara1.SetActive(false);
				camara2.SetActive(false);
				camara3.SetActive(false);
				camara4.SetActive(false);
				break;

			case "t1":
				camaraCentro.SetActive(false);
				camara0.SetActive(false);
				camara1.SetActive(true);
				camara2.SetActive(false);
				camara3.SetActive(false);
				camara4.SetActive(false);
				break;
		case "t2":
				camaraCentro.SetActive(false);
				camara0.SetActive(false);
				camara1.SetActive(false);
				camara2.SetActive(true);
				camara3.SetActive(false);
				camara4.SetActive(false);
				break;
		case "t3":
				camaraCentro.SetActive(false);
				camara0.SetActive(false);
				camara1.SetActive(false);
				camara2.SetActive(false);
				camara3.SetActive(true);
				camara4.SetActive(false);
				break;
		case "t4":
				camaraCentro.SetActive(false);
				camara0.SetActive(false);
				camara1.SetActive(false);
				camara2.SetActive(false);
				camara3.SetActive(false);
				camara4.SetActive(true);
				break;

		}
	}
}
