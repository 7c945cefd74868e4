/*
 * Drives the level intro and the fog detours around kirm. A full-screen splash button waits for a
 * click. Then kirm walks to puntoDeInicio while the intro camera pans to the central view, and
 * control is handed back. After that, the zona_0, zona_1 and zona_2 triggers lock input and send
 * kirm to their destino points, and each destino sends kirm back to puntoDeInicio. There the
 * colliders are re-armed and Hoku comments on the fog; in spirit mode the chorus also invites kirm
 * onto the stump. Shared state lives in static fields of Control_personaje, E2_seleccion_piedra,
 * E2_Control_musica and E2_Cinematicas_corrutinas, and private booleans make each intro step start
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class E2_kirm_perdido : MonoBehaviour {

    public GameObject camara_intro, camara_centro, camara_centro_esp;
    public float velocidadCamara = 0.005f;
    public Transform puntoDeInicio, puntoDeInicio2;

    public Transform zona_0;
    public Transform destino_0;
    public Transform zona_1;
    public Transform destino_1;
    public Transform zona_2;
    public Transform destino_2;

    public Transform zona_intro;

    //controles intro juego
    bool cargando = true;
    /// <summary>
    /// intro turns true when the splash is dismissed and false when kirm first reaches
    /// puntoDeInicio, which is how that first arrival is told apart from later returns out of the
    /// fog.
    /// </summary>
    bool intro = false;
    bool intro_camara_mov = false;
    public Texture2D splash16_9, splash16_10, splash4_3;

    /// <summary>
    /// Both are set true in Start and cleared by the step they guard, so Update's per-frame checks
    /// start destinoInicialKirm and the pan only once.
    /// </summary>
    bool _paneadoCamara = false;
    bool _destinoInicialKirm = false;

    //controles botones de final de nivel
    public GameObject  coro, dobro, xilo, trombon,tocon;

    //controles animacion de mirar a kirm y dialogo
    Transform kirm_lookat;

    //audios personajes
    public GameObject vozHoku;
    public GameObject fxSoundAmbiente;
    private float tiempoDesdeInicio;
    public GameObject vozPacmansMedia;

    public GameObject coroGuiText;
    private Animator coro_animator;

    /// <summary>
    /// The level opens in cinematic mode with both mouse inputs off; they stay off until
    /// devolverControlDeKirm or the first arrival at puntoDeInicio turns them back on.
    /// </summary>
    void Start() {

        velocidadCamara = 0.005f;
        intro = false;
        intro_camara_mov = false;
        cargando = true;

        camara_intro.SetActive(true);
        camara_centro.SetActive(false);
        camara_centro_esp.SetActive(false);

        Control_personaje.modo_cinematica = true;
        Control_personaje.desactivarRaton = true;
        Control_personaje.desactivarRatonSecundario = true;
        Control_personaje.mostrarDestino = false;

        _paneadoCamara = true;
        _destinoInicialKirm = true;

        // Found by name among this object's children. It is rotated only to work out turn angles
        // for Control_personaje.targetTurn.
        kirm_lookat = transform.Find("kirm_lookat");
        coro_animator = coro.GetComponent<Animator>();
    }

    void OnGUI() {
        if (cargando) {
            // The aspect ratio is rounded to two decimals and matched as an invariant-culture
            // string, so the decimal separator is always a dot. 1920x1080 gives 1.7777, then 1.78
            // and the 16:9 splash; 1280x800 gives "1.6"; 1024x768 gives "1.33". Any other ratio,
            // such as 2560x1080 (2.37), falls back to the 16:9 splash.
            float pRatio = ((float)Screen.width / (float)Screen.height);

            pRatio = Round(pRatio, 2);

            string strProporcionPantalla = pRatio.ToString(System.Globalization.CultureInfo.InvariantCulture);

            switch (strProporcionPantalla) {
                case "1.78":
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splash16_9);
                    break;
                case "1.6":
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splash16_10);
                    break;
                case "1.33":
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splash4_3);
                    break;
                default:
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splash16_9);
                    break;
            }

            // A clear background hides the button so that only the splash shows.
            GUI.backgroundColor = Color.clear;

            // The button covers the whole screen, so a click anywhere dismisses the splash.
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "")) {
                fxSoundAmbiente.GetComponent<AudioSource>().audio.Play();
                tiempoDesdeInicio = Time.timeSinceLevelLoad;
                // A click within the first second after the level loads starts the intro 0.8 s
                // later through esperarNiebla; a later click starts it at once. Example: a click
                // at 0.4 s starts the intro at about 1.2 s.
                if(tiempoDesdeInicio < 1f)
                    StartCoroutine("esperarNiebla");
                else {
                    intro = true;
                    cargando = false;
                }
            }
        }
    }

    public IEnumerator esperarNiebla() {
        yield return new WaitForSeconds(0.8f);
        intro = true;
        cargando = false;
    }

    /// <summary>
    /// Clears its own guard and sets intro_camara_mov, so the same Update call goes on to start the
    /// pan.
    /// </summary>
    void destinoInicialKirm() {
        _destinoInicialKirm = false;

        intro_camara_mov = true;

        Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(puntoDeInicio.position);
    }

    /// <summary>
    /// The pan and the hand-back of control run strictly one after the other.
    /// </summary>
    public IEnumerator paneadoCamara() {
        yield return StartCoroutine("paneadoCamaraMoviendo");
        yield return StartCoroutine("devolverControlDeKirm");
    }

    public IEnumerator paneadoCamaraMoviendo() {

        // This runs before the coroutine's first yield, in the frame Update started it, so later
        // frames do not launch more pans.
        _paneadoCamara = false;

        // Both tweens last 10 s and the wait below lasts 10.5 s, so the camera rests at
        // camara_centro before control returns.
        iTween.MoveTo(camara_intro, iTween.Hash("position", camara_centro.transform.position, "easetype", iTween.EaseType.easeOutSine, "time", 10f));
        iTween.RotateTo(camara_intro, iTween.Hash("rotation", camara_centro.transform.eulerAngles, "easetype", iTween.EaseType.linear, "time", 10f));

        yield return new WaitForSeconds(10.5f);
    }

    public IEnumerator devolverControlDeKirm() {
        Camera.main.GetComponent<movimiento_camara_paneado>().enabled = true;

        Control_personaje.modo_cinematica = false;

        // Cinematic mode ends first; speed and mouse input return 1.5 s later.
        yield return new WaitForSeconds(1.5f);

        Control_personaje.agente_velocidad = 3f;

        Control_personaje.desactivarRatonSecundario = false;
        Control_personaje.desactivarRaton = false;

        // These collider settings match the ones made on arrival at puntoDeInicio, so whichever of
        // the two runs last leaves the same triggers armed.
        puntoDeInicio.collider.enabled = false;
        zona_intro.collider.enabled = false;

        zona_0.collider.enabled = true;
        zona_1.collider.enabled = true;
        zona_2.collider.enabled = true;

        destino_0.collider.enabled = true;
        destino_1.collider.enabled = true;
        destino_2.collider.enabled = true;
    }

    void Update() {

        if (intro && _destinoInicialKirm) {
            destinoInicialKirm();
        }
        if (intro_camara_mov && _paneadoCamara) {
            StartCoroutine("paneadoCamara");
        }

        // This is evaluated every frame. The coroutine clears piedrasParadas before its first
        // yield, so each time the flag becomes true it starts a single run.
        if (E2_Control_musica.piedrasParadas && Control_personaje.modo_espiritu && !E2_Control_musica.puzleSolucionado) {
            StartCoroutine("lanzarTextoHokuPiedras");
        }
    }

    /// <summary>
    /// Both puntoDeInicio2 and Tocon set estaEnPuntoInicio. tocon_posicion sets estoyEnTocon, which
    /// OnTriggerExit below does not reset.
    /// </summary>
    void OnTriggerStay(Collider other) {
        switch (other.name) {
            case "puntoDeInicio2":
                E2_Cinematicas_corrutinas.estaEnPuntoInicio = true;
                break;
            case "Tocon":
                E2_Cinematicas_corrutinas.estaEnPuntoInicio = true;
                break;
            case "tocon_posicion":
                E2_Cinematicas_corrutinas.estoyEnTocon = true;
                break;
            default:
                break;
        }
    }

    void OnTriggerExit(Collider other) {
        switch (other.name) {
            case "puntoDeInicio2":
                E2_Cinematicas_corrutinas.estaEnPuntoInicio = false;
                break;
            case "Tocon":
                E2_Cinematicas_corrutinas.estaEnPuntoInicio = false;
                break;
            default:
                break;
        }
    }

    void OnTriggerEnter(Collider other) {
        switch (other.name) {
            // This only requests the pan; it still starts only while _paneadoCamara is true.
            case "zona_intro":
                intro_camara_mov = true;
                break;
            case "zona_0":
                // once the puzzle has lifted the fog, a fog zone no longer leads kirm astray
                if (E2_Control_musica.puzleSolucionado) break;

                // Every fog zone runs the same steps: stone selection off, mouse input off, kirm
                // sent at speed 5 to its own destino, and all three zones switched off so that
                // only one detour fires.
                E2_seleccion_piedra.activo = false;

                Control_personaje.desactivarRatonSecundario = true;
                Control_personaje.desactivarRaton = true;
                Control_personaje.mostrarDestino = false;

                Control_personaje.camaraPosicionamiento = Camera.main;
                Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(destino_0.transform.position);
                Control_personaje.agente_velocidad = 5f;

                zona_0.collider.enabled = false;
                zona_1.collider.enabled = false;
                zona_2.collider.enabled = false;
                break;
            case "zona_1":
                if (E2_Control_musica.puzleSolucionado) break;

                E2_seleccion_piedra.activo = false;

                Control_personaje.desactivarRatonSecundario = true;
                Control_personaje.desactivarRaton = true;
                Control_personaje.mostrarDestino = false;

                Control_personaje.camaraPosicionamiento = Camera.main;
                Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(destino_1.transform.position);
                Control_personaje.agente_velocidad = 5f;

                zona_0.collider.enabled = false;
                zona_1.collider.enabled = false;
                zona_2.collider.enabled = false;
                break;
            case "zona_2":
                if (E2_Control_musica.puzleSolucionado) break;

                E2_seleccion_piedra.activo = false;

                Control_personaje.desactivarRatonSecundario = true;
                Control_personaje.desactivarRaton = true;
                Control_personaje.mostrarDestino = false;

                Control_personaje.camaraPosicionamiento = Camera.main;
                Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(destino_2.transform.position);
                Control_personaje.agente_velocidad = 5f;

                zona_0.collider.enabled = false;
                zona_1.collider.enabled = false;
                zona_2.collider.enabled = false;
                break;
            // Every destino sends kirm back to puntoDeInicio and reports the arrival through
            // llegaDestino. All destinos then switch off and puntoDeInicio's trigger switches on
            // to catch the return.
            case "destino_0":

                Control_personaje.camaraPosicionamiento = Camera.main;
                Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(puntoDeInicio.transform.position);

                E2_seleccionCaminoNiebla.llegaDestino = true;

                destino_0.collider.enabled = false;
                destino_1.collider.enabled = false;
                destino_2.collider.enabled = false;

                puntoDeInicio.collider.enabled = true;
                break;
            case "destino_1":

                Control_personaje.camaraPosicionamiento = Camera.main;
                Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(puntoDeInicio.transform.position);

                E2_seleccionCaminoNiebla.llegaDestino = true;

                destino_0.collider.enabled = false;
                destino_1.collider.enabled = false;
                destino_2.collider.enabled = false;

                puntoDeInicio.collider.enabled = true;
                break;
            case "destino_2":

                Control_personaje.camaraPosicionamiento = Camera.main;
                Control_personaje.posicionarAgente = Camera.main.WorldToScreenPoint(puntoDeInicio.transform.position);

                E2_seleccionCaminoNiebla.llegaDestino = true;

                destino_0.collider.enabled = false;
                destino_1.collider.enabled = false;
                destino_2.collider.enabled = false;

                puntoDeInicio.collider.enabled = true;
                break;
            case "puntoDeInicio":
                Control_personaje.pararAgente = true;
 
                // On the first arrival this only ends the intro. On later arrivals, which come
                // back from a fog detour, stone selection is re-enabled and Hoku's fog line
                // starts.
                if (intro) {
                    intro = false;
                } else {
                    E2_seleccion_piedra.activo = true;
                    StartCoroutine("_estrella_despuesNiebla");

                    if (Control_personaje.modo_espiritu) {
                        E2_seleccion_piedra.despues_niebla = true;
                    }
                }
                    
                Control_personaje.agente_velocidad = 3f;

                Control_personaje.desactivarRatonSecundario = false;
                Control_personaje.desactivarRaton = false;

                puntoDeInicio.collider.enabled = false;
                zona_intro.collider.enabled = false;

                // Zones and destinos are re-armed so the next detour can happen.
                zona_0.collider.enabled = true;
                zona_1.collider.enabled = true;
                zona_2.collider.enabled = true;

                destino_0.collider.enabled = true;
                destino_1.collider.enabled = true;
                destino_2.collider.enabled = true;
                break;
            case "puntoDeInicio2":
                E2_Cinematicas_corrutinas.llegaPuntoInicio = true;
                break;
            default:
                break;
        }
    }

    public IEnumerator lanzarTextoHokuPiedras() {

        // Everything is locked before the flags change, so the player cannot trigger a zone or a
        // character while Hoku speaks.
        bloquearColliders();

        E2_seleccion_piedra.activo = true;
        // Clearing this before the first yield stops Update from starting a second copy in the
        // next frame.
        E2_Control_musica.piedrasParadas = false;

        E2_seleccion_piedra.estrella_niebla = false;
        E2_Cinematicas_Textos.texto_estrella = "Seem to have lost the tempo, \nthey need to be conducted";

        kirm_lookat.LookAt(Camera.main.transform.position);
        float roto = kirm_lookat.localEulerAngles.y;

        // The signed-angle wrap used for every turn in this class: a y of 300 becomes -60.
        if (roto > 180f)
            roto -= 360;
        else if (roto < -180f)
            roto += 360f;
        
        Control_personaje.targetTurn = roto;
        Control_personaje.doTurn = true;

        vozHoku.SendMessage("vozHoku", 4);
        vozHoku.GetComponent<AudioSource>().audio.Play();
        // The caption stays up for as long as Hoku's clip lasts.
        yield return new WaitForSeconds(vozHoku.GetComponent<AudioSource>().audio.clip.length);
         vozHoku.GetComponent<AudioSource>().audio.Stop();

        E2_Cinematicas_Textos.texto_estrella = string.Empty;

        desbloquearColliders();
    }

    /// <summary>
    /// Runs on each return to puntoDeInicio after a fog detour. Hoku says the fog is too thick, and
    /// in spirit mode the chorus follows with its stump invitation.
    /// </summary>
    public IEnumerator _estrella_despuesNiebla() {
        bloquearColliders();

        E2_seleccion_piedra.estrella_niebla = false;
        E2_Cinematicas_Textos.texto_estrella = "That's <color=red>too much fog</color> to find a way out, Kirm!";

        kirm_lookat.LookAt(Camera.main.transform.position);
        float roto = kirm_lookat.localEulerAngles.y;
        
        if (roto > 180f)
            roto -= 360;
        else if (roto < -180f)
            roto += 360f;
        
        Control_personaje.targetTurn = roto;
        Control_personaje.doTurn = true;

        vozHoku.SendMessage("vozHoku", 3);
        vozHoku.GetComponent<AudioSource>().audio.Play();
        yield return new WaitForSeconds(vozHoku.GetComponent<AudioSource>().audio.clip.length);
        vozHoku.GetComponent<AudioSource>().audio.Stop();

        E2_Cinematicas_Textos.texto_estrella = string.Empty;

        if (Control_personaje.modo_espiritu) {
            // This unlocks the stump in E2_irATocon, so from now on clicking it sends kirm up
            // instead of replaying Hoku's remark.
            E2_irATocon.puedeSubir = true;

            kirm_lookat.LookAt(coro.transform.position);
            roto = kirm_lookat.localEulerAngles.y;

            if (roto > 180f)
                roto -= 360;
            else if (roto < -180f)
                roto += 360f;

            Control_personaje.targetTurn = roto;
            Control_personaje.doTurn = true;

            // The one-second pause gives kirm time to turn toward the chorus before it speaks.
            yield return new WaitForSeconds(1f);

            vozPacmansMedia.GetComponent<AudioSource>().audio.Play();

            coro_animator.SetBool("hablar", true);

            E2_Cinematicas_Textos.texto_coro = "You seem to have a <color=red>fog problem</color>.\nGet on our tree stump and we'll help you out.";
            // The chorus keeps its talking animation and caption for the full clip; both are
            // cleared after it stops.
            yield return new WaitForSeconds(vozPacmansMedia.GetComponent<AudioSource>().audio.clip.length);

            vozPacmansMedia.GetComponent<AudioSource>().audio.Stop();

            coro_animator.SetBool("hablar", false);

            E2_Cinematicas_Textos.texto_coro = string.Empty;
            desbloquearColliders();
        } else {
            desbloquearColliders();
        }
    }

    /// <summary>
    /// Must be paired with desbloquearColliders, which restores every collider and flag touched
    /// here.
    /// </summary>
    void bloquearColliders() {

        zona_0.collider.enabled = false;
        zona_1.collider.enabled = false;
        zona_2.collider.enabled = false;

        tocon.collider.enabled = false;
        coro.collider.enabled = false;
        dobro.collider.enabled = false;
        xilo.collider.enabled = false;
        trombon.collider.enabled = false;

        Control_personaje.desactivarRaton = true;
        Control_personaje.desactivarRatonSecundario = true;

        Control_personaje.pararAgente = true;
        Control_personaje.mostrarDestino = false;
    }

    void desbloquearColliders() {
        zona_0.collider.enabled = true;
        zona_1.collider.enabled = true;
        zona_2.collider.enabled = true;

        tocon.collider.enabled = true;
        coro.collider.enabled = true;
        dobro.collider.enabled = true;
        xilo.collider.enabled = true;
        trombon.collider.enabled = true;

        Control_personaje.desactivarRaton = false;
        Control_personaje.desactivarRatonSecundario = false;

        Control_personaje.pararAgente = false;
        Control_personaje.mostrarDestino = true;
    }

    /// <summary>
    /// Scales by 10 to the given power, rounds to a whole number, then scales back. Example with 2
    /// digits: 1.7777 becomes 177.77, then 178, then 1.78.
    /// </summary>
    public static float Round(float value, int digits) {
        float mult = Mathf.Pow(10.0f, digits);
        return Mathf.Round(value * mult) / mult;
    }
}
