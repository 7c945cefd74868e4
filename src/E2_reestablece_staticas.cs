/*
 * Puts static fields that other scripts share back to their starting values when this component
 * starts. Unity keeps static fields across scene loads, so without this reset, flags and counters
 * from an earlier play would carry into the next one.
 */
using UnityEngine;

public class E2_reestablece_staticas : MonoBehaviour {
	void Start(){

		//corrutinas
		E2_Cinematicas_corrutinas._cinematica_piedras_antesNiebla = false;

		// Every cinematic flag shown here starts false.
		E2_Cinematicas_corrutinas._cinematica_estrella_despuesNiebla= false;
		E2_Cinematicas_corrutinas._cinematica_piedras_despuesNiebla= false;
		E2_Cinematicas_corrutinas._cinematica_primerCambioEspiritu= false;
		E2_Cinematicas_corrutinas._cinematica_tutorial= false;
		E2_Cinematicas_corrutinas._cinematica_piedras_final= false;
		E2_Cinematicas_corrutinas._cinematica_final= false;

		// The texts are set to empty strings rather than null.
		E2_Cinematicas_Textos.texto_kirm = string.Empty;
		E2_Cinematicas_Textos.texto_coro = string.Empty;
		E2_Cinematicas_Textos.texto_cuerda= string.Empty;
		E2_Cinematicas_Textos.texto_trombon = string.Empty;
		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		E2_Cinematicas_Textos.texto_estrella = string.Empty;

		// The counters restart from zero.
		entrada_salida_espiritu_kirm.contador_modoEspiritu = 0;

		// Stone selection starts in the before-fog stage, with only antes_niebla and activo true.
		E2_seleccion_piedra.antes_niebla = true;
		E2_seleccion_piedra.despues_niebla = false;
		E2_seleccion_piedra.fin_puzzle = false;
		E2_seleccion_piedra.estrella_niebla = false;
		E2_seleccion_piedra.activo = true;
		E2_seleccion_piedra.modo_musical = false;

		// With every flag false, mouse and agent control are enabled and neither cinematic nor
		// spirit mode is on.
		Control_personaje.desactivarAgente = false;
		Control_personaje.desactivarRaton = false;
		Control_personaje.desactivarRatonSecundario = false;
		Control_personaje.modo_cinematica = false;
		Control_personaje.modo_espiritu = false;

		E2_Control_musica.nVecesTocon = 0;
	}
}
