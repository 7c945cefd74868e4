/*
 * Drives one mirror stand, whose number comes from the object's name and picks which
 * espejoN_posicion slot in S2__Espejos_activos this script writes. A slot holds 0 when the stand
 * is empty, 1 when a mirror is placed, and 2 or 3 after rotations, which cycle 1, 2, 3, 1.
 * Entering the trigger as "kirm" snaps kirm to rotacionKirm and picks swap, place, rotate or pick
 * up from three inputs: whether kirm holds a mirror, whether the stand shows one, and fire1_fire2.
 * Exiting swaps the colliders back and disables this trigger.
 */
using UnityEngine;
using System.Collections;

public class S2__Espejos_soportes_posicion : MonoBehaviour {

	
	public GameObject kirm;
	public Transform kirm_lookat;
	
	public Transform espejo_kirm;
	public Transform lookat;

	public GameObject soporte;
	public GameObject soporte2;

	public float rotacionKirm;
	
	private int numeroSoporte;
	
	private Vector3 targetDir;
	private Vector3 forward;
	private float angulo;
	
	private bool inTrigger;
	
	protected Animator anim;
	
	private bool activo = true;

	private bool cojerEspejoBool = true;
	private bool ponerEspejoBool = true;
	private bool cambiarEspejoBool =true;
	private bool rotarEspejoBool=true;

	public AudioSource audio_ponerEspejo;
	public AudioSource audio_cogerEspejo;
	public AudioSource audio_cambiarEspejo;
	public AudioSource audio_rotarEspejo;

	public AudioClip[]sonidos_espejos;

	void coGerEspejo(){

		// Random.Range with int bounds excludes the upper one, so the index lies in 0..Length-1;
		// sonidos_espejos needs at least one clip or the lookup throws.
		int pista_aleatoria_temp=Random.Range(0,sonidos_espejos.Length);
		
		audio_cogerEspejo.clip = sonidos_espejos[pista_aleatoria_temp];
		audio_cogerEspejo.Play();
		//cambiar textura
		espejo_kirm.gameObject.renderer.material.mainTexture = lookat.gameObject.renderer.material.mainTexture;
		S2__Espejos_activos.espejo_ocultar = lookat.gameObject;
		S2__Espejos_activos.espejo_mostrar = espejo_kirm.gameObject;
		kirm.SendMessage("disparador","cogido");
		
		// Slot 0 marks the stand empty; a numeroSoporte of 0 or above 6 writes nothing.
		switch( numeroSoporte) 
		{ 
		case 1: 
			S2__Espejos_activos.espejo1_posicion=0;
			break;
		case 2:
			S2__Espejos_activos.espejo2_posicion=0;
			break;
		case 3:
			S2__Espejos_activos.espejo3_posicion=0;
			break;
		case 4:
			S2__Espejos_activos.espejo4_posicion=0;
			break;
		case 5:
			S2__Espejos_activos.espejo5_posicion=0;
			break;
		case 6:
			S2__Espejos_activos.espejo6_posicion=0;
			break; 
		default : 
			break; 
		} 
		Control_personaje.desactivarRaton=false;
		Control_personaje.desactivarAgente=false;
	}

	/// <summary>
	/// Copies the held texture onto the stand mirror, swaps the hide and show targets, and sets the
	/// slot to 1, the first rotation position.
	/// </summary>
	void poneEspejo(){
		
		Control_personaje.desactivarAgente=true;

		int pista_aleatoria_temp=Random.Range(0,sonidos_espejos.Length);
		
		audio_ponerEspejo.clip = sonidos_espejos[pista_aleatoria_temp];
		audio_ponerEspejo.Play();
		
		//cambiar textura
		lookat.gameObject.renderer.material.mainTexture = espejo_kirm.gameObject.renderer.material.mainTexture;
		S2__Espejos_activos.espejo_mostrar = lookat.gameObject;
		S2__Espejos_activos.espejo_ocultar = espejo_kirm.gameObject;
		kirm.SendMessage("disparador","soltar_espejo");
		
		switch( numeroSoporte) 
		{ 
		case 1: 
			S2__Espejos_activos.espejo1_posicion=1;
			break;
		case 2:
			S2__Espejos_activos.espejo2_posicion=1;
			break;
		case 3:
			S2__Espejos_activos.espejo3_posicion=1;
			break;
		case 4:
			S2__Espejos_activos.espejo4_posicion=1;
			break;
		case 5:
			S2__Espejos_activos.espejo5_posicion=1;
			break;
		case 6:
			S2__Espejos_activos.espejo6_posicion=1;
			break; 
		default : 
			break; 
		}
	}
	
	/// <summary>
	/// Swaps textures between the held and the placed mirror; the stand stays occupied, so its slot
	/// position is left untouched.
	/// </summary>
	void cambiarEspejo(){

		//cambiar textura

		int pista_aleatoria_temp=Random.Range(0,sonidos_espejos.Length);
		
		audio_cambiarEspejo.clip = sonidos_espejos[pista_aleatoria_temp];
		audio_cambiarEspejo.Play();

			Texture temp;

			temp=espejo_kirm.gameObject.renderer.material.mainTexture ;
			
			espejo_kirm.gameObject.renderer.material.mainTexture = lookat.gameObject.renderer.material.mainTexture;

			lookat.gameObject.renderer.material.mainTexture = temp;
	}
	
	
	/// <summary>
	/// After the 0.5 s delay the slot advances only if the stand mirror is shown, for example 3
	/// becomes 4 and wraps to 1. After one more second mouse input returns and rotarEspejoBool
	/// rearms.
	/// </summary>
	IEnumerator rotarEspejo2() {
		
		yield return new WaitForSeconds(.5f);
		
		
		int pista_aleatoria=Random.Range(0,sonidos_espejos.Length);
		audio_rotarEspejo.clip = sonidos_espejos[pista_aleatoria];
		audio_rotarEspejo.Play();

		if(lookat.gameObject.activeSelf){
			switch( numeroSoporte) 
			{ 
				case 1: 
					S2__Espejos_activos.espejo1_posicion++;
					if(S2__Espejos_activos.espejo1_posicion>3){
						S2__Espejos_activos.espejo1_posicion=1;
					}
					break;
				case 2:
					S2__Espejos_activos.espejo2_posicion++;
					if(S2__Espejos_activos.espejo2_posicion>3){
						S2__Espejos_activos.espejo2_posicion=1;
					}
					break;
				case 3:
					S2__Espejos_activos.espejo3_posicion++;
					if(S2__Espejos_activos.espejo3_posicion>3){
						S2__Espejos_activos.espejo3_posicion=1;
					}
					break;
				case 4:
					S2__Espejos_activos.espejo4_posicion++;
					if(S2__Espejos_activos.espejo4_posicion>3){
						S2__Espejos_activos.espejo4_posicion=1;
					}
					break;
				case 5:
					S2__Espejos_activos.espejo5_posicion++;
					if(S2__Espejos_activos.espejo5_posicion>3){
						S2__Espejos_activos.espejo5_posicion=1;
					}
					break;
				case 6:
					S2__Espejos_activos.espejo6_posicion++;
					if(S2__Espejos_activos.espejo6_posicion>3){
						S2__Espejos_activos.espejo6_posicion=1;
					}
				break;
			} 
		}
		yield return new WaitForSeconds(1f);
		Control_personaje.desactivarRaton=false;
		rotarEspejoBool =true;
	}

	void rotarEspejo(){
		
		// rotarEspejoBool stays false until rotarEspejo2 finishes, so clicks during the 1.5 s
		// sequence start no second rotation.
		if(rotarEspejoBool){
			rotarEspejoBool=false;
			kirm.SendMessage("disparador","mover_espejo");
			StartCoroutine("rotarEspejo2");
		}
	}

	void turnSpot() {
		
		activo = false;
		
		Control_personaje.pararAgente=true;
		
		// Sets the rotation at once, unlike the timed turn in the idol script; rotacionKirm is
		// taken as degrees about the up axis.
		kirm.transform.localRotation = Quaternion.AngleAxis(rotacionKirm, Vector3.up);

		// With both mirrors present, fire1_fire2 of 1 or 2 swaps them; with the stand empty only 1
		// places; with kirm empty-handed 1 rotates and 2 picks up. Any other combination only does
		// the collider swap below.
		if(espejo_kirm.gameObject.activeSelf){
			if(lookat.gameObject.activeSelf){
				if(S2__AnimationEvensts_kirm.fire1_fire2==1){//hacer
					cambiarEspejo();
				}else if(S2__AnimationEvensts_kirm.fire1_fire2==2){//modificar
					cambiarEspejo();
				}
			}else if(!lookat.gameObject.activeSelf){
				if(S2__AnimationEvensts_kirm.fire1_fire2==1){
					poneEspejo();
				}
			}
		}else if(!espejo_kirm.gameObject.activeSelf){
			if(lookat.gameObject.activeSelf){
				if(S2__AnimationEvensts_kirm.fire1_fire2==1){//hacer
					rotarEspejo();
				}else if(S2__AnimationEvensts_kirm.fire1_fire2==2){//modificar
					coGerEspejo();
				}
			}
		}
		
		// The stand collider goes off and the placed mirror's collider on, so clicks reach the
		// mirror while kirm stands here; OnTriggerExit reverses this.
		soporte.collider.enabled=false;
		lookat.collider.enabled=true;

		Control_personaje.desactivarRaton=false;
	}

	void Start () {

		// Expects names like "x_y_N"; fewer than three parts throw, and a non-number leaves
		// numeroSoporte 0, which matches no stand.
		string[] split_nombre=transform.name.Split("_"[0]);

		int.TryParse(split_nombre[2], out numeroSoporte);
	
		anim = kirm.GetComponent<Animator>();
		angulo=0;
	}
	
	
	void OnTriggerEnter (Collider other) {
		if (other.name == "kirm"){
			if(activo){
				turnSpot();
			}
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.name == "kirm"){
			lookat.collider.enabled=false;
			soporte.collider.enabled=true;
			transform.collider.enabled=false;
			activo = true;
		}
	}
}
