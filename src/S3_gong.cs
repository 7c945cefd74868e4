/*
 * Handles clicks on two gongs; the component sits on a child of the gong object, whose name, gong1
 * or gong2, picks the mark and flag to use. A click strikes the gong only when the mark is a
 * trigger, the mark has reported kirm on it and a stick is held. Otherwise the click arms the mark
 * and hands Control_personaje the mark's screen position. A strike sends golpear_gong to kirm, and
 * 0.4 s later plays the parent's sound, sets the matching S3_movimiento_columnas flag and emits
 * waves for 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class S3_gong : MonoBehaviour {
	public Transform kirm;
	public GameObject trigger_camara_gongs;
	
	/// <summary>
	/// Set by S3_gong_marca when kirm reaches the mark holding a stick, and cleared when any
	/// collider leaves the mark.
	/// </summary>
	public static bool activo1 = false;
	public static bool activo2 = false;
	
	public static bool golpear_gong = false;
	public static bool stickCogido = false;
	
	public Transform marca1;
	public Transform marca2;
	
	public void ActivarOndas (Transform objeto, float segundos)
	{
		StartCoroutine (Esperando (objeto, segundos));
	}
	
	/// <summary>
	/// Turns emission on for the given seconds. If two runs overlap on one emitter, the first to
	/// finish switches it off for both.
	/// </summary>
	IEnumerator Esperando (Transform xobjeto, float xsegundos)
	{
		xobjeto.particleEmitter.emit = true;
		yield return new WaitForSeconds (xsegundos);
		xobjeto.particleEmitter.emit = false;
	}
	
	void accion_gong1 () {
		transform.parent.audio.Play();
		S3_movimiento_columnas.gong1 = true;
		ActivarOndas (transform.parent.Find ("ondas"), 0.5f);
	}
	
	void accion_gong2 () {
		transform.parent.audio.Play();
		S3_movimiento_columnas.gong2 = true;
		ActivarOndas (transform.parent.Find ("ondas"), 0.5f);
	}
	
	/// <summary>
	/// Sets the two Control_personaje flags for as long as the pointer is over the gong;
	/// OnMouseExit puts both back.
	/// </summary>
	void OnMouseEnter () {
		Debug.Log (transform.parent.transform.name);
		Control_personaje.mostrarDestino = false;
		Control_personaje.desactivarRaton = true;
	}
	
	void OnMouseExit () {
		Control_personaje.mostrarDestino = true;
		Control_personaje.desactivarRaton = false;
	}

	void OnMouseUp () {
		if (transform.parent.transform.name == "gong1") {
			if (marca1.collider.isTrigger == true && activo1 && stickCogido) {
				kirm.SendMessage("golpear_gong");
				// Example: a click at 0 s sends the strike animation, sound and waves start at 0.4
				// s, and the waves stop at 0.9 s.
				Invoke("accion_gong1",0.4f);	
			}
			else {
				marca1.collider.isTrigger = true;
				Control_personaje.camaraPosicionamiento = Camera.main;
				Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint (marca1.position);
			}
			
		}
		
		if (transform.parent.transform.name == "gong2") {
			if (marca2.collider.isTrigger == true && activo2 && stickCogido) {
				kirm.SendMessage("golpear_gong");
				Invoke("accion_gong2",0.4f);
			} 
			else {
				marca2.collider.isTrigger = true;
				Control_personaje.camaraPosicionamiento = Camera.main;
				Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint (marca2.position);
			}
		}
	}
}
