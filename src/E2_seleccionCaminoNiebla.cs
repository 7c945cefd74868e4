using UnityEngine;
using System.Collections;

public class E2_seleccionCaminoNiebla : MonoBehaviour {

	public Transform kirm; //transform  para cambiar el cursor
	private string nombreZona;

	//colliders que  me llevan al punto donde aparece kirm con dos copias de si mismo
	public GameObject destino_0;
	public GameObject destino_1;
	public GameObject destino_2;

	//variable  que activa el camino que me lleva al punto de inicio de donde aparecian los espíritus (donde  estaba la estrella)
	private bool hayNiebla;
	public static bool llegaDestino;

	//colliders zonas
	public GameObject zona_0;
	public GameObject zona_1;
	public GameObject zona_2;
	public GameObject coroNormal;
	public GameObject dobroNormal;
	public GameObject xiloNormal;
	public GameObject trombonNormal;
	public GameObject coro;
	public GameObject dobro;
	public GameObject xilo;
	public GameObject trombon;
	public GameObject tocon;

	void Start(){
		hayNiebla = true; //variable que activa los destinos
		llegaDestino = false;
	}
	
	void Update() {
		// Once the puzzle is solved the fog paths stop changing the cursor and lead nowhere.
		if (E2_Control_musica.puzleSolucionado) {
			hayNiebla = false;
		}
	}

	void OnMouseEnter() {
		if (hayNiebla) {
			kirm.SendMessage("SetInteractuarCursor");
		}
	}
	
	void OnMouseExit() {
		if (hayNiebla) {
			kirm.SendMessage("SetNormalCursor");
		}
	}

	void activarControles(){
		// Layer 0 makes this zone clickable again after layer 2 hid it from mouse events.
		gameObject.layer = 0; //layer de por defecto
		llegaDestino = false;// no lleva a ningún destino
		Control_personaje.mostrarDestino = true; //activo el destino del click
		Control_personaje.desactivarRaton = false; //reactivo que se mueva kirm con el ratón
		Control_personaje.desactivarRatonSecundario = false;
	}

	void desactivarControles(){
		// Layer 2 is Unity's Ignore Raycast layer, so mouse events skip this zone during the walk.
		gameObject.layer = 2; // lo quito de interacción de raton
		Control_personaje.mostrarDestino = false; // desactivo asi el destino
		Control_personaje.desactivarRaton = true; //desactivo que se mueva el personaje con el ratón	
		Control_personaje.desactivarRatonSecundario = true;
	}

	void  OnMouseDown(){
		nombreZona = transform.name;

		// Clicks during a cinematic are ignored so the fog walk cannot cut into a cutscene.
		if (!Control_personaje.modo_cinematica && hayNiebla){
			StartCoroutine( lanzarEventoHotSpot(nombreZona));	
		}
	}

	// si tiene el caminante de niebla se va a buscar los puntos
	IEnumerator  lanzarEventoHotSpot(string nombre){
		// The zone is picked by GameObject name, so renaming a zone silently stops its walk.
		switch(nombre){
		case "zona_0" :
			yield return StartCoroutine(irPuntoNiebla(destino_0));
			break;
		case "zona_1" :
			yield return StartCoroutine(irPuntoNiebla(destino_1));
			break;
		case "zona_2" :
			yield return StartCoroutine(irPuntoNiebla(destino_2));
			break;
		}
	}

	/// <summary>
	/// Sends the agent toward the destination as a screen point, then waits for both arrival and
	/// the start-point flag before giving control back.
	/// </summary>
	IEnumerator  irPuntoNiebla(GameObject destino){
		Control_personaje.camaraPosicionamiento = Camera.main;
		Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(destino.transform.position);
				
		// Locks input before waiting so a second click cannot send the character elsewhere
		// mid-walk.
		desactivarControles();
		desactivarColliders(gameObject);
				
		// Nothing in this class sets llegaDestino true, so the walk only ends when other code sets
		// it; until then input stays locked.
		while(!llegaDestino){
			yield return null;
		}
		while(!E2_Cinematicas_corrutinas.estaEnPuntoInicio){
			yield return null;
		}
		activarControles();
		activarColliders();

	}

	void desactivarColliders(GameObject colliderActivo){

		zona_0.collider.enabled = false;
		zona_1.collider.enabled = false;
		zona_2.collider.enabled = false;

		coroNormal.collider.enabled = false;
		dobroNormal.collider.enabled = false;
		xiloNormal.collider.enabled = false;
		trombonNormal.collider.enabled = false;

		coro.collider.enabled = false;
		dobro.collider.enabled = false;
		xilo.collider.enabled = false;
		trombon.collider.enabled = false;

		tocon.collider.enabled = false;

		// Only the clicked zone keeps its collider, so every other hotspot ignores clicks until
		// arrival.
		colliderActivo.collider.enabled = true;
	}

	void activarColliders(){
		zona_0.collider.enabled = true;
		zona_1.collider.enabled = true;
		zona_2.collider.enabled = true;

		coroNormal.collider.enabled = true;
		dobroNormal.collider.enabled = true;
		xiloNormal.collider.enabled = true;
		trombonNormal.collider.enabled = true;

		coro.collider.enabled = true;
		dobro.collider.enabled = true;
		xilo.collider.enabled = true;
		trombon.collider.enabled = true;
		
		tocon.collider.enabled = true;
	}

}
