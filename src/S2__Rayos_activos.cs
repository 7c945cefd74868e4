/*
 * Shows the light beams for mirrors 1 to 4 and detects the solved puzzle. Until the final
 * cinematic is done, each frame every mirror's position slot in S2__Espejos_activos decides which
 * beam objects are active. One position per mirror also lights a glow on the stone. The same frame
 * compares positions and colors against a fixed combination and, when all eight match, raises
 * S2__Cinematicas_corrutinas._cinematica_final. Slots 5 and 6 are never read here.
 */
using UnityEngine;
using System.Collections;

public class S2__Rayos_activos : MonoBehaviour {

	public GameObject rayo_1_0_0;
	public GameObject rayo_1_0;
	public GameObject rayo_1_1;
	public GameObject rayo_1_2;
	public GameObject rayo_1_3;

	public GameObject rayo_2_0_0;
	public GameObject rayo_2_0;
	public GameObject rayo_2_1;
	public GameObject rayo_2_2;
	public GameObject rayo_2_3;

	public GameObject rayo_3_0_0;
	public GameObject rayo_3_0;
	public GameObject rayo_3_1;
	public GameObject rayo_3_2;
	public GameObject rayo_3_3;

	public GameObject rayo_4_0_0;
	public GameObject rayo_4_0;
	public GameObject rayo_4_1;
	public GameObject rayo_4_2;
	public GameObject rayo_4_3;


	public GameObject resplandor_piedra_ojo_izq;
	public GameObject resplandor_piedra_ojo_der;
	public GameObject resplandor_piedra_frente;
	public GameObject resplandor_piedra_boca;


	public GameObject piedra;
	
	
	// Use this for initialization
	void Start () {

		// Mirrors 1 to 3 start with only their _0_0 beam; mirror 4 starts with _0 and _1 lit as if
		// in position 1. rayo_1_1 to rayo_1_3 keep their scene state until Update writes them.
		rayo_1_0_0.SetActive(true);
		rayo_1_0.SetActive(false);

		rayo_2_0_0.SetActive(true);
		rayo_2_0.SetActive(false);
		rayo_2_1.SetActive(false);
		rayo_2_2.SetActive(false);
		rayo_2_3.SetActive(false);

		rayo_3_0_0.SetActive(true);
		rayo_3_0.SetActive(false);
		rayo_3_1.SetActive(false);
		rayo_3_2.SetActive(false);
		rayo_3_3.SetActive(false);

		rayo_4_0_0.SetActive(false);
		rayo_4_0.SetActive(true);
		rayo_4_1.SetActive(true);
		rayo_4_2.SetActive(false);
		rayo_4_3.SetActive(false);
	}

	/// <summary>
	/// Turns on one stone glow: 1 left eye, 2 mouth, 3 right eye, 4 forehead, unless a cinematic is
	/// playing; other numbers do nothing. The flag is set at once, and the 0.1 s wait afterwards
	/// delays nothing.
	/// </summary>
	IEnumerator espera(int numero_espejo) {

		if(!Control_personaje.modo_cinematica){
			switch(numero_espejo){
				case 1:
					resplandor_piedra_ojo_izq.particleEmitter.emit = true;
				break;
				case 2:
					resplandor_piedra_boca.particleEmitter.emit = true;
				break;
				case 3:
					resplandor_piedra_ojo_der.particleEmitter.emit = true;
				break;
				case 4:
					resplandor_piedra_frente.particleEmitter.emit = true;
				break;
			}
		}
		yield return new WaitForSeconds(0.1f);
	}


	void Update () {
	
		// Once _cinematica_final_echo is true the beams freeze in their last state.
		if(!S2__Cinematicas_corrutinas._cinematica_final_echo){

			// Mapping used for every mirror: 0 shows only the _0_0 beam, n from 1 to 3 shows _0
			// plus _n, and values outside 0..3 change nothing.
			switch( S2__Espejos_activos.espejo1_posicion) 
			{ 
				case 0: 
					
					rayo_1_0_0.SetActive(true);
					rayo_1_0.SetActive(false);
					rayo_1_1.SetActive(false);
					rayo_1_2.SetActive(false);
					rayo_1_3.SetActive(false);

					resplandor_piedra_ojo_izq.particleEmitter.emit = false;
					break;
				case 1:

					rayo_1_0_0.SetActive(false);
					rayo_1_0.SetActive(true);
					rayo_1_1.SetActive(true);
					rayo_1_2.SetActive(false);
					rayo_1_3.SetActive(false);

					resplandor_piedra_ojo_izq.particleEmitter.emit = false;
					break;
				case 2:

					rayo_1_0_0.SetActive(false);
					rayo_1_0.SetActive(true);
					rayo_1_1.SetActive(false);
					rayo_1_2.SetActive(true);
					rayo_1_3.SetActive(false);

					// Mirror 1 glows at position 2; a new espera coroutine starts each frame the
					// slot stays there, and every other position turns the left eye glow off.
					StartCoroutine (espera(1));
					break;
				case 3:

					rayo_1_0_0.SetActive(false);
					rayo_1_0.SetActive(true);
					rayo_1_1.SetActive(false);
					rayo_1_2.SetActive(false);
					rayo_1_3.SetActive(true);

					resplandor_piedra_ojo_izq.particleEmitter.emit = false;
					break; 
				default : 
					break; 
			} 
			
			switch( S2__Espejos_activos.espejo2_posicion) 
			{ 
				case 0: 
					rayo_2_0_0.SetActive(true);
					rayo_2_0.SetActive(false);
					rayo_2_1.SetActive(false);
					rayo_2_2.SetActive(false);
					rayo_2_3.SetActive(false);

					resplandor_piedra_boca.particleEmitter.emit = false;
					
					break;
				case 1:
					
					rayo_2_0_0.SetActive(false);
					rayo_2_0.SetActive(true);
					rayo_2_1.SetActive(true);
					rayo_2_2.SetActive(false);
					rayo_2_3.SetActive(false);

					resplandor_piedra_boca.particleEmitter.emit = false;
					break;
				case 2:
					
					rayo_2_0_0.SetActive(false);
					rayo_2_0.SetActive(true);
					rayo_2_1.SetActive(false);
					rayo_2_2.SetActive(true);
					rayo_2_3.SetActive(false);

					resplandor_piedra_boca.particleEmitter.emit = false;
					break;
				case 3:

					rayo_2_0_0.SetActive(false);
					rayo_2_0.SetActive(true);
					rayo_2_1.SetActive(false);
					rayo_2_2.SetActive(false);
					rayo_2_3.SetActive(true);

					// Mirror 2 lights the mouth glow at position 3.
					StartCoroutine (espera(2));
					break; 
				default : 
					break; 
			} 
			
			switch( S2__Espejos_activos.espejo3_posicion) 
			{ 
				case 0: 
					
					rayo_3_0_0.SetActive(true);
					rayo_3_0.SetActive(false);
					rayo_3_1.SetActive(false);
					rayo_3_2.SetActive(false);
					rayo_3_3.SetActive(false);

					resplandor_piedra_ojo_der.particleEmitter.emit = false;
					break;
				case 1:
					
					rayo_3_0_0.SetActive(false);
					rayo_3_0.SetActive(true);
					rayo_3_1.SetActive(true);
					rayo_3_2.SetActive(false);
					rayo_3_3.SetActive(false);

					resplandor_piedra_ojo_der.particleEmitter.emit = false;
					break;
				case 2:
					
					rayo_3_0_0.SetActive(false);
					rayo_3_0.SetActive(true);
					rayo_3_1.SetActive(false);
					rayo_3_2.SetActive(true);
					rayo_3_3.SetActive(false);

					// Mirror 3 lights the right eye at position 2.
					StartCoroutine (espera(3));
					break;
				case 3:
					
					rayo_3_0_0.SetActive(false);
					rayo_3_0.SetActive(true);
					rayo_3_1.SetActive(false);
					rayo_3_2.SetActive(false);
					rayo_3_3.SetActive(true);

					resplandor_piedra_ojo_der.particleEmitter.emit = false;
					break; 
				default : 
					break; 
			} 
			
			switch( S2__Espejos_activos.espejo4_posicion) 
			{ 
				case 0: 
					
					rayo_4_0_0.SetActive(true);
					rayo_4_0.SetActive(false);
					rayo_4_1.SetActive(false);
					rayo_4_2.SetActive(false);
					rayo_4_3.SetActive(false);

					resplandor_piedra_frente.particleEmitter.emit = false;
					break;
				case 1:
					
					rayo_4_0_0.SetActive(false);
					rayo_4_0.SetActive(true);
					rayo_4_1.SetActive(true);
					rayo_4_2.SetActive(false);
					rayo_4_3.SetActive(false);

					// Mirror 4 lights the forehead at position 1, the layout Start gives it.
					StartCoroutine (espera(4));
					break;
				case 2:
					
					rayo_4_0_0.SetActive(false);
					rayo_4_0.SetActive(true);
					rayo_4_1.SetActive(false);
					rayo_4_2.SetActive(true);
					rayo_4_3.SetActive(false);

					resplandor_piedra_frente.particleEmitter.emit = false;
					break;
				case 3:
					
					rayo_4_0_0.SetActive(false);
					rayo_4_0.SetActive(true);
					rayo_4_1.SetActive(false);
					rayo_4_2.SetActive(false);
					rayo_4_3.SetActive(true);

					resplandor_piedra_frente.particleEmitter.emit = false;
					break; 
				default : 
					break; 
			} 
		}


		// Solved when each mirror sits in its glowing position (2, 3, 2, 1) and holds the matching
		// color (2, 4, 3, 1). This runs even after the beam switches stop, and the
		// _cinematica_final_echo check keeps it from firing again.
		if(S2__Espejos_activos.espejo1_posicion == 2 && S2__Espejos_activos.espejo1_color == 2 && 
		   S2__Espejos_activos.espejo2_posicion == 3 && S2__Espejos_activos.espejo2_color == 4 && 
		   S2__Espejos_activos.espejo3_posicion == 2 && S2__Espejos_activos.espejo3_color == 3 &&
		   S2__Espejos_activos.espejo4_posicion == 1 && S2__Espejos_activos.espejo4_color == 1&&
		   !S2__Cinematicas_corrutinas._cinematica_final_echo){
			// Only sets the flag; nothing here clears it.
			S2__Cinematicas_corrutinas._cinematica_final=true;
		}
		
	}
}
