/*
 * Lets lights be tuned from the keyboard: keys 1 to 4 select one of four points, 5 selects the
 * area light, and 9 or 0 lower or raise the selected light's intensity.
 */
using UnityEngine;

public class S3_iluminacion_trailer : MonoBehaviour {
	public Transform punto1;
	public Transform punto2;
	public Transform punto3;
	public Transform punto4;
	public Transform area;
	
	private Transform seleccion;

	// Use this for initialization
	void Start () {
		seleccion = area;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("1")) {
			seleccion = punto1;
		}
		
		if (Input.GetKeyDown ("2")) {
			seleccion = punto2;
		}
		
		if (Input.GetKeyDown ("3")) {
			seleccion = punto3;
		}
		
		if (Input.GetKeyDown ("4")) {
			seleccion = punto4;
		}
		
		if (Input.GetKeyDown ("5")) {
			seleccion = area;
		}
		
		// GetKeyDown fires once per press, so 100 presses change the intensity by 1.0.
		if (Input.GetKeyDown ("9")) {
			seleccion.light.intensity -= 0.01f;
		}
		
		if (Input.GetKeyDown ("0")) {
			seleccion.light.intensity += 0.01f;
		}
	}
}
