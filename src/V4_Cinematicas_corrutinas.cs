/*
 * Runs the level's opening cutscenes as coroutines. OnGUI draws a splash image chosen by screen
 * aspect ratio until the player clicks. The click starts the ambient audio and then either _intro
 * or InicioSinIntro, depending on estadisticas.V4_intro. Later stages are requested through the
 * static flags _cinematica_intro_2, _cinematica_intro_3 and _cinematica_final, which other scripts
 * can set; Update polls them and starts the matching coroutine. Control passes to and from the two
 * characters through static fields on Control_personaje and Control_personaje_suri. FixedUpdate
 * animates the zoom-out through zoon_contador.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class V4_Cinematicas_corrutinas : MonoBehaviour {
	public GameObject camara 		 	 = null;
	public GameObject camara_cinematica2 = null;
	public GameObject camara_mono      	 = null;
	public GameObject camara_inicio      = null;
	public GameObject camara_mono_cabron = null;
	/// <summary>
	/// Euler angles copied from the reference cameras in Start, because iTween.RotateTo in _intro3
	/// takes a Vector3 rotation rather than a Quaternion.
	/// </summary>
	private Vector3 camara_mono_cabron_rotacion;
	private Vector3 camara_inicio_rotacion;
	private Vector3 camara_mono_rotacion;
	private bool zoon_in 		= false;
	private bool zoon_out 		= false;
	/// <summary>
	/// Holds the current field of view while a zoom runs; FixedUpdate changes it by 20 per second
	/// and writes it to the camera.
	/// </summary>
	private float zoon_contador = 0f;

	/// <summary>
	/// Stays true while the splash is drawn; it is cleared on the first click so the splash and its
	/// button stop being drawn and cannot start an intro twice.
	/// </summary>
	private bool cargando = true;

	public Transform kirm        = null;
	private Animator kirm_animator;
	public Transform suri 		 = null;
	private Animator suri_animator;
	public Transform mono        = null;
	private Animator mono_animator;
	public Transform estrella    = null;

	public Transform destino_kirm   = null;
	public Transform destino_suri 	= null;
	public Transform destino_kirm_2 = null;
	public Transform destino_suri_2 = null;

	public GameObject objetivo_0_0 = null;
	/// <summary>
	/// The flag is static so trigger scripts can request the stage without a reference to this
	/// component; Awake resets all three flags because static values persist across scene loads.
	/// </summary>
	public static bool _cinematica_intro_2 = false;
	
	public GameObject ambienteIzquierdo = null;
	public GameObject ambienteDerecho   = null;
	public AudioSource vozHoku  = null;
	public AudioClip   vozHoku1 = null;
	public AudioClip   vozHoku2 = null;
	public AudioClip   vozHoku3 = null;
	public static bool _cinematica_intro_3 = false;
	public static bool _cinematica_final   = false;

	public Texture2D splash16_9  = null;
	public Texture2D splash16_10 = null;
	public Texture2D splash4_3   = null;

	private void Awake()
	{
		_cinematica_intro_2 = false;
		_cinematica_intro_3 = false;
		_cinematica_final   = false;
	}

	/// <summary>
	/// Path used when the intro is skipped. It puts the camera at its start pose, disables
	/// objetivo_0_0's collider so trigger callbacks on it stay off, teleports both characters,
	/// sends them on to their second destinations, and returns control after 3 seconds.
	/// </summary>
	IEnumerator InicioSinIntro()
	{
		Control_personaje.modo_cinematica = true;

		camara.transform.position = camara_inicio.transform.position;
		camara.transform.rotation = camara_inicio.transform.rotation;

		objetivo_0_0.collider.enabled = false;

		destino_kirm.gameObject.SetActive(true);
		destino_suri.gameObject.SetActive(true);

		// colocar ambos personajes al principio
		camara.transform.position = camara_inicio.transform.position;
		kirm.position = destino_kirm.position;
		suri.position = destino_suri.position;
		kirm.SendMessage("characterRadio", 0.1f);
		suri.SendMessage("characterRadio", 0.01f);
		Control_personaje.agente_velocidad       = 5f;
		Control_personaje_suri.agente_velocidad  = 5f;
		suri_animator.speed    = 1.2f;
		kirm_animator.SetBool("mascaraCorrer", true);

		Control_personaje.mostrarDestino       = false;
		Control_personaje_suri.mostrarDestino  = false;
		// posicionarAgente expects a screen-space point, so each world destination is projected
		// through Camera.main.
		Control_personaje.posicionarAgente       = Camera.main.WorldToScreenPoint(destino_kirm_2.position);
		Control_personaje_suri.posicionarAgente  = Camera.main.WorldToScreenPoint(destino_suri_2.position);

		// The characters walk on their own for these 3 seconds while cinematic mode keeps the
		// player out.
		yield return new WaitForSeconds(3f);

		Control_personaje.modo_cinematica = false;
		Control_personaje.mostrarDestino       = true;
		Control_personaje_suri.mostrarDestino  = true;
		Control_personaje.desactivarRaton      = false;
		Control_personaje.desactivarRatonSecundario      = false;
	}
	/// <summary>
	/// Full-intro path. It re-enables objetivo_0_0's collider so a later trigger can start stage 2.
	/// It keeps the mouse disabled and sends both characters toward their second destinations;
	/// control is not returned here.
	/// </summary>
	IEnumerator _intro()
	{
		objetivo_0_0.collider.enabled = true;

		kirm.SendMessage("characterRadio", 0.1f);
		suri.SendMessage("characterRadio", 0.01f);

		Control_personaje.mostrarDestino = false;
		Control_personaje_suri.mostrarDestino  = false;

		Control_personaje.modo_cinematica = true;
		Control_personaje.desactivarRaton = true;
		Control_personaje.desactivarRatonSecundario = true;

		Control_personaje.posicionarAgente       = Camera.main.WorldToScreenPoint(destino_kirm_2.position);
		Control_personaje_suri.posicionarAgente  = Camera.main.WorldToScreenPoint(destino_suri_2.position);

		yield return new WaitForSeconds(1f);
	}
	/// <summary>
	/// Runs once per request because it clears its own flag before the first yield, and that
	/// happens in the same frame that Update starts it. The reactions are spaced 0.5, 0.5 and 0.2
	/// seconds apart, 1.2 seconds in total.
	/// </summary>
	IEnumerator _intro2()
	{
		_cinematica_intro_2 = false;

		// The target must be set before lanzoCoco is sent, so the throw uses objetivo_0_0.
		V4_lanzacoco.target = objetivo_0_0;
		mono.gameObject.SendMessage("lanzoCoco");

		yield return new WaitForSeconds(0.5f);
		kirm.SendMessage("particulas_admiracion");

		yield return new WaitForSeconds(0.5f);
		kirm_animator.SetTrigger("susto");
		Control_personaje.pararAgente = true;

		yield return new WaitForSeconds(0.2f);
		suri_animator.SetBool("susto", true);
		Control_personaje_suri.pararAgente = true;
	}
	IEnumerator zoon_in_mono()
	{
		// colocar plano_mono
		zoon_contador    = 56;
		camara.transform.position = camara_mono.transform.position;
		camara.transform.rotation = camara_mono.transform.rotation;
		camara.camera.fieldOfView = 6f;
		yield return new WaitForSeconds(2f);
	}
	/// <summary>
	/// Starts from a field of view of 6 and waits frame by frame until FixedUpdate clears zoon_out.
	/// At 20 per second, going from 6 to above 56 takes about 2.5 seconds.
	/// </summary>
	IEnumerator zoon_out_mono()
	{
		zoon_contador = 6f;
		zoon_out = true;
		while(zoon_out)
			yield return null;
		
		yield return new WaitForSeconds(0.01f);
	}

	/// <summary>
	/// Stage 3. It shows a line of text, moves the characters on, pans the camera, plays the mono
	/// jump with its sound, and zooms back to the start view. After a second voice line it hands
	/// every input and agent control back to the player.
	/// </summary>
	IEnumerator _intro3()
	{
		_cinematica_intro_3 = false;
		
		yield return new WaitForSeconds(0.1f);

		V4_Cinematicas_Textos.texto_estrella = "That monkey is blocking the way!\n" +
													"Cover yourselves!";
		// Plays whatever clip vozHoku holds at this moment, and the wait on the clip length below
		// is timed to that same clip.
		vozHoku.Play();
		yield return new WaitForSeconds(1f);

		Control_personaje_suri.agente_velocidad  = 5f;
		kirm_animator.SetBool("mascaraCorrer", true);
		suri_animator.SetBool("susto", false);
		Control_personaje.agente_velocidad       = 5f;

		Control_personaje.posicionarAgente       = Camera.main.WorldToScreenPoint(destino_kirm_2.position);
		Control_personaje_suri.posicionarAgente  = Camera.main.WorldToScreenPoint(destino_suri_2.position);
		yield return new WaitForSeconds(vozHoku.clip.length + .5f);

		V4_Cinematicas_Textos.texto_estrella = "";

		// camara pasea, animo mono
		iTween.MoveTo(camara, iTween.Hash("position", camara_cinematica2.transform.position, "easetype", iTween.EaseType.linear, "time", 4f));
		yield return new WaitForSeconds(4f);

		// colocar plano_mono
		camara.transform.position = camara_mono.transform.position;
		camara.transform.rotation = camara_mono.transform.rotation;
		camara.camera.fieldOfView = 10f;

		yield return new WaitForSeconds(0.5f); // esperar a que la camara pare completamente de moverse
		mono.gameObject.SendMessage("disparador","saltar"); // animo
		yield return new WaitForSeconds(1.5f); // esperar a que pare el mono

		// sonido
		mono.gameObject.GetComponent<AudioSource>().pitch = 1f;
		mono.gameObject.GetComponent<AudioSource>().Play();

		// retorna la camara
		yield return new WaitForSeconds(2f);
		// The move and rotation back to the start pose take 1 second and run alongside the
		// zoom-out. Because the zoom starts at this coroutine's FOV of 10, it lasts about
		// (56-10)/20 = 2.3 seconds, and the yield waits for that.
		iTween.MoveTo(camara, iTween.Hash("position", camara_inicio.transform.position, "easetype", iTween.EaseType.linear, "time", 1f));
		iTween.RotateTo(camara, iTween.Hash("rotation", camara_inicio_rotacion, "easetype", iTween.EaseType.linear, "time", 1f));
		yield return StartCoroutine ("zoon_out_mono");

		// Texto y sonido
		vozHoku.clip = vozHoku3;
		vozHoku.Play();

		V4_Cinematicas_Textos.texto_estrella = "Behind that monkey is the jungle exit! <color=red>Get closer </color>and\n" +
												"<color=red>'convince'</color> him to let you pass. Be brave!";
		yield return new WaitForSeconds(vozHoku.clip.length + 2f);

		V4_Cinematicas_Textos.texto_estrella = "";

		Control_personaje.mostrarDestino       = true;
		Control_personaje_suri.mostrarDestino  = true;
		Control_personaje.modo_cinematica      = false;
		Control_personaje.desactivarRaton      = false;
		Control_personaje.desactivarRatonSecundario      = false;

		Control_personaje.desactivarAgente = false;
		Control_personaje_suri.desactivarAgente = false;
		Control_personaje.agente_velocidad      = 5f;
		Control_personaje_suri.agente_velocidad = 5f;
	}
	/// <summary>
	/// After 0.3 seconds it activates camara_mono_cabron and deactivates the main camera object, so
	/// the view switches to the other camera.
	/// </summary>
	IEnumerator PausaCambioPlanoMuerte()
	{
		yield return new WaitForSeconds(0.3f);
		camara_mono_cabron.SetActive(true);
		camara.SetActive(false);
	}

	/// <summary>
	/// Sends MonoCabron to mono right away, then swaps the camera after the delay.
	/// </summary>
	private void _muerte()
	{
		mono.SendMessage("MonoCabron");
		StartCoroutine("PausaCambioPlanoMuerte");
	}

	/// <summary>
	/// Clears its flag, then sets cinematic mode and waits 5 seconds; it leaves modo_cinematica set
	/// to true.
	/// </summary>
	IEnumerator _final()
	{
		_cinematica_final = false;
		Control_personaje.modo_cinematica = true;

		print("inicio cinematica_fin");
		yield return new WaitForSeconds(5f);
		print("fin cinematica_fin");
	}

	IEnumerator BorrarTextoHoku(float tiempo)
	{
		yield return new WaitForSeconds(tiempo);
		V4_Cinematicas_Textos.texto_estrella = "";
	}

	/// <summary>
	/// Called by message with a number from 1 to 3 that picks the clip; any other value replays the
	/// current clip. The caller sets the text first, and this clears it after the clip's length.
	/// </summary>
	void HokuDialogos(int tipo)
	{
		if(tipo == 1)
			vozHoku.clip = vozHoku1;
		if(tipo == 2)
			vozHoku.clip = vozHoku2;
		if(tipo == 3)
			vozHoku.clip = vozHoku3;
		vozHoku.Play();
		StartCoroutine("BorrarTextoHoku", vozHoku.clip.length);
	}

	/// <summary>
	/// StartCoroutine runs each coroutine up to its first yield at once, so the flag is already
	/// cleared before the next frame checks it.
	/// </summary>
	void Update() 
	{ 
		if (_cinematica_intro_2) { StartCoroutine("_intro2");  }
		if (_cinematica_intro_3) { StartCoroutine("_intro3");  }
		if (_cinematica_final)   { StartCoroutine("_final");   }
	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the zoom advances at 20
	/// degrees of field of view per second whatever the frame rate; the zoom-out ends clamped at
	/// 56.
	/// </summary>
	void FixedUpdate()
	{
		if(zoon_in)
		{
			zoon_contador -= Time.deltaTime*20f;
			camara.camera.fieldOfView = zoon_contador;
			if(zoon_contador < 20f)
			{
				zoon_in = false;
				camara.camera.fieldOfView = 10f;
			}
		}
		if(zoon_out)
		{
			zoon_contador += Time.deltaTime*20f;
			camara.camera.fieldOfView = zoon_contador;
			if(zoon_contador > 56f)
			{
				zoon_out = false;
				camara.camera.fieldOfView = 56f;
			}
		}
	}
	
	/// <summary>
	/// Rounds to a given number of decimals by scaling. For example, Round(1.7777, 2) gives mult
	/// 100, and 177.77 rounds to 178, so the result is 1.78.
	/// </summary>
	public static float Round(float value, int digits)
	{
		float mult = Mathf.Pow(10.0f, digits);
		return Mathf.Round(value * mult) / mult;
	}

	private void OnGUI()
	{
		if(cargando)
		{
			// Examples: 1920/1080 rounds to 1.78, 1280/800 gives 1.6 (ToString drops the trailing
			// zero) and 1024/768 gives 1.33. Any other ratio falls back to the 16:9 image. The
			// invariant culture keeps "." as the decimal separator on every locale.
			float tmpProporcionPantalla = (float)Screen.width/(float)Screen.height;
			tmpProporcionPantalla = Round(tmpProporcionPantalla, 2);

			string strProporcionPantalla = tmpProporcionPantalla.ToString(System.Globalization.CultureInfo.InvariantCulture);
			switch(strProporcionPantalla)
			{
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

			// A transparent button covering the whole screen catches a click anywhere on the
			// splash.
			GUI.backgroundColor = Color.clear;
			if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height), ""))
			{
				// ambiente
				ambienteDerecho.GetComponent<AudioSource>().audio.Play();
				ambienteIzquierdo.GetComponent<AudioSource>().audio.Play();
				
				if(estadisticas.V4_intro)
				{
					StartCoroutine("_intro"); 
				}else{
					StartCoroutine("InicioSinIntro"); 
				}

				cargando = false;
			}
		}
	}

	/// <summary>
	/// Locks input and hides the destination markers until one of the intro paths releases them. It
	/// sets a field of view of 56, which is also the value the zoom-out ends on, and caches the
	/// animators and rotations that the coroutines use.
	/// </summary>
	void Start()
	{
		Control_personaje.mostrarDestino = false;
		Control_personaje_suri.mostrarDestino = false;
		Control_personaje.modo_cinematica = true;
		Control_personaje.desactivarRaton = true;
		Control_personaje.desactivarRatonSecundario = true;
		camara.camera.fieldOfView = 56f;

		zoon_in  = false;
		zoon_out = false;

		camara_mono_cabron.SetActive(false);
		camara.SetActive(true);

		kirm_animator = kirm.GetComponent<Animator>();
		suri_animator = suri.GetComponent<Animator>();
		mono_animator = mono.GetComponent<Animator>();

		camara_inicio_rotacion = new Vector3(camara_inicio.transform.localEulerAngles.x, camara_inicio.transform.localEulerAngles.y, camara_inicio.transform.localEulerAngles.z);
		camara_mono_cabron_rotacion = new Vector3(camara_mono_cabron.transform.localEulerAngles.x, camara_mono_cabron.transform.localEulerAngles.y, camara_mono_cabron.transform.localEulerAngles.z);
		camara_mono_rotacion = new Vector3(camara_mono.transform.localEulerAngles.x, camara_mono.transform.localEulerAngles.y, camara_mono.transform.localEulerAngles.z);
	}
}
