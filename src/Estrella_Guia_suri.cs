/*
 * Each frame, this object orbits the target around the world up axis. When the static
 * teletransporte_bool flag is raised, it spins faster, halts the agent and sinks until its local
 * height drops below zero. At that point it enables the teleporter object and fires the parent
 * Animator's teletransporte trigger.
 */
using UnityEngine;

public class Estrella_Guia_suri : MonoBehaviour {

	public Transform target; 
	public float velocidadRotacion;
	bool haciaArriba;
	/** 
	 * si teletransporte_bool == true, ha llegado el momento de teletransportar
	 */
	public static bool teletransporte_bool;
	public GameObject teletransporter;
	Animator anim;
	Vector3 posicion_relativa;
	float posicion_y;
	float posicionOriginal;
	float velocdad_estrella_y;
	
	
	// Use this for initialization
	void Start () {
		velocdad_estrella_y = 0.007532f;
		// The Animator must sit on the parent object, since the trigger is fired on it.
		anim = transform.parent.gameObject.GetComponent<Animator>();
		teletransporte_bool = false;
		teletransporter.SetActive(false);
		posicion_relativa = target.position;
		velocidadRotacion = 50f;
		posicion_y = transform.localPosition.y;
		posicionOriginal = posicion_y;
	}

	void LateUpdate () {

		posicion_relativa = target.position;
		transform.RotateAround(posicion_relativa, Vector3.up, velocidadRotacion * Time.deltaTime);

		if(teletransporte_bool  ) {
			Control_personaje_suri.pararAgente = true;
			velocidadRotacion = 500f;
			posicion_y = posicion_y - velocdad_estrella_y;
			transform.localPosition = new Vector3(transform.localPosition.x, posicion_y, transform.localPosition.z);
			// Clearing the flag here stops the descent, so activation and trigger happen once per
			// raise.
			if(posicion_y < 0.0f) {
				
				teletransporte_bool = false;
				teletransporter.SetActive(true);
				anim.SetTrigger("teletransporte");
			}
		}
	}
	
}
