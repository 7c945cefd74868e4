using UnityEngine;
using System.Collections;

/// <summary>
/// kirm in the coconut test scene. objetivo tells V3_lanzacoco that a coconut may be thrown at
/// kirm: true while kirm is alive. V3_coco sends particulas_admiracion when it aims at kirm and Morir
/// when it hits.
/// </summary>
public class V3_animationEvents_kirm : MonoBehaviour {

	public static bool objetivo;

	public Transform kirm_admiracion;

	protected Animator anim;

	void Start () {
		anim = GetComponent<Animator>();
		// Static, so a death in a previous visit of the scene is forgotten here.
		objetivo = true;
	}

	/// <summary>
	/// The first hit plays the death and takes kirm off the targets; later hits do nothing.
	/// </summary>
	void Morir () {
		if(!objetivo)
			return;
		objetivo = false;
		anim.SetTrigger("muerte");
	}

	IEnumerator particulas_admiracion_off () {
		yield return new WaitForSeconds(1);
		kirm_admiracion.particleEmitter.emit = false;
	}

	/// <summary>
	/// The exclamation particles show for one second, as in the monkey level.
	/// </summary>
	void particulas_admiracion () {
		kirm_admiracion.particleEmitter.emit = true;
		StartCoroutine("particulas_admiracion_off");
	}
}
