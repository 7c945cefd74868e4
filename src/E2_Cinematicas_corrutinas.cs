/*
 * Runs this scene's scripted cutscenes as coroutines. Other scripts raise static request flags,
 * and Update clears each one and starts the matching sequence by name. The first spirit-switch
 * sequence and the tutorial sequence chain one coroutine per spoken line with yield return
 * StartCoroutine, so each line starts only after the previous one ends. Each line plays a voice
 * clip, puts text in a static string on E2_Cinematicas_Textos, sets the speaker's "hablar"
 * animator bool, turns Kirm toward the speaker and waits for the clip length or a cut request.
 * Player control is locked through static flags on Control_personaje and E2_seleccion_piedra and
 * released at the end. The final sequence also tweens the main camera to a pose captured at Start
 * and back.
 */
using UnityEngine;
using System.Collections;

public class E2_Cinematicas_corrutinas : MonoBehaviour {

	/// <summary>
	/// Active during play. The final sequence turns this object off and turns tiggers_final on
	/// after the dance.
	/// </summary>
	public GameObject tiggers;
	public GameObject tiggers_final;
	public GameObject tocon;
	public Transform punto_inicio;
	public Transform punto_inicio2;
	public Transform punto1;
	public Transform punto2;
	public Transform punto3;
	public Transform camara;
	/// <summary>
	/// Turned on by the final sequence, one second after the camera starts moving.
	/// </summary>
	public GameObject fuegoFatuos;
	public Transform kirm;
	/// <summary>
	/// Helper transform that is aimed at a target so its local Y angle can be read as the yaw Kirm
	/// must turn to.
	/// </summary>
	public Transform kirm_lookat;
	/// <summary>
	/// This and the other Animator fields are fetched in Start. Every line coroutine drives its
	/// speaker's "hablar" bool through them.
	/// </summary>
	Animator kirm_animator;
	public Transform coro;
	public GameObject coro_guitext;
	public GameObject coro_fx;
	Animator coro_animator;
	public Transform cuerda;
	public GameObject cuerda_guitext;
	public GameObject cuerda_fx;
	Animator cuerda_animator;
	public Transform trombon;
	public GameObject trombon_guitext;
	public GameObject trombon_fx;
	Animator trombon_animator;
	public Transform xilo;
	public GameObject xilo_guitext;
	public GameObject xilo_fx;
	Animator xilo_animator;
	public Transform estrella;
	/// <summary>
	/// Last yaw computed for Kirm's turn. It is stored here before being handed to
	/// Control_personaje.targetTurn.
	/// </summary>
	float roto = 0f;
	/// <summary>
	/// Request flags. They are static so other scripts can raise them without a reference to this
	/// component. Static fields keep their values across scene reloads, so Start clears every one
	/// of them.
	/// </summary>
	public static bool _cinematica_piedras_antesNiebla = false;
	public static bool _cinematica_estrella_despuesNiebla = false;
	public static bool _cinematica_piedras_despuesNiebla = false;
	public static bool _cinematica_primerCambioEspiritu = false;
	public static bool _cinematica_tutorial = false;
	public static bool _cinematica_piedras_final = false;
	public static bool _cinematica_final = false;

	/// <summary>
	/// Set true as the final sequence begins and never cleared here after that.
	/// </summary>
	public static bool terminaCinematica = false;

	/// <summary>
	/// Each voice object must carry an AudioSource with a clip. That clip's length decides how long
	/// the line stays on screen.
	/// </summary>
	public GameObject vozTrombonCorta;
	public GameObject vozXilofonoCorta;
	public GameObject vozDobroCorta;
	public GameObject vozCoroCorta;

	public GameObject vozTrombonMedia;
	public GameObject vozXilofonoMedia;
	public GameObject vozDobroMedia;
	public GameObject vozCoroMedia;
	
	public GameObject vozTrombonLarga;
	public GameObject vozXilofonoLarga;
	public GameObject vozDobroLarga;
	public GameObject vozCoroLarga;

	/// <summary>
	/// Only its transform is read, once, in Start. That pose becomes the target of the final camera
	/// tween.
	/// </summary>
	public GameObject camaraBaile;
	Vector3 posicionCamaraBaile;
	Vector3 rotacionCamaraBaile;

	/// <summary>
	/// puntoInicio waits on this flag. It is cleared here, and some other script must set it true
	/// when the character reaches the start point.
	/// </summary>
	public static bool llegaPuntoInicio = false;
	/// <summary>
	/// When true, puntoInicio skips the walk and only waits half a second.
	/// </summary>
	public static bool estaEnPuntoInicio = false;
	public Camera camaraEspiritu;

	public static bool estoyEnTocon = false;


	public GameObject destino_0;
	public GameObject destino_1;
	public GameObject destino_2;
	public GameObject destino_fin;



	/// <summary>
	/// Holds this GameObject so other scripts can reach the cutscene component without a reference.
	/// </summary>
	public static GameObject objetoCinematica;

	/// <summary>
	/// True while the matching sequence has the controls locked.
	/// </summary>
	public static bool cinematicaPrimerCambio = false;
	public static bool cinematicaTutorial = false;
	
	/// <summary>
	/// Cut requests for the first-switch lines. Each line coroutine clears its own flag when it
	/// starts, so a cut raised before the line begins has no effect.
	/// </summary>
	public bool cortarTrombon = false;
	public bool cortarXilofono = false;
	public bool cortarDobro = false;
	public bool cortarCoro = false;

	public bool cortarXilofonoTutorial1 = false;
	public bool cortarTrombonTutorial1 = false;
	public bool cortarDobroTutorial1 = false;
	public bool cortarCoroTutorial1 = false;

	public bool cortarXilofonoTutorial2 = false;
	public bool cortarTrombonTutorial2 = false;
	public bool cortarDobroTutorial2 = false;
	public bool cortarCoroTutorial2 = false;

	public bool cortarTodosTuto = false;

	float duracion;

	/// <summary>
	/// Colliders of these zones are switched off during the first spirit-switch sequence and back
	/// on afterwards.
	/// </summary>
	public GameObject zona_0;
	public GameObject zona_1;
	public GameObject zona_2;

	/// <summary>
	/// True while the matching line plays. The cut methods also clear these flags at once, before
	/// the line's coroutine notices the cut.
	/// </summary>
	public static bool trombonHablando;
	public static bool xilofonoHanblando;
	public static bool dobroHablando;
	public static bool coroHablando;

	public static bool trombonHablandoTutorial1;
	public static bool xilofonoHanblandoTutorial1;
	public static bool dobroHablandoTutorial1;
	public static bool coroHablandoTutorial1;

	public static bool trombonHablandoTutorial2;
	public static bool xilofonoHanblandoTutorial2;
	public static bool dobroHablandoTutorial2;
	public static bool coroHablandoTutorial2;

	public static bool todosHablandoTutorial;

	
	
	/// <summary>
	/// Resets all shared static state, then caches the animators. kirm, coro, cuerda, trombon and
	/// xilo must be assigned. If any of them lacks an Animator, GetComponent returns null and the
	/// first SetBool on it throws.
	/// </summary>
	void Start () {
		objetoCinematica = gameObject;
		cinematicaPrimerCambio = false;
		cinematicaTutorial = false;
		trombonHablando = false;
		xilofonoHanblando = false;
		dobroHablando = false;
		coroHablando = false;
		cortarTrombon = false;
		cortarXilofono = false;
		cortarDobro = false;
		cortarCoro = false;
		trombonHablandoTutorial1 = false;
		xilofonoHanblandoTutorial1 = false;
		dobroHablandoTutorial1 = false;
		coroHablandoTutorial1 = false;
		trombonHablandoTutorial2 = false;
		xilofonoHanblandoTutorial2 = false;
		dobroHablandoTutorial2 = false;
		coroHablandoTutorial2 = false;
		todosHablandoTutorial = false;
		_cinematica_piedras_antesNiebla = false;
		_cinematica_estrella_despuesNiebla = false;
		_cinematica_piedras_despuesNiebla = false;
		_cinematica_primerCambioEspiritu = false;
		_cinematica_tutorial = false;
		_cinematica_piedras_final = false;
		_cinematica_final = false;
		terminaCinematica = false;
		llegaPuntoInicio = false;
		estaEnPuntoInicio = false;
		estoyEnTocon = false;
		kirm_animator = kirm.GetComponent<Animator>();
		coro_animator = coro.GetComponent<Animator>();
		cuerda_animator = cuerda.GetComponent<Animator>();
		trombon_animator = trombon.GetComponent<Animator>();
		xilo_animator = xilo.GetComponent<Animator>();
		// The dance-camera pose has to be captured here, before the final sequence moves any
		// camera.
		inicializarPosicionCamaraBaile();
	}
	
	
	/// <summary>
	/// Polls the request flags once per frame. Each flag is cleared before its coroutine starts, so
	/// a single request starts a single run. The coroutines are started by string name, so renaming
	/// a method silently breaks this.
	/// </summary>
	void Update () {
		if (_cinematica_primerCambioEspiritu) {
			_cinematica_primerCambioEspiritu = false;
			StartCoroutine ("cinematica_primerCambioEspiritu");
		}
		if (_cinematica_tutorial) {
			_cinematica_tutorial = false;
			StartCoroutine("cinematica_tutorial");
		}		
		if (_cinematica_piedras_final) {
			_cinematica_piedras_final = false;
			StartCoroutine("cinematica_piedras_final");
		}
		if (_cinematica_final) {
			_cinematica_final = false;
			StartCoroutine("cinematica_final");
		}
	}

	/// <summary>
	/// Pattern shared by every line coroutine. Raise the speaking flag and clear the cut flag,
	/// place the text, start the talk animation, set the text and play the clip. After 0.3 s, turn
	/// Kirm to the speaker, count frames until the clip length is reached or a cut arrives, then
	/// stop the audio and undo the text, animation and flag.
	/// </summary>
	IEnumerator trombonTutorial1 () {
		
		// The 0.3 s wait is not counted against this length. A 2.0 s clip therefore keeps the line
		// up for about 2.3 s.
		float duracionVoz = vozTrombonMedia.GetComponent<AudioSource>().audio.clip.length;
		
		trombonHablandoTutorial1 = true;
		
		cortarTrombonTutorial1 = false;
		
		Vector3 textoTrombon = new Vector3(-.25f, .88f, 0f);
		trombon_guitext.SendMessage("posicionaTexto", textoTrombon);
		
		trombon_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_trombon = "All right, boy. \nListen closely!";
		
		vozTrombonMedia.GetComponent<AudioSource>().audio.Play();
		
		// The speaker starts talking first, and Kirm turns toward it a moment later.
		yield return new WaitForSeconds(.3f);
		
		rotarKirmMirandoA(trombon.gameObject);
		
		// The timer starts at one frame's deltaTime rather than zero, so it finishes about one
		// frame early.
		float tiempo = Time.deltaTime;


		// Checked once per frame. A cut ends the loop on the next frame even while the clip is
		// still playing.
		while ((tiempo < duracionVoz) && !cortarTrombonTutorial1) {

			tiempo += Time.deltaTime;

			yield return null;
		}


		// Needed for the cut case, where the clip may still be playing when the loop exits.
		vozTrombonMedia.GetComponent<AudioSource>().audio.Stop();
		
		trombon_animator.SetBool("hablar", false);
		
		// Clearing the shared string leaves this speaker with no text until its next line sets
		// one.
		E2_Cinematicas_Textos.texto_trombon = string.Empty;
		
		trombonHablandoTutorial1 = false;
		
		yield break;
	}
	
	/// <summary>
	/// Same line pattern, using the long xylophone clip.
	/// </summary>
	IEnumerator xilofonoTutorial1 () {
		
		float duracionVoz = vozXilofonoLarga.GetComponent<AudioSource>().audio.clip.length;
		
		xilofonoHanblandoTutorial1 = true;
		
		cortarXilofonoTutorial1 = false;
		
		Vector3 textoXilofono = new Vector3(2, 2.4f, 0f);
		xilo_guitext.SendMessage("posicionaTexto", textoXilofono);
		
		xilo_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_xilo = "This <color=red>fog</color> doesn't like <color=cyan>music</color> or rhythm STOP\nAnd we happen to be excellent musicians STOP";

		vozXilofonoLarga.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(.3f);
		
		rotarKirmMirandoA(xilo.gameObject);
		
		float tiempo = Time.deltaTime;
		
		
		while ((tiempo < duracionVoz) && !cortarXilofonoTutorial1) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}
		
		
		vozXilofonoLarga.GetComponent<AudioSource>().audio.Stop();
		
		xilo_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		
		xilofonoHanblandoTutorial1 = false;
		
		yield break;
	}
	
	/// <summary>
	/// Same line pattern, using the short string clip.
	/// </summary>
	IEnumerator dobroTutorial1 () {
		
		float duracionVoz = vozDobroCorta.GetComponent<AudioSource>().audio.clip.length;
		
		dobroHablandoTutorial1 = true;
		
		cortarDobroTutorial1 = false;
		
		Vector3 textoDobro = new Vector3(.75f, 2.07f, 0f);
		cuerda_guitext.SendMessage("posicionaTexto", textoDobro);
		
		cuerda_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_cuerda = "Drrrluiing-ling!";
		
		vozDobroCorta.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(.3f);
		
		rotarKirmMirandoA(cuerda.gameObject);
		
		float tiempo = Time.deltaTime;



		while ((tiempo < duracionVoz) && !cortarDobroTutorial1) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}


		vozDobroCorta.GetComponent<AudioSource>().audio.Stop();
		
		cuerda_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_cuerda = string.Empty;
		
		dobroHablandoTutorial1 = false;
		
		yield break;
	}
	
	/// <summary>
	/// Same line pattern, using the medium choir clip.
	/// </summary>
	IEnumerator coroTutorial1 () {
		
		float duracionVoz = vozCoroMedia.GetComponent<AudioSource>().audio.clip.length;
		
		coroHablandoTutorial1 = true;
		
		cortarCoroTutorial1 = false;
		
		Vector3 textoCoro = new Vector3(-.83f, .62f, 0f);
		coro_guitext.SendMessage("posicionaTexto", textoCoro);
		
		coro_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_coro = "Exactly... \nBut we have a little problem...";
		
		vozCoroMedia.GetComponent<AudioSource>().audio.Play();

		yield return new WaitForSeconds(.3f);
		
		rotarKirmMirandoA(coro.gameObject);
		
		float tiempo = Time.deltaTime;



		
		while ((tiempo < duracionVoz) && !cortarCoroTutorial1) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}


		vozCoroMedia.GetComponent<AudioSource>().audio.Stop();
		
		coro_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_coro = string.Empty;
		
		coroHablandoTutorial1 = false;
		
		yield break;
	}
	
	/// <summary>
	/// Second tutorial pass for the trombone. It has its own cut and speaking flags, separate from
	/// the first pass.
	/// </summary>
	IEnumerator trombonTutorial2 () {
		
		float duracionVoz = vozTrombonMedia.GetComponent<AudioSource>().audio.clip.length;
		
		trombonHablandoTutorial2 = true;
		
		cortarTrombonTutorial2 = false;
		
		Vector3 textoTrombon = new Vector3(-.25f, .88f, 0f);
		trombon_guitext.SendMessage("posicionaTexto", textoTrombon);
		
		trombon_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_trombon = "Tempo is not our thing...";
		
		vozTrombonMedia.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(.3f);
		
		rotarKirmMirandoA(trombon.gameObject);
		
		float tiempo = Time.deltaTime;


		while ((tiempo < duracionVoz) && !cortarTrombonTutorial2) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}


		vozTrombonMedia.GetComponent<AudioSource>().audio.Stop();
		
		trombon_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_trombon = string.Empty;
		
		trombonHablandoTutorial2 = false;
		
		yield break;
	}
	
	/// <summary>
	/// Second tutorial pass for the xylophone, using the medium clip.
	/// </summary>
	IEnumerator xilofonoTutorial2 () {
		
		float duracionVoz = vozXilofonoMedia.GetComponent<AudioSource>().audio.clip.length;
		
		xilofonoHanblandoTutorial2 = true;
		
		cortarXilofonoTutorial2 = false;
		
		Vector3 textoXilofono = new Vector3(2, 2.4f, 0f);
		xilo_guitext.SendMessage("posicionaTexto", textoXilofono);
		
		xilo_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_xilo = "So you'll have to conduct us STOP";

		vozXilofonoMedia.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(.3f);
		
		rotarKirmMirandoA(xilo.gameObject);
		
		float tiempo = Time.deltaTime;
		



		while ((tiempo < duracionVoz) && !cortarXilofonoTutorial2) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}
		


		vozXilofonoMedia.GetComponent<AudioSource>().audio.Stop();
		
		xilo_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		
		xilofonoHanblandoTutorial2 = false;
		
		yield break;
	}
	
	/// <summary>
	/// Second tutorial pass for the strings, using the short clip.
	/// </summary>
	IEnumerator dobroTutorial2 () {
		
		float duracionVoz = vozDobroCorta.GetComponent<AudioSource>().audio.clip.length;
		
		dobroHablandoTutorial2 = true;
		
		cortarDobroTutorial2 = false;
		
		Vector3 textoDobro = new Vector3(.75f, 2.07f, 0f);
		cuerda_guitext.SendMessage("posicionaTexto", textoDobro);
		
		cuerda_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_cuerda = "Drrruluing!";
		
		vozDobroCorta.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(.3f);
		
		rotarKirmMirandoA(cuerda.gameObject);
		
		float tiempo = Time.deltaTime;


		while ((tiempo < duracionVoz) && !cortarDobroTutorial2) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}


		vozDobroCorta.GetComponent<AudioSource>().audio.Stop();
		
		cuerda_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_cuerda = string.Empty;
		
		dobroHablandoTutorial2 = false;
		
		yield break;
	}
	
	/// <summary>
	/// Second tutorial pass for the choir. Unlike the others, it also stops the medium string voice
	/// before playing its own clip.
	/// </summary>
	IEnumerator coroTutorial2 () {
		
		float duracionVoz = vozCoroMedia.GetComponent<AudioSource>().audio.clip.length;
		
		coroHablandoTutorial2 = true;
		
		cortarCoroTutorial2 = false;
		
		Vector3 textoCoro = new Vector3(-.83f, .62f, 0f);
		coro_guitext.SendMessage("posicionaTexto", textoCoro);
		
		coro_animator.SetBool("hablar", true);
		
		// This stop runs before the choir clip plays, so the choir line never overlaps that string
		// clip.
		vozDobroMedia.GetComponent<AudioSource>().audio.Stop();
		
		E2_Cinematicas_Textos.texto_coro = "It's been a while since \nwe play a fine song correctly.";
		
		vozCoroMedia.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(.3f);
		
		rotarKirmMirandoA(coro.gameObject);
		
		float tiempo = Time.deltaTime;

		while ((tiempo < duracionVoz) && !cortarCoroTutorial2) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}


		vozCoroMedia.GetComponent<AudioSource>().audio.Stop();
		
		coro_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_coro = string.Empty;
		
		coroHablandoTutorial2 = false;
		
		yield break;
	}
	
	/// <summary>
	/// All four characters speak at once. Only the short string clip's length times the line, and
	/// all four clips are stopped when it ends, so a longer clip is cut off there.
	/// </summary>
	IEnumerator todosTutorial () {
		
		float duracionVoz = vozDobroCorta.GetComponent<AudioSource>().audio.clip.length;
		
		todosHablandoTutorial = true;
		
		cortarTodosTuto = false;
		
		Vector3 textoTrombon = new Vector3(-.26f, .76f, 0f);
		Vector3 textoXilofono = new Vector3(.64f, 1.92f, 0f);
		Vector3 textoDobro = new Vector3(1.1f, 2.07f, 0f);
		Vector3 textoCoro = new Vector3(-.3f, .62f, 0f);
		
		yield return new WaitForSeconds(.3f);
		
		// Kirm turns toward the strings for this line.
		rotarKirmMirandoA(cuerda.gameObject);
		
		coro_animator.SetBool("hablar", false);
		cuerda_animator.SetBool("hablar", false);
		xilo_animator.SetBool("hablar", false);
		trombon_animator.SetBool("hablar", false);
		
		
		vozCoroCorta.GetComponent<AudioSource>().audio.Play();
		vozDobroCorta.GetComponent<AudioSource>().audio.Play();
		vozTrombonCorta.GetComponent<AudioSource>().audio.Play();
		vozXilofonoCorta.GetComponent<AudioSource>().audio.Play();
		
		coro_animator.SetBool("hablar", true);
		cuerda_animator.SetBool("hablar", true);
		xilo_animator.SetBool("hablar", true);
		trombon_animator.SetBool("hablar", true);
		
		coro_guitext.SendMessage("posicionaTexto", textoCoro);
		E2_Cinematicas_Textos.texto_coro = "<color=cyan>Let's rock!</color>";
		
		cuerda_guitext.SendMessage("posicionaTexto", textoDobro);
		E2_Cinematicas_Textos.texto_cuerda = "Drrrling drrrlong!";
		
		trombon_guitext.SendMessage("posicionaTexto", textoTrombon);
		E2_Cinematicas_Textos.texto_trombon = "<color=cyan>Let's rock!</color>";
		
		xilo_guitext.SendMessage("posicionaTexto", textoXilofono);
		E2_Cinematicas_Textos.texto_xilo = "<color=cyan>Let's rock STOP!</color>";
		
		float tiempo = Time.deltaTime;



		while ((tiempo < duracionVoz) && !cortarTodosTuto) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}

		
		// Raised after the loop whether the line ran out or was cut, so skipping the last tutorial
		// line still reaches this point.
		E2_Control_musica.trigerStay = true;


		vozCoroCorta.GetComponent<AudioSource>().audio.Stop();
		vozDobroCorta.GetComponent<AudioSource>().audio.Stop();
		vozTrombonCorta.GetComponent<AudioSource>().audio.Stop();
		vozXilofonoCorta.GetComponent<AudioSource>().audio.Stop();
		
		E2_Cinematicas_Textos.texto_coro = string.Empty;
		coro_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_cuerda = string.Empty;
		cuerda_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_trombon = string.Empty;
		trombon_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		xilo_animator.SetBool("hablar", false);
		
		todosHablandoTutorial = false;
		
		yield break;
	}



	/// <summary>
	/// Locks the player for the tutorial. _cinematica_tutorial is cleared again here even though
	/// Update already cleared it before starting the sequence.
	/// </summary>
	void bloquearControles () {	
		cinematicaTutorial = true;
		E2_seleccion_piedra.activo = false;
		_cinematica_tutorial = false;
		Control_personaje.modo_cinematica = true;
		Control_personaje.desactivarAgente = true;
	}
	
	
	/// <summary>
	/// Releases control after the tutorial. Every completed tutorial run also adds one to
	/// E2_Control_musica.nVecesTocon.
	/// </summary>
	void desbloquearControles () {
		cinematicaTutorial = false;
		Control_personaje.desactivarAgente = false;
		Control_personaje.modo_cinematica = false;
		Control_personaje.desactivarRaton = false;
		Control_personaje.desactivarRatonSecundario = false;
		E2_Control_musica.nVecesTocon++;
		E2_seleccion_piedra.activo = true;
	}



	/// <summary>
	/// Public entry point for skipping a line. It raises the cut flag the matching loop reads and
	/// clears the speaking flag immediately. If no line is running, the flag sits until that line's
	/// coroutine resets it on start, so the call has no lasting effect.
	/// </summary>
	public void cortarTrombonTuto1() {
		cortarTrombonTutorial1 = true;
		trombonHablandoTutorial1 = false;
	}

	public void cortarXilofonoTuto1() {
		cortarXilofonoTutorial1 = true;
		xilofonoHanblandoTutorial1 = false;
	}

	public void cortarDobroTuto1() {
		cortarDobroTutorial1 = true;
		dobroHablandoTutorial1 = false;
	}

	public void cortarCoroTuto1() {
		cortarCoroTutorial1 = true;
		coroHablandoTutorial1 = false;
	}



	/// <summary>
	/// Cut methods for the second tutorial pass. Each one sets only its own pass's flags.
	/// </summary>
	public void cortarTrombonTuto2() {
		cortarTrombonTutorial2 = true;
		trombonHablandoTutorial2 = false;
	}
	
	public void cortarXilofonoTuto2() {
		cortarXilofonoTutorial2 = true;
		xilofonoHanblandoTutorial2 = false;
	}
	
	public void cortarDobroTuto2() {
		cortarDobroTutorial2 = true;
		dobroHablandoTutorial2 = false;
	}
	
	public void cortarCoroTuto2() {
		cortarCoroTutorial2 = true;
		coroHablandoTutorial2 = false;
	}

	/// <summary>
	/// Skips the joint line. Even when cut, that line still sets E2_Control_musica.trigerStay
	/// before it ends.
	/// </summary>
	public void cortarTodosTutorial() {
		cortarTodosTuto = true;
		todosHablandoTutorial = false;
	}







	/// <summary>
	/// Each yield return StartCoroutine waits for the nested line to finish, so the nine lines play
	/// strictly in this order. Controls stay locked from the first line until the joint line ends.
	/// </summary>
	IEnumerator cinematica_tutorial () {

		bloquearControles ();

		yield return StartCoroutine ("trombonTutorial1");

		yield return StartCoroutine ("xilofonoTutorial1");

		yield return StartCoroutine ("dobroTutorial1");

		yield return StartCoroutine ("coroTutorial1");

		yield return StartCoroutine ("trombonTutorial2");

		yield return StartCoroutine ("xilofonoTutorial2");

		yield return StartCoroutine ("dobroTutorial2");

		yield return StartCoroutine ("coroTutorial2");

		yield return StartCoroutine ("todosTutorial");

		desbloquearControles ();

	}


	/// <summary>
	/// Puts the character in cinematic mode with the agent off, then waits one second and ends.
	/// Nothing in this coroutine turns those flags back off.
	/// </summary>
	IEnumerator cinematica_piedras_final () {

		_cinematica_piedras_final = false;
		
		Control_personaje.modo_cinematica = true;
		Control_personaje.desactivarAgente = true;
		
		yield return new WaitForSeconds (1.0f);

	}










	/// <summary>
	/// Brings the character to the start point before the first spirit-switch sequence. Mouse input
	/// is disabled first, so the player cannot send the agent elsewhere during the walk.
	/// </summary>
	IEnumerator puntoInicio () {

		Control_personaje.desactivarRaton = true;
		Control_personaje.desactivarRatonSecundario = true;
		
		// Cleared before waiting, so a true value left from an earlier run cannot end the wait at
		// once.
		llegaPuntoInicio = false;

		// If the character is already at the start point, it only pauses half a second and leaves
		// its collider as it is.
		if (estaEnPuntoInicio) {
			yield return new WaitForSeconds (.5f);
		} else {
			Control_personaje.camaraPosicionamiento = camaraEspiritu;
			Control_personaje.posicionarAgente = camaraEspiritu.WorldToScreenPoint (punto_inicio2.position); //--->> Si está en modo tocón hay que usar SSP con la cámara espíritu dado que no rota La main camara
			
			// Yields every frame until another script reports arrival. If that report never comes,
			// the sequence never continues.
			while (!llegaPuntoInicio) {
				yield return null;
			}
			
			// Runs only after the walk. The start point's collider is switched off once it has
			// been reached.
			punto_inicio2.collider.enabled = false;
		}
	}







	/// <summary>
	/// Aims the helper at the target and converts its local yaw into a signed turn for
	/// Control_personaje. localEulerAngles.y comes back between 0 and 360, so 270 becomes -90,
	/// while 90 stays 90.
	/// </summary>
	void rotarKirmMirandoA (GameObject target) {
		
		kirm_lookat.LookAt (target.transform);
		
		roto = kirm_lookat.localEulerAngles.y;
		
		if (roto > 180) {
			roto = roto - 360;
		} else if (roto < -180) {
			roto = roto + 360;
		}
		
		Control_personaje.targetTurn = roto;
		
		// Raising doTurn is the request. The turn itself happens in Control_personaje, which reads
		// targetTurn.
		Control_personaje.doTurn = true;
	}



	/// <summary>
	/// First line of the first spirit switch, using the short trombone clip. It follows the same
	/// pattern as the tutorial lines, with its own flags.
	/// </summary>
	public IEnumerator primerCambioTrombon () {

		float duracionVoz = vozTrombonCorta.GetComponent<AudioSource>().audio.clip.length;

		trombonHablando = true;

		cortarTrombon = false;

		Vector3 textoTrombon = new Vector3(-.25f, .75f, 0f);
		trombon_guitext.SendMessage("posicionaTexto", textoTrombon);

		trombon_animator.SetBool("hablar", true);

		E2_Cinematicas_Textos.texto_trombon = "Look! A Makoa boy!";

		vozTrombonCorta.GetComponent<AudioSource>().audio.Play();

		yield return new WaitForSeconds (.3f);

		rotarKirmMirandoA (trombon.gameObject);

		float tiempo = Time.deltaTime;

		while ((tiempo < duracionVoz) && !cortarTrombon) {

			tiempo += Time.deltaTime;

			yield return null;
		}

		vozTrombonCorta.GetComponent<AudioSource> ().audio.Stop ();

		trombon_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_trombon = string.Empty;

		trombonHablando = false;

		yield break;
	}

	/// <summary>
	/// Second line, using the medium xylophone clip.
	/// </summary>
	IEnumerator primerCambioXilofono () {
		
		float duracionVoz = vozXilofonoMedia.GetComponent<AudioSource>().audio.clip.length;
		
		xilofonoHanblando = true;
		
		cortarXilofono = false;
		
		Vector3 textoXilofono = new Vector3(2, 2.4f, 0f);
		xilo_guitext.SendMessage("posicionaTexto", textoXilofono);
		
		xilo_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_xilo = "It's been a while since the last one STOP";

		vozXilofonoMedia.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds (.3f);
		
		rotarKirmMirandoA (xilo.gameObject);
		
		float tiempo = Time.deltaTime;

		while ((tiempo < duracionVoz) && !cortarXilofono) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}

		vozXilofonoMedia.GetComponent<AudioSource> ().audio.Stop ();
		
		xilo_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		
		xilofonoHanblando = false;
		
		yield break;
	}

	/// <summary>
	/// Third line, using the short string clip. Its text is placed a little left of the tutorial
	/// position.
	/// </summary>
	IEnumerator primerCambioDobro () {
		
		float duracionVoz = vozDobroCorta.GetComponent<AudioSource>().audio.clip.length;
		
		dobroHablando = true;
		
		cortarDobro = false;
		
		Vector3 textoDobro = new Vector3(.5f, 2.07f, 0f);
		cuerda_guitext.SendMessage("posicionaTexto", textoDobro);
		
		cuerda_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_cuerda = "Drrrrrliiing!";
		
		vozDobroCorta.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds (.3f);
		
		rotarKirmMirandoA (cuerda.gameObject);
		
		float tiempo = Time.deltaTime;

		while ((tiempo < duracionVoz) && !cortarDobro) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}

		vozDobroCorta.GetComponent<AudioSource> ().audio.Stop ();
		
		cuerda_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_cuerda = string.Empty;
		
		dobroHablando = false;
		
		yield break;
	}

	/// <summary>
	/// Fourth line, using the medium choir clip.
	/// </summary>
	IEnumerator primerCambioCoro () {
		
		float duracionVoz = vozCoroMedia.GetComponent<AudioSource>().audio.clip.length;
		
		coroHablando = true;
		
		cortarCoro = false;
		
		Vector3 textoCoro = new Vector3(-.83f, .62f, 0f);
		coro_guitext.SendMessage("posicionaTexto", textoCoro);
		
		coro_animator.SetBool("hablar", true);
		
		E2_Cinematicas_Textos.texto_coro = "It's true. \nThis one is not such a talker.";

		vozCoroMedia.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds (.3f);
		
		rotarKirmMirandoA (coro.gameObject);
		
		float tiempo = Time.deltaTime;

		while ((tiempo < duracionVoz) && !cortarCoro) {
			
			tiempo += Time.deltaTime;
			
			yield return null;
		}

		vozCoroMedia.GetComponent<AudioSource> ().audio.Stop ();
		
		coro_animator.SetBool("hablar", false);
		
		E2_Cinematicas_Textos.texto_coro = string.Empty;
		
		coroHablando = false;
		
		yield break;
	}
	/// <summary>
	/// Skip methods for the first-switch lines. They work the same way as the tutorial cut methods.
	/// </summary>
	public void cortarPrimerCambioTrombon() {
		cortarTrombon = true;
		trombonHablando = false;
	}
	
	public void cortarPrimerCambioXilofono() {
		cortarXilofono = true;
		xilofonoHanblando = false;
	}
	
	public void cortarPrimerCambioDobro() {
		cortarDobro = true;
		dobroHablando = false;
	}
	
	public void cortarPrimerCambioCoro() {
		cortarCoro = true;
		coroHablando = false;
	}








	/// <summary>
	/// The walk to the start point happens before controls are locked, because puntoInicio needs
	/// the agent to move. After that, the four lines play in order and control is released.
	/// </summary>
	IEnumerator cinematica_primerCambioEspiritu () {

		yield return StartCoroutine ("puntoInicio");

		bloquearControlesPrimerCambioEspiritu ();

		yield return StartCoroutine ("primerCambioTrombon");

		yield return StartCoroutine ("primerCambioXilofono");

		yield return StartCoroutine ("primerCambioDobro");

		yield return StartCoroutine ("primerCambioCoro");

		desbloquearControlesPrimerCambioEspiritu ();

	}



	/// <summary>
	/// Stronger lock than the tutorial's. It also stops the agent and disables mouse input. The
	/// characters', stump's and zones' colliders are switched off, so they register no physics hits
	/// or triggers during the sequence.
	/// </summary>
	void bloquearControlesPrimerCambioEspiritu () {
		
		cinematicaPrimerCambio = true;
		E2_seleccion_piedra.activo = false;
		_cinematica_primerCambioEspiritu = false;
		Control_personaje.modo_cinematica = true;
		Control_personaje.desactivarAgente = true;
		Control_personaje.pararAgente = true;
		Control_personaje.desactivarRaton = true;
		Control_personaje.desactivarRatonSecundario = true;

		trombon.collider.enabled = false;
		xilo.collider.enabled = false;
		cuerda.collider.enabled = false;
		coro.collider.enabled = false;
		tocon.collider.enabled = false;

		zona_0.collider.enabled = false;
		zona_1.collider.enabled = false;
		zona_2.collider.enabled = false;
	}

	
	/// <summary>
	/// Restores the flags and re-enables exactly the colliders that the matching lock disabled.
	/// pararAgente is not reset here.
	/// </summary>
	void desbloquearControlesPrimerCambioEspiritu () {
		Control_personaje.modo_cinematica = false;
		Control_personaje.desactivarAgente = false;
		// The counter of spirit switches gets one more here, so later presses never bring it to 1.
		entrada_salida_espiritu_kirm.contador_modoEspiritu++;
		E2_seleccion_piedra.activo = true;
		cinematicaPrimerCambio = false;
		Control_personaje.desactivarRaton = false;
		Control_personaje.desactivarRatonSecundario = false;

		trombon.collider.enabled = true;
		xilo.collider.enabled = true;
		cuerda.collider.enabled = true;
		coro.collider.enabled = true;
		tocon.collider.enabled = true;

		zona_0.collider.enabled = true;
		zona_1.collider.enabled = true;
		zona_2.collider.enabled = true;
	}








	/// <summary>
	/// Stores the dance camera's world position and local Euler angles as separate vectors, for the
	/// final camera tween.
	/// </summary>
	void inicializarPosicionCamaraBaile () {		
		posicionCamaraBaile = new Vector3 (camaraBaile.transform.position.x, camaraBaile.transform.position.y, camaraBaile.transform.position.z);		
		rotacionCamaraBaile = new Vector3 (camaraBaile.transform.localEulerAngles.x, camaraBaile.transform.localEulerAngles.y, camaraBaile.transform.localEulerAngles.z);		
	}





	/// <summary>
	/// Timeline: tween the camera and turn Kirm, wait 1 s, swap triggers and start the dance. After
	/// 12 s, stop the effects and music and show the cheers for 2 s. Then release control and tween
	/// the camera back, about 15 s after the start.
	/// </summary>
	IEnumerator cinematica_final () {
	
		Vector3 textoTrombon = new Vector3(-1.05f, .7f, 0f);
		Vector3 textoXilofono = new Vector3(.69f, 1.83f, 0f);
		Vector3 textoDobro = new Vector3(.69f, 2.07f, 0f);
		Vector3 textoCoro = new Vector3(-1.00f, .55f, 0f);

		// Marks the puzzle as solved at the very start, before any of the waits.
		E2_Control_musica.puzleSolucionado = true;
		
		_cinematica_final = false;
		
		terminaCinematica = true;
		Control_personaje.desactivarAgente = false;
		
		
		// The main camera's current local pose is saved so it can be tweened back at the end.
		Vector3 posicionCamaraInicial = new Vector3 (Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
		Vector3 rotacionCamaraInicial = new Vector3 (Camera.main.transform.localEulerAngles.x, Camera.main.transform.localEulerAngles.y, Camera.main.transform.localEulerAngles.z);
		
		
		// Both tweens run for 4 s while the coroutine carries on. They overlap the 1 s wait and
		// the first seconds of the dance.
		iTween.MoveTo(Camera.main.gameObject, posicionCamaraBaile, 4.0f);
		iTween.RotateTo (Camera.main.gameObject, rotacionCamaraBaile, 4.0f);
		
		Control_personaje.modo_cinematica = true;


		// Same yaw normalization as rotarKirmMirandoA, but aimed at the camera's position instead
		// of a GameObject.
		kirm_lookat.LookAt (Camera.main.transform.position);
		roto = kirm_lookat.localEulerAngles.y;
		
		if (roto > 180) {
			roto = roto - 360;
		} else if (roto < -180) {
			roto = roto + 360;
		}
		
		Control_personaje.targetTurn = roto;
		
		Control_personaje.doTurn = true;


		yield return new WaitForSeconds (1.0f);


		tiggers.SetActive (false);

		fuegoFatuos.SetActive (true);

		// The conducting bool is turned off before the dance trigger fires.
		kirm_animator.SetBool("director_ritmo", false);
		
		// Set at the same moment the dance starts.
		E2_Control_musica.collider_activos = false;

		kirm_animator.SetTrigger ("bailar");

		yield return new WaitForSeconds (12.0f);

		coro_fx.SetActive (false);
		
		cuerda_fx.SetActive (false);
		
		trombon_fx.SetActive (false);
		
		xilo_fx.SetActive (false);

		// The stump's components must handle pararMusica_puzzle. SendMessage with default options
		// logs an error if nothing receives it.
		tocon.SendMessage ("pararMusica_puzzle");
		
		tiggers_final.SetActive (true);

		coro_guitext.SendMessage ("posicionaTexto", textoCoro);
		cuerda_guitext.SendMessage ("posicionaTexto", textoDobro);
		trombon_guitext.SendMessage ("posicionaTexto", textoTrombon);
		xilo_guitext.SendMessage ("posicionaTexto", textoXilofono);

		trombon_animator.SetBool ("hablar", true);

		E2_Cinematicas_Textos.texto_trombon = "Hooray!!!";
		
		xilo_animator.SetBool ("hablar", true);
		
		E2_Cinematicas_Textos.texto_xilo = "It was so great STOP";
		
		cuerda_animator.SetBool ("hablar", true);
		
		E2_Cinematicas_Textos.texto_cuerda = "Drrrrrliiing!";
		
		coro_animator.SetBool ("hablar", true);
		
		E2_Cinematicas_Textos.texto_coro = "You're a natural-born conductor!";		

		yield return new WaitForSeconds (2.0f);


		E2_Cinematicas_Textos.texto_coro = string.Empty;
		coro_animator.SetBool ("hablar", false);

		E2_Cinematicas_Textos.texto_cuerda = string.Empty;
		cuerda_animator.SetBool ("hablar", false);

		E2_Cinematicas_Textos.texto_trombon = string.Empty;
		trombon_animator.SetBool ("hablar", false);

		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		xilo_animator.SetBool ("hablar", false);

		// Control is restored here without any lock method. desactivarAgente was already cleared
		// at the start of this sequence.
		Control_personaje.modo_cinematica = false;
		Control_personaje.desactivarRaton = false;
		Control_personaje.desactivarRatonSecundario = false;
		
		// The camera's position returns over 4 s and its rotation over 3 s, so the rotation
		// settles first.
		iTween.MoveTo(Camera.main.gameObject, posicionCamaraInicial, 4.0f);
		iTween.RotateTo(Camera.main.gameObject, rotacionCamaraInicial, 3.0f);
		
		desactivarCollidersTriggersInicio ();
	
	}


	/// <summary>
	/// Disables the colliders of the four destination objects once the final sequence is over.
	/// </summary>
	void desactivarCollidersTriggersInicio () {
		destino_0.collider.enabled = false;
		destino_1.collider.enabled = false;
		destino_2.collider.enabled = false;
		destino_fin.collider.enabled = false;
	}
}
