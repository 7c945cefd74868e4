/*
 * Runs the idol viewpoint. When the object named "kirm" enters this trigger while activo is true,
 * the agent stops and the detail camera with its three exit colliders replaces the main camera.
 * The idol's face hotspot also takes over from the idol hotspot. The turnSpot coroutine then turns
 * kirm toward rotacionKirm and may hand kirm the idol's mirror through the shared
 * S2__Espejos_activos fields. Leaving the trigger undoes the camera and hotspot swap, disables
 * this trigger's own collider and rearms activo.
 */
using UnityEngine;
using System.Collections;

public class S2__Espejos_idolos_posicion : MonoBehaviour {

	public GameObject kirm;
	public Transform kirm_lookat;

	public Transform espejo_kirm;
	public Transform lookat;

	public float rotacionKirm;

	private string nombre;

	private Vector3 targetDir;
	private Vector3 forward;
	private float angulo;
	
	private float posicion1_rotacion = 250;
	private float posicion2_rotacion = 120;
	protected Animator anim;

	private bool activo = true;

	public GameObject hotspot_idolo;
	public GameObject hotspot_cara_idolo;

	public GameObject camara_princial;
	public GameObject camara_detalle;

	public GameObject salidaDerecha;
	public GameObject salidaIzquierda;
	public GameObject salidaCentro;

	/// <summary>
	/// Only 0 (detail view, exits clickable) and 1 (main view, exits off) do anything; any other
	/// value leaves cameras and colliders as they are.
	/// </summary>
	void CambioDeCamara(int tipo){

		if(tipo==0){
			camara_princial.SetActive(false);
			camara_detalle.SetActive(true);	
			salidaCentro.collider.enabled=true;
			salidaDerecha.collider.enabled=true;
			salidaIzquierda.collider.enabled=true;
		}
		
		if(tipo==1){
			camara_princial.SetActive(true);
			camara_detalle.SetActive(false);
			salidaCentro.collider.enabled=false;
			salidaDerecha.collider.enabled=false;
			salidaIzquierda.collider.enabled=false;
		}
	}
	
	/// <summary>
	/// Copies the idol mirror's texture onto the held mirror and records which object to hide and
	/// which to show, then returns mouse and agent control.
	/// </summary>
	void coGerEspejo(){
		
		//cambiar textura
		espejo_kirm.gameObject.renderer.material.mainTexture = lookat.gameObject.renderer.material.mainTexture;
		S2__Espejos_activos.espejo_ocultar = lookat.gameObject;
		S2__Espejos_activos.espejo_mostrar = espejo_kirm.gameObject;
		kirm.SendMessage("disparador","coger_espejo");
		Control_personaje.desactivarRaton=false;
		Control_personaje.desactivarAgente=false;
	}
	
	void cambiarEspejo(){
		
		//cambiar textura
		Texture temp;
		
		temp=espejo_kirm.gameObject.renderer.material.mainTexture ;
		
		espejo_kirm.gameObject.renderer.material.mainTexture = lookat.gameObject.renderer.material.mainTexture;
		
		lookat.gameObject.renderer.material.mainTexture = temp;
		
		kirm.SendMessage("disparador","coger_espejo");
	}
	
	IEnumerator turnSpot() {
		// activo stays false until OnTriggerExit, so entering again mid-turn starts no second
		// coroutine.
		activo = false;
		Control_personaje.pararAgente=true;
		yield return new WaitForSeconds(.2f);
		// Shortest signed turn: with rotacionKirm 10 and kirm at 350, 10 - 350 = -340, which wraps
		// to +20.
		float roto=rotacionKirm-kirm.transform.localEulerAngles.y;
		if (roto > 180) roto -= 360;
		else if (roto < -180) roto += 360;
		
		Control_personaje.targetTurn=roto;
		Control_personaje.doTurn=true;
		
		
		yield return new WaitForSeconds(.88f);
		// The 0.88 s wait lets the turn play first; the mirror is handed over only if kirm's hands
		// are empty, the idol shows a mirror and fire1_fire2 is 2.
		if(!espejo_kirm.gameObject.activeSelf){
			if(lookat.gameObject.activeSelf){
				if(S2__AnimationEvensts_kirm.fire1_fire2==2){//modificar
					coGerEspejo();
				}
			}
		}
		lookat.collider.enabled=true;

		Control_personaje.desactivarRaton=false;
	}

	void Start () {
		nombre = transform.name;
		anim = kirm.GetComponent<Animator>();
		angulo=0;
	
	}
	

	void OnTriggerEnter (Collider other) {

		if (other.name == "kirm"){
			if(activo){

				Control_personaje.pararAgente=true;

				hotspot_cara_idolo.collider.enabled=true;
				hotspot_idolo.collider.enabled=false;
				
				CambioDeCamara(0);
				Control_personaje.desactivarRaton=true;
				StartCoroutine("turnSpot");
			}
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.name == "kirm"){

			S2__Cinematicas_Textos.texto_estrella = string.Empty;
			
			hotspot_cara_idolo.collider.enabled=false;
			hotspot_idolo.collider.enabled=true;
			CambioDeCamara(1);
			transform.collider.enabled=false;
			activo = true;
		}
	}
}
