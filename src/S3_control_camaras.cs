/*
 * Switches the active scene camera as the object named kirm moves through trigger volumes. The
 * same component sits on each volume, and its own GameObject name picks the camera. On entry
 * exactly one of the four special cameras is turned on and the rest, including the main one, are
 * turned off. On exit the main camera comes back.
 */
using UnityEngine;


public class S3_control_camaras : MonoBehaviour {
	
	
	public GameObject camara_main;
	
	public GameObject camara_gongs;
	public GameObject trigger_camara_gongs;
	
	public GameObject camara_salida;
	public GameObject trigger_salida;
	
	public GameObject camara_serpiente_1;
	public GameObject trigger_camara_serpiente_1;
	
	public GameObject camara_serpiente_2;
	public GameObject trigger_camara_serpiente_2;
	
	void OnTriggerEnter(Collider other){
		if (other.name == "kirm") {
			
			if (this.transform.name == "trigger_camara_gongs") {
				camara_main.SetActive(false);
				
				camara_gongs.SetActive(true);
				
				camara_salida.SetActive(false);
				
				camara_serpiente_1.SetActive(false);
				
				camara_serpiente_2.SetActive(false);
			}
			
			if (this.transform.name == "trigger_camara_serpiente_2") {
				camara_main.SetActive(false);
				
				
				camara_gongs.SetActive(false);
				
				
				camara_salida.SetActive(false);
				
				
				camara_serpiente_1.SetActive(false);
				
				
				camara_serpiente_2.SetActive(true);
			}
			
			if (this.transform.name == "trigger_camara_serpiente_1") {
				camara_main.SetActive(false);
				
				
				camara_gongs.SetActive(false);
				
				
				camara_salida.SetActive(false);
				
				
				camara_serpiente_1.SetActive(true);
				
				
				camara_serpiente_2.SetActive(false);
			}
			
			if (this.transform.name == "trigger_camara_salida") {
				camara_main.SetActive(false);
				
				
				camara_gongs.SetActive(false);
				
				
				camara_salida.SetActive(true);
				
				
				camara_serpiente_1.SetActive(false);
				
				
				camara_serpiente_2.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Exit does not check this volume's name. Leaving any volume therefore restores the main
	/// camera, even while kirm is still inside another volume.
	/// </summary>
	void OnTriggerExit(Collider other){
		if (other.name == "kirm") {
			camara_main.SetActive(true);
			
			
			camara_gongs.SetActive(false);
			
			
			camara_salida.SetActive(false);
			
			
			camara_serpiente_1.SetActive(false);
			
			
			camara_serpiente_2.SetActive(false);
		}
	}
}
