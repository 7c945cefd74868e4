/*
 * Reacts when kirm enters a gong's mark trigger. kirm is snapped onto the mark and given a look-at
 * point taken from mirar_1, with y flattened to 0. If a stick is held, the gong's active flag is
 * set and the strike starts at once, with the same 0.4 s delay as in S3_gong. Exit clears the flag
 * and makes the mark solid again, so it only catches kirm after S3_gong re-arms it on a click.
 */
using UnityEngine;
using System.Collections;

public class S3_gong_marca : MonoBehaviour {
	
	private bool autorrotar;
	public Transform kirm;
	
	// Use this for initialization
	void Start () {	
	}
	
	public void ActivarOndas (Transform objeto, float segundos)
	{
		StartCoroutine (Esperando (objeto, segundos));
	}
	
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
	
	void OnTriggerEnter(Collider other) {
		if (other.name == "kirm") {
			// Copies the whole position, height included, so kirm lands exactly on the mark.
			kirm.position = transform.position;
			if (transform.parent.name == "gong1") {
				autorrotar=true;
				Control_personaje.posicionGiroLookAt = new Vector3 (transform.parent.parent.transform.Find ("mirar_1").position.x, 0, transform.parent.parent.transform.Find ("mirar_1").position.z);
				Control_personaje.posicionGiroLookAt_bool = true;
				if (S3_gong.stickCogido) {
					S3_gong.activo1 = true;
					kirm.SendMessage ("golpear_gong");
					Invoke ("accion_gong1", 0.4f);
				}
			}
		
			if (transform.parent.name == "gong2") {
				Control_personaje.posicionGiroLookAt = new Vector3 (transform.parent.parent.transform.Find ("mirar_1").position.x, 0, transform.parent.parent.transform.Find ("mirar_1").position.z);
				Control_personaje.posicionGiroLookAt_bool = true;
				if (S3_gong.stickCogido) {
					S3_gong.activo2 = true;
					kirm.SendMessage ("golpear_gong");
					Invoke ("accion_gong2", 0.4f);
				}
			}
		}
	}
	
	/// <summary>
	/// Runs for any collider that leaves, not only kirm.
	/// </summary>
	void OnTriggerExit (Collider other) {
		if (transform.parent.name == "gong1") {
			S3_gong.activo1 = false;
		}
		
		if (transform.parent.name == "gong2") {
			S3_gong.activo2 = false;
		}
		transform.collider.isTrigger = false;
		Control_personaje.desactivarAgente = false;
	}
}
