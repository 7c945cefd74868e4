/*
 * Lets the player cut short the dialogue or cinematic line that is playing by releasing Fire1. On
 * release it reads the static flags that E2_seleccion_piedra, E2_seleccion_piedras_real and
 * E2_Cinematicas_corrutinas publish to learn who is talking. It then sends the matching stop or
 * cortar message to the object those classes record as current. Before-fog dialogues are cut only
 * when the press began while one was already running, tracked across frames with dialogoEnCurso
 * and pulsadoEnDialogo. Stone-touch, first-change and tutorial lines are cut by any release while
 * their flags are set.
 */
using UnityEngine;

public class E2_control_dialogos : MonoBehaviour {

    GameObject objetoSeleccionado;
    GameObject objetoCinematicas;

    // la pulsacion que hace hablar a la piedra no corta su dialogo al soltarse: solo corta una
    // pulsacion hecha con el dialogo ya en curso
    bool dialogoEnCurso;
    /// <summary>
    /// Set on each Fire1 press and read on the matching release, so it describes the moment the
    /// button went down rather than the moment it came up.
    /// </summary>
    bool pulsadoEnDialogo;

    void Update() {
        if (Input.GetButtonDown("Fire1")) {
            // dialogoEnCurso still holds the value stored at the end of the previous frame.
            // Example: in frame N no dialogue runs and the click starts one, so pulsadoEnDialogo
            // becomes false and its release cuts nothing. A second click in frame N+40, with the
            // dialogue running, reads true and its release cuts it.
            pulsadoEnDialogo = dialogoEnCurso;
        }
        if (Input.GetButtonUp("Fire1")) {

            // cortar dialogos antes de la niebla
            if (E2_seleccion_piedra.antesNieblaCorrutina && pulsadoEnDialogo) {

                if (E2_seleccion_piedra.trombonHablandoAntesNiebla) {
                    // objetoPulsado is re-read in each branch, so the message goes to whatever
                    // stone E2_seleccion_piedra holds at the moment of release.
                    objetoSeleccionado = E2_seleccion_piedra.objetoPulsado;

                    objetoSeleccionado.SendMessage("stopTrombonAntesNiebla");
                }
                if (E2_seleccion_piedra.xilofonoHablandoAntesNiebla) {
                    objetoSeleccionado = E2_seleccion_piedra.objetoPulsado;

                    objetoSeleccionado.SendMessage("stopXilofonoAntesNiebla");
                }
                if (E2_seleccion_piedra.dobroHablandoAntesNiebla) {
                    objetoSeleccionado = E2_seleccion_piedra.objetoPulsado;

                    objetoSeleccionado.SendMessage("stopDobroAntesNiebla");
                }
                if (E2_seleccion_piedra.dobroHablandoAntesNieblaContinuacion) {
                    objetoSeleccionado = E2_seleccion_piedra.objetoPulsado;

                    objetoSeleccionado.SendMessage("stopContinuacionDobroAntesNiebla");
                }
                if (E2_seleccion_piedra.coroHablandoAntesNiebla) {
                    objetoSeleccionado = E2_seleccion_piedra.objetoPulsado;

                    objetoSeleccionado.SendMessage("stopCoroAntesNiebla");
                }
            }

            // cortar dialogos despues de la niebla
            if (E2_seleccion_piedra.despuesNieblaCorrutina) {
            }

            // cortar dialogos fin de puzle
            if (E2_seleccion_piedra.finPuzzleCorrutina) {
            }

            // cortar dialogos de cuado tocas una piedra
            if (E2_seleccion_piedras_real.corrutinaEnEjecucion) {
                // No press-timing check applies here: any release while the stone-touch coroutine
                // runs sends cortarDialogo to the selected hotspot.
                objetoSeleccionado = E2_seleccion_piedras_real.hotSpotSeleccionado;

                objetoSeleccionado.SendMessage("cortarDialogo");
            }

            //cortar cinematica primer cambio piedras
            if (E2_Cinematicas_corrutinas.cinematicaPrimerCambio) {
                // The speaker flags are tested one by one, so if several are set together, each
                // speaker gets its own cut message in the same release.
                if (E2_Cinematicas_corrutinas.trombonHablando) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;

                    objetoCinematicas.SendMessage("cortarPrimerCambioTrombon");
                }
                if (E2_Cinematicas_corrutinas.xilofonoHanblando) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
                             
                    objetoCinematicas.SendMessage("cortarPrimerCambioXilofono");
                }
                if (E2_Cinematicas_corrutinas.dobroHablando) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
                    
                    objetoCinematicas.SendMessage("cortarPrimerCambioDobro");
                }
                if (E2_Cinematicas_corrutinas.coroHablando) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
             
                    objetoCinematicas.SendMessage("cortarPrimerCambioCoro");
                }
            }

            // cortar cinematica del tutorial
            if (E2_Cinematicas_corrutinas.cinematicaTutorial) {
                if (E2_Cinematicas_corrutinas.trombonHablandoTutorial1) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
                    
                    objetoCinematicas.SendMessage("cortarTrombonTuto1");
                }
                if (E2_Cinematicas_corrutinas.xilofonoHanblandoTutorial1) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
                    
                    objetoCinematicas.SendMessage("cortarXilofonoTuto1");
                }
                if (E2_Cinematicas_corrutinas.dobroHablandoTutorial1) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
                    
                    objetoCinematicas.SendMessage("cortarDobroTuto1");
                }
                if (E2_Cinematicas_corrutinas.coroHablandoTutorial1) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
                    
                    objetoCinematicas.SendMessage("cortarCoroTuto1");
                }
                if (E2_Cinematicas_corrutinas.trombonHablandoTutorial2) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
                    
                    objetoCinematicas.SendMessage("cortarTrombonTuto2");
                }
                if (E2_Cinematicas_corrutinas.xilofonoHanblandoTutorial2) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
                    
                    objetoCinematicas.SendMessage("cortarXilofonoTuto2");
                }
                if (E2_Cinematicas_corrutinas.dobroHablandoTutorial2) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;
                   
                    objetoCinematicas.SendMessage("cortarDobroTuto2");
                }
                if (E2_Cinematicas_corrutinas.coroHablandoTutorial2) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;

                    objetoCinematicas.SendMessage("cortarCoroTuto2");
                }
                // This is tested in addition to the single-speaker flags above, so one release can
                // send cortarTodosTutorial together with any individual cuts.
                if (E2_Cinematicas_corrutinas.todosHablandoTutorial) {
                    objetoCinematicas = E2_Cinematicas_corrutinas.objetoCinematica;

                    objetoCinematicas.SendMessage("cortarTodosTutorial");
                }
            }
        }
        // Stored after the release handling, so the next frame's press sees whether a before-fog
        // dialogue was running during this frame.
        dialogoEnCurso = E2_seleccion_piedra.antesNieblaCorrutina;
    }
}
