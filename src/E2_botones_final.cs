/*
 * Turns an end-of-level object into a clickable hotspot. A click locks mouse input and the
 * colliders of the other end buttons and characters, then sends kirm's agent toward destino
 * through Control_personaje's static fields. When kirm enters the trigger, the game switches to
 * cinematic mode and kirm is sent a LoadLevel message with 1.
 */
using UnityEngine;
using System.Collections;

public class E2_botones_final : MonoBehaviour {

	public Transform destino;

	public GameObject kirm, fin1_boton, fin2_boton, fin3_boton;
	public GameObject coro, dobro, xilo, trombon, tocon;
	
	void OnTriggerEnter(Collider other) {
		if (other.name == "kirm") {
			Control_personaje.modo_cinematica = true;
			Control_personaje.agente_velocidad = 2;
			kirm.SendMessage("LoadLevel", 1);
		}
	}

	void OnMouseDown() {
        StartCoroutine(interactuarHotSpot());
	}

    IEnumerator interactuarHotSpot() {

        // Layer 2 is Unity's Ignore Raycast layer, so once clicked the hotspot stops catching
        // mouse raycasts.
        gameObject.layer = 2;
        desactivarColliders(gameObject);
        
        Control_personaje.mostrarDestino = false;
        Control_personaje.desactivarRaton = true;
        Control_personaje.desactivarRatonSecundario = true;
        Control_personaje.camaraPosicionamiento = Camera.main;
        // posicionarAgente takes a screen point, so destino's world position is projected through
        // the main camera.
        Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(destino.position);

        yield return new WaitForSeconds(0f);
    }

	void OnMouseEnter() {
		kirm.SendMessage("SetInteractuarCursor");
	}
	
	void OnMouseExit() {
			kirm.SendMessage("SetNormalCursor");
	}

    void desactivarColliders(GameObject colliderActivo) {
        fin1_boton.collider.enabled = false;
        fin2_boton.collider.enabled = false;
        fin3_boton.collider.enabled = false;
        coro.collider.enabled = false;
        dobro.collider.enabled = false;
        xilo.collider.enabled = false;
        trombon.collider.enabled = false;
        tocon.collider.enabled = false;

        // This runs after the list is switched off, so the passed object's collider stays on even
        // when it is one of the listed ones.
        colliderActivo.collider.enabled = true;
    }
}
