using UnityEngine;
using System.Collections;

/// <summary>
/// The thrown coconut of the monkey level, on the object V4_lanzacoco clones for each throw. A live
/// coconut is named "coco", the name the hit and trigger scripts match; Lanzar sends it straight at
/// V4_lanzacoco.target; Desactivar makes it harmless and lets it fall.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class v4_coco2 : MonoBehaviour {

	/// <summary>
	/// Speed of the throw in units per second.
	/// </summary>
	public float velocidad = 10f;

	/// <summary>
	/// A thrown coconut is removed this many seconds after the throw, hit or not.
	/// </summary>
	public float tiempoVidaCoco = 10f;

	private bool activo = false;
	private Rigidbody rb;

	/// <summary>
	/// Activar and Lanzar arrive right after the clone is made, before its Start, so the body is
	/// fetched when first needed.
	/// </summary>
	Rigidbody cuerpo () {
		if(rb == null)
			rb = GetComponent<Rigidbody>();
		return rb;
	}

	void Activar () {
		gameObject.SetActive(true);
		transform.name = "coco";
		activo = true;
		cuerpo().useGravity = false;
		cuerpo().velocity = Vector3.zero;
	}

	/// <summary>
	/// The direction is fixed at the throw: a hero who leaves the spot meanwhile is missed.
	/// </summary>
	void Lanzar () {
		if(V4_lanzacoco.target == null){
			Desactivar();
			return;
		}
		Vector3 direccion = V4_lanzacoco.target.transform.position - transform.position;
		cuerpo().velocity = direccion.normalized * velocidad;
		Destroy(gameObject, tiempoVidaCoco);
	}

	void Desactivar () {
		activo = false;
		transform.name = "coco_desactivado";
		cuerpo().useGravity = true;
	}

	public bool cocoActivo () {
		return activo;
	}
}
