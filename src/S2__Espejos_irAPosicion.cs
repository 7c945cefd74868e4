using UnityEngine;
using System.Collections;

/// <summary>
/// On a stand (soporte_N) and on the idol's hotspot, the click targets a spot leaves on when kirm
/// walks away: a click with either button switches the spot's trigger back on and sends kirm to
/// it. S2__AnimationEvensts_kirm has recorded the button, and the spot acts on it when he arrives.
/// </summary>
public class S2__Espejos_irAPosicion : MonoBehaviour {

	public Transform posicion;

	void OnMouseOver() {
		if(Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2")){
			posicion.collider.enabled = true;
			Control_personaje.camaraPosicionamiento = Camera.main;
			Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(posicion.position);
		}
	}
}
