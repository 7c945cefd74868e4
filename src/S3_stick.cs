using UnityEngine;
using System.Collections;

/// <summary>
/// On each stick, stick_gong1 to stick_gong4. A click names the stick in
/// S3_animacion_events_kirm.queStick and has kirm pick it up; the kick of the pick-up animation
/// sends coger_stick_stick, which plays the stick's own flight animation.
/// </summary>
public class S3_stick : MonoBehaviour {

	public GameObject kirm;

	void Start () {
		if(kirm == null)
			kirm = GameObject.Find("kirm");
	}

	/// <summary>
	/// Ignored while kirm already carries a stick: the drop shows the stick named in queStick, so
	/// the name must stay the carried one.
	/// </summary>
	void OnMouseDown () {
		if(S3_gong.stickCogido || Control_personaje.modo_cinematica)
			return;

		S3_animacion_events_kirm.queStick = transform.name;
		kirm.SendMessage("disparador", "coger_stick_gong");
	}

	/// <summary>
	/// Hover keeps the click from also sending kirm walking, as on the gongs.
	/// </summary>
	void OnMouseEnter () {
		Control_personaje.mostrarDestino = false;
		Control_personaje.desactivarRaton = true;
	}

	void OnMouseExit () {
		Control_personaje.mostrarDestino = true;
		Control_personaje.desactivarRaton = false;
	}

	/// <summary>
	/// The animation event always sends this to stick_1, so the stick named in queStick is the one
	/// that plays, whichever stick receives the message.
	/// </summary>
	void coger_stick_stick () {
		Transform stick = transform;
		if(!string.IsNullOrEmpty(S3_animacion_events_kirm.queStick) && S3_animacion_events_kirm.queStick != transform.name){
			GameObject elegido = GameObject.Find(S3_animacion_events_kirm.queStick);
			if(elegido != null)
				stick = elegido.transform;
		}
		stick.animation.Play();
	}
}
