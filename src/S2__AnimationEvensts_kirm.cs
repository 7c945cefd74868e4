using UnityEngine;
using System.Collections;

/// <summary>
/// On kirm in the mirror level. It remembers which button was pressed last, which the stand and
/// idol spots read to choose their action, and sets the animator triggers they ask for.
/// </summary>
public class S2__AnimationEvensts_kirm : MonoBehaviour {

	/// <summary>
	/// 1 after a Fire1 press, 2 after a Fire2 press; 0 until the first press.
	/// </summary>
	public static int fire1_fire2;

	protected Animator anim;

	void Start () {
		anim = GetComponent<Animator>();
		fire1_fire2 = 0;
	}

	void Update () {
		if(Input.GetButtonDown("Fire1")){
			fire1_fire2 = 1;
		}else if(Input.GetButtonDown("Fire2")){
			fire1_fire2 = 2;
		}
	}

	/// <summary>
	/// Sets the trigger of that name: "coger_espejo", "cogido", "soltar_espejo", "mover_espejo".
	/// </summary>
	public void disparador (string accion) {
		anim.SetTrigger(accion);
	}
}
