/*
 * Turns a placed mirror to match its stand's position slot and relays clicks on it to the stand
 * logic. Update reads the slot named by the parent object (soporte_1 to soporte_6), switches the
 * resplandor glow and builds a target rotation. It tweens to that rotation with iTween only when
 * the slot changed. Mouse events block character movement while the pointer is over the mirror. On
 * Fire1 or Fire2 they send rotarEspejo, cambiarEspejo or coGerEspejo to marcaPosicion, names that
 * match the stand component's methods. Updates stop once _cinematica_final is set.
 */
using UnityEngine;

public class S2__espejos_rotacion : MonoBehaviour
{
	public GameObject kirm;
	public Transform espejo_kirm;
	public GameObject marcaPosicion;

	public GameObject resplandor;

	/// <summary>
	/// Per-stand yaw corrections in degrees, added to the mirror's current local yaw.
	/// </summary>
	private float espejo1_correccion_y = -113.7566f;
	private float espejo2_correccion_y = -146.2522f;
	private float espejo3_correccion_y = -209.7042f;
	private float espejo4_correccion_y = -236.5736f;
	private float espejo5_correccion_y = -266.6152f;
	private float espejo6_correccion_y = -88.60801f;

	/// <summary>
	/// Pitch offsets from the starting x angle: position 3 tilts +10, position 2 tilts -10, and
	/// position 1 uses posicion_1, which stays 0 since no line assigns it.
	/// </summary>
	private float posicion_3=10f;
	private float posicion_2=-10f;
	private float posicion_1;

	private float rot_x;
	private float rot_y;
	private float rot_z;

	private bool activo;

	private float espejo_x_inicial;

	public int posicion_actualidada;

	/// <summary>
	/// Starts at 2, so a mirror whose slot is already 2 on the first frame gets no tween.
	/// </summary>
	private int posicion_anterior=2;
	
	void Start(){
		
		// Pitch targets are measured from this starting angle, not accumulated.
		espejo_x_inicial=transform.localEulerAngles.x;
	}
	
	void Update(){

		if(!S2__Cinematicas_corrutinas._cinematica_final){
			// A parent name outside soporte_1..soporte_6 sets nothing, so posicion_actualidada and
			// the rotation values keep their last contents.
			switch(transform.parent.name){
			case "soporte_1":
				if(S2__Espejos_activos.espejo1_posicion==0){
					resplandor.particleEmitter.emit=false;
				}
				if(S2__Espejos_activos.espejo1_posicion > 0){
					resplandor.particleEmitter.emit=true;
				}
				// Slot 0 matches none of these tests, so rot_x keeps its last value and an emptied
				// stand keeps the last pitch.
				if(S2__Espejos_activos.espejo1_posicion==1){
					rot_x=espejo_x_inicial+posicion_1;
				}
				if(S2__Espejos_activos.espejo1_posicion==2){
					rot_x=espejo_x_inicial+posicion_2;
				}
				if(S2__Espejos_activos.espejo1_posicion==3){
					rot_x=espejo_x_inicial+posicion_3;
				}
				// Example: local yaw 200 on soporte_1 gives 200 - 113.7566 = 86.2434; the
				// correction is added to whatever yaw the mirror has at that moment.
				rot_y=transform.localEulerAngles.y+espejo1_correccion_y;
				rot_z=0f;
				posicion_actualidada=S2__Espejos_activos.espejo1_posicion;
				break;
				
			case "soporte_2":
				if(S2__Espejos_activos.espejo2_posicion==0){
					resplandor.particleEmitter.emit=false;
				}
				if(S2__Espejos_activos.espejo2_posicion > 0){
					resplandor.particleEmitter.emit=true;
				}
				if(S2__Espejos_activos.espejo2_posicion==1){
					rot_x=espejo_x_inicial+posicion_1;
				}
				if(S2__Espejos_activos.espejo2_posicion==2){
					rot_x=espejo_x_inicial+posicion_2;
				}
				if(S2__Espejos_activos.espejo2_posicion==3){
					rot_x=espejo_x_inicial+posicion_3;
				}
				rot_y=transform.localEulerAngles.y+espejo2_correccion_y;
				rot_z=0f;
				posicion_actualidada=S2__Espejos_activos.espejo2_posicion;
				break;
			case "soporte_3":
				if(S2__Espejos_activos.espejo3_posicion==0){
					resplandor.particleEmitter.emit=false;
				}
				if(S2__Espejos_activos.espejo3_posicion > 0){
					resplandor.particleEmitter.emit=true;
				}

				if(S2__Espejos_activos.espejo3_posicion==1){
					rot_x=espejo_x_inicial+posicion_1;
				}
				if(S2__Espejos_activos.espejo3_posicion==2){
					rot_x=espejo_x_inicial+posicion_2;
				}
				if(S2__Espejos_activos.espejo3_posicion==3){
					rot_x=espejo_x_inicial+posicion_3;
				}
				rot_y=transform.localEulerAngles.y+espejo3_correccion_y;
				rot_z=0f;
				posicion_actualidada=S2__Espejos_activos.espejo3_posicion;
				break;
			case "soporte_4":
				if(S2__Espejos_activos.espejo4_posicion==0){
					resplandor.particleEmitter.emit=false;
				}
				if(S2__Espejos_activos.espejo4_posicion > 0){
					resplandor.particleEmitter.emit=true;
				}

				if(S2__Espejos_activos.espejo4_posicion==1){
					rot_x=espejo_x_inicial+posicion_1;
				}
				if(S2__Espejos_activos.espejo4_posicion==2){
					rot_x=espejo_x_inicial+posicion_2;
				}
				if(S2__Espejos_activos.espejo4_posicion==3){
					rot_x=espejo_x_inicial+posicion_3;
				}
				rot_y=transform.localEulerAngles.y+espejo4_correccion_y;
				rot_z=0f;
				posicion_actualidada=S2__Espejos_activos.espejo4_posicion;
				break;
				
			case "soporte_5":
				if(S2__Espejos_activos.espejo5_posicion==0){
					resplandor.particleEmitter.emit=false;
				}
				if(S2__Espejos_activos.espejo5_posicion > 0){
					resplandor.particleEmitter.emit=true;
				}

				if(S2__Espejos_activos.espejo5_posicion==1){
					rot_x=espejo_x_inicial+posicion_1;
				}
				if(S2__Espejos_activos.espejo5_posicion==2){
					rot_x=espejo_x_inicial+posicion_2;
				}
				if(S2__Espejos_activos.espejo5_posicion==3){
					rot_x=espejo_x_inicial+posicion_3;
				}
				rot_y=transform.localEulerAngles.y+espejo5_correccion_y;
				rot_z=0f;
				posicion_actualidada=S2__Espejos_activos.espejo5_posicion;
				break;
			case "soporte_6":
				if(S2__Espejos_activos.espejo6_posicion==0){
					resplandor.particleEmitter.emit=false;
				}
				
				if(S2__Espejos_activos.espejo6_posicion > 0){
					resplandor.particleEmitter.emit=true;
				}
	
				if(S2__Espejos_activos.espejo6_posicion==1){
					rot_x=espejo_x_inicial+posicion_1;
				}
				if(S2__Espejos_activos.espejo6_posicion==2){
					rot_x=espejo_x_inicial+posicion_2;
				}
				if(S2__Espejos_activos.espejo6_posicion==3){
					rot_x=espejo_x_inicial+posicion_3;
				}
				rot_y=transform.localEulerAngles.y+espejo6_correccion_y;
				rot_z=0f;
				posicion_actualidada=S2__Espejos_activos.espejo6_posicion;
				break;
			  
			default: 
				
				break; 
			}

			// Tweening only on change keeps the 0.1 s easeInOutSine tween from restarting every
			// frame; the target uses the yaw read in this same frame.
			if(posicion_actualidada!= posicion_anterior){
				iTween.RotateTo(transform.gameObject, iTween.Hash("rotation", new Vector3(rot_x,rot_y,rot_z), "easetype", iTween.EaseType.easeInOutSine, "time", 0.1f));
				posicion_anterior=posicion_actualidada;
			}
		}
	}

	/// <summary>
	/// Runs every frame under the pointer and keeps character input off. Clicks act only after
	/// OnMouseEnter has set activo, and both buttons use espejo_kirm's active state to tell whether
	/// kirm holds a mirror.
	/// </summary>
	void OnMouseOver() {
		
		Control_personaje.mostrarDestino=false;
		Control_personaje.desactivarRaton=true;
		Control_personaje.desactivarAgente=true;
		

		if(activo){
			if(Input.GetButtonDown("Fire1" )){
				Control_personaje.desactivarRaton=true;
				//no tango el especho en la mano
				if(!espejo_kirm.gameObject.activeSelf){
					//rota el espejo ya puesto
					marcaPosicion.SendMessage("rotarEspejo");
				}else if(espejo_kirm.gameObject.activeSelf){
					//cambia el espejo que tiene en la mano por el puesto
					marcaPosicion.SendMessage("cambiarEspejo");
				}
			}else if (Input.GetButtonDown("Fire2" )){
				Control_personaje.desactivarRaton=true;
				//no tango el especho en la mano
				if(!espejo_kirm.gameObject.activeSelf){
					//coge el espejo
					marcaPosicion.SendMessage("coGerEspejo");
				}else if(espejo_kirm.gameObject.activeSelf){
					//cambia el espejo que tiene en la mano por el puesto
					marcaPosicion.SendMessage("cambiarEspejo");
				}
			}
		}
		
	}

	void OnMouseEnter () {

		activo=true;
		Control_personaje.mostrarDestino=false;
		Control_personaje.desactivarRaton=true;
	}
	
	/// <summary>
	/// Hands mouse, agent and destination marker back and blocks clicks until the pointer enters
	/// again.
	/// </summary>
	void OnMouseExit ()  {
		
		activo=false;
		
		Control_personaje.mostrarDestino=true;
		Control_personaje.desactivarRaton=false;
		Control_personaje.desactivarAgente=false;
	}
}
