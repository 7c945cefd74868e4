using UnityEngine;
using System.Collections;

/// <summary>
/// Closing scene of the mirror level. S2__Rayos_activos asks for it by setting _cinematica_final
/// once the layout is right; it runs once, locks the controls and ends the level through kirm's
/// FadeInLevelLoader, which shows the level's end text before level 1 loads.
/// </summary>
public class S2__Cinematicas_corrutinas : MonoBehaviour {

	public static bool _cinematica_final = false;
	public static bool _cinematica_final_echo = false;

	public GameObject kirm;

	/// <summary>
	/// Seconds the lit stone is shown before the fade starts.
	/// </summary>
	public float esperaFinal = 3f;

	/// <summary>
	/// Static flags outlive a scene load, so they are cleared before any script can set them.
	/// </summary>
	void Awake () {
		_cinematica_final = false;
		_cinematica_final_echo = false;
	}

	void Start () {
		if(kirm == null)
			kirm = GameObject.Find("kirm");
	}

	void Update () {
		if(_cinematica_final && !_cinematica_final_echo){
			// Marked done first, so the request is taken once and the beams keep their last state;
			// the request stays set, as the mirrors keep theirs while it is.
			_cinematica_final_echo = true;
			StartCoroutine("cinematica_final");
		}
	}

	IEnumerator cinematica_final () {

		Control_personaje.mostrarDestino = false;
		Control_personaje.desactivarRaton = true;
		Control_personaje.desactivarRatonSecundario = true;
		Control_personaje.pararAgente = true;

		// S2__Rayos_activos lights a stone part only outside cutscene mode, so the mode waits until
		// the last glow has been switched on.
		yield return new WaitForSeconds(0.5f);
		Control_personaje.modo_cinematica = true;

		yield return new WaitForSeconds(esperaFinal);

		kirm.SendMessage("LoadLevel", 1);
	}
}
