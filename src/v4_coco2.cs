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

	/// <summary>
	/// Distance past the target after which a coconut that hit nothing goes harmless.
	/// </summary>
	public float margenObjetivo = 2f;

	private bool activo = false;
	private Rigidbody rb;
	private Vector3 origen;
	private float distanciaObjetivo;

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
		origen = transform.position;
		Vector3 direccion = V4_lanzacoco.target.transform.position - origen;
		distanciaObjetivo = direccion.magnitude;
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

	/// <summary>
	/// A coconut that flew past its target without a hit is no longer a threat to anyone behind it.
	/// </summary>
	void FixedUpdate () {
		if(activo && distanciaObjetivo > 0f && (transform.position - origen).magnitude > distanciaObjetivo + margenObjetivo){
			Desactivar();
		}
	}

	/// <summary>
	/// A cover takes the blow: the coconut goes harmless on it. A hero's target
	/// (V4_Collision_kirm_suri) deactivates the coconut itself once it has counted the hit, and any
	/// other contact, such as the ground or a hero's body, leaves it live on its way to the target.
	/// </summary>
	void OnCollisionEnter (Collision collision) {
		if(activo && collision.gameObject.GetComponent<V4_Coberturas>() != null){
			Desactivar();
		}
	}
}
