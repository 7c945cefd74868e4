/*
 * Makes the stump clickable. The static puedeSubir is reset in Start and becomes true only when
 * E2_kirm_perdido runs its after-fog scene in spirit mode. While it is false, a left click outside
 * cinematic mode plays a short scene: controls and nearby colliders are locked, kirm turns to the
 * stump, and Hoku's voice plays with a line chosen by modo_espiritu. The text is then cleared and
 * everything is unlocked. Once puedeSubir is true, the click instead sends kirm's agent to the
 * posicion point.
 */
using UnityEngine;
using System.Collections;

public class E2_irATocon : MonoBehaviour {

    public Transform posicion;
    public Transform kirm_lookat;

    public GameObject vozHoku;

    public static bool puedeSubir;

    //Objetos personajes para bloquarlos
    public GameObject coroReal, dobroReal, xiloReal, trombonReal;
    public GameObject coro, dobro, xilo, trombon;

    public GameObject zona_0, zona_1, zona_2;
    
	void Start () {
        puedeSubir = false;
	}

    /// <summary>
    /// Checking GetButtonDown inside OnMouseOver counts only presses made while the cursor is over
    /// this collider.
    /// </summary>
    void OnMouseOver() {
        if(Input.GetButtonDown("Fire1")){
            if (!Control_personaje.modo_cinematica) {
                if (puedeSubir) {
                    posicionarEnTocon();
                } else {
                    StartCoroutine(interactuarTocon());
                }
            }
        }
    }

    void posicionarEnTocon() {
        Control_personaje.agente_velocidad = 3f;
        Control_personaje.camaraPosicionamiento = Camera.main;
        Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(posicion.position);

        posicion.gameObject.collider.enabled = true;
    }

    IEnumerator interactuarTocon() {

        bloquearControles();
        desactivarColliderTocon();

        // Waiting on the nested coroutine holds the voice back for the fixed 0.6 s turn.
        yield return StartCoroutine(encararKirm(gameObject));

        if(!Control_personaje.modo_espiritu) {
            E2_Cinematicas_Textos.texto_estrella = "Hundreds of boys have stood over this stump.";
        }else {
            E2_Cinematicas_Textos.texto_estrella = "The rocks seem to respect this stump. I wonder why.";
        }

        vozHoku.SendMessage("vozHoku", 2);
        vozHoku.GetComponent<AudioSource>().audio.Play();

        // The caption stays up for exactly the voice clip's length and is cleared right after the
        // clip stops.
        yield return new WaitForSeconds(vozHoku.GetComponent<AudioSource>().audio.clip.length);

        vozHoku.GetComponent<AudioSource>().audio.Stop();
        E2_Cinematicas_Textos.texto_estrella = string.Empty;

        activarColliderTocon();
        desbloquearControles();
    }

    IEnumerator encararKirm(GameObject objeto) {

        float segundos = 0.6f;

        float roto = kirm_lookat.localEulerAngles.y;
        kirm_lookat.LookAt(objeto.transform);
        roto = kirm_lookat.localEulerAngles.y;
        // localEulerAngles.y comes back in the range 0 to 360, and this maps it to a signed turn:
        // 270 becomes -90, while 90 stays 90.
        if (roto > 180f)
            roto -= 360;
        else if (roto < -180f)
            roto += 360f;
        Control_personaje.targetTurn = roto;
        Control_personaje.doTurn = true;

        yield return new WaitForSeconds(segundos);
    }

    /// <summary>
    /// Each flag set here is cleared by desbloquearControles, so the two calls must always run as a
    /// pair.
    /// </summary>
    void bloquearControles() {
        Control_personaje.desactivarAgente = true;
        Control_personaje.pararAgente = true;
        Control_personaje.mostrarDestino = false;

        Control_personaje.desactivarRaton = true;
        Control_personaje.desactivarRatonSecundario = true;
    }

    void desbloquearControles() {
        Control_personaje.desactivarAgente = false;
        Control_personaje.pararAgente = false;
        Control_personaje.mostrarDestino = true;

        Control_personaje.desactivarRaton = false;
        Control_personaje.desactivarRatonSecundario = false;
    }

    /// <summary>
    /// The stump's own collider goes off as well, so clicking again cannot start a second run while
    /// the first one is playing.
    /// </summary>
    void desactivarColliderTocon() {
        collider.enabled = false;
        coroReal.collider.enabled = false;
        dobroReal.collider.enabled = false;
        xiloReal.collider.enabled = false;
        trombonReal.collider.enabled = false;

        coro.collider.enabled = false;
        dobro.collider.enabled = false;
        xilo.collider.enabled = false;
        trombon.collider.enabled = false;

        zona_0.collider.enabled = false;
        zona_1.collider.enabled = false;
        zona_2.collider.enabled = false;
    }

    void activarColliderTocon() {
        collider.enabled = true;
        coroReal.collider.enabled = true;
        dobroReal.collider.enabled = true;
        xiloReal.collider.enabled = true;
        trombonReal.collider.enabled = true;

        coro.collider.enabled = true;
        dobro.collider.enabled = true;
        xilo.collider.enabled = true;
        trombon.collider.enabled = true;
        
        zona_0.collider.enabled = true;
        zona_1.collider.enabled = true;
        zona_2.collider.enabled = true;
    }
}
