/*
 * Runs the talking-stone conversations for whichever stone object carries this component, and
 * reports hovered stones to the music controller. A click in spirit mode (outside musical mode and
 * cinematics) starts one of three dialogue coroutines: before the fog, after the fog, or once the
 * puzzle is solved. Each coroutine blocks player input and colliders, then for every line it turns
 * Kirm toward the speaker, sets the speaker's "hablar" animator flag, writes its subtitle to
 * E2_Cinematicas_Textos and plays its voice clip. Afterwards it clears everything and unblocks
 * input. The phase flags, the activo gate and the talking and cut flags are static, so all stone
 * instances share one state and only one conversation can run at a time.
 */
using UnityEngine;
using System.Collections;

public class E2_seleccion_piedra : MonoBehaviour {

	/// <summary>
	/// These phase flags are shared by every instance and reset in Start. Update lets a later phase
	/// clear the earlier ones.
	/// </summary>
	public static bool modo_musical;
	public static bool antes_niebla;
	public static bool despues_niebla;
	public static bool fin_puzzle;
	public static bool estrella_niebla;

	
	public Transform kirm;
	public Transform kirm_lookat;
	/// <summary>
	/// Start fills these animator caches from the matching Transforms, so each of those objects
	/// needs an Animator component. A missing one leaves null here, and the later SetBool calls
	/// would throw.
	/// </summary>
	private Animator kirm_animator;

	public Transform coro;
	private Animator coro_animator;
	
	public Transform cuerda;
	private Animator cuerda_animator;

	public Transform trombon;
	private Animator trombon_animator;

	public Transform xilo;
	private Animator xilo_animator;

	/// <summary>
	/// Holds the yaw toward the current speaker in degrees, folded from the 0..360 range into a
	/// signed value before it is handed to Control_personaje.targetTurn.
	/// </summary>
	private float roto;

	/// <summary>
	/// This static gate is false while any dialogue coroutine runs on any stone, so OnMouseDown on
	/// another stone won't start a second conversation.
	/// </summary>
	public static bool activo;

	//Audio
	public GameObject vozHoku;
	
	public GameObject vozTrombonCorta;
	public GameObject vozXilofonoCorta;
	public GameObject vozDobroCorta;
	public GameObject vozPacmansCorta;

	public GameObject vozTrombonMedia;
	public GameObject vozXilofonoMedia;
	public GameObject vozDobroMedia;
	public GameObject vozPacmansMedia;

	public GameObject vozTrombonLarga;
	public GameObject vozXilofonoLarga;
	public GameObject vozDobroLarga;
	public GameObject vozPacmansLarga;
	
	public GameObject xiloGuiText;
	public GameObject trombonGuiText;
	public GameObject coroGuiText;
	public GameObject dobroGuiText;
	
	/// <summary>
	/// These are the subtitle anchors sent through SendMessage to each GUI text's posicionaTexto.
	/// Every coroutine reassigns them before use, so the values never depend on an earlier run.
	/// </summary>
	private Vector3 textoTrombon;
	private Vector3 textoXilofono;
	private Vector3 textoDobro;
	private Vector3 textoCoro;
	
	//Colliders de bloqueo
	public GameObject tocon;
	public GameObject zona_0; //Entre las estatuas.
	public GameObject zona_1; //Detrás de las estatuas y planta de la izquierda.
	public GameObject zona_2; //Detrás de las estatuas y planta de la derecha.
	
	/// <summary>
	/// Each of these is true only between the start and end of the matching coroutine,
	/// _antesNiebla, _despuesNiebla or _fin_puzzle.
	/// </summary>
	public static bool antesNieblaCorrutina;
	public static bool despuesNieblaCorrutina;
	public static bool finPuzzleCorrutina;
	
	/// <summary>
	/// A talking flag is true while that voice line plays. A stop method sets the matching cut
	/// flag, and the line's waiting loop sees it on the next frame and ends early. The cut flags
	/// are only read by the before-fog lines.
	/// </summary>
	public static bool trombonHablandoAntesNiebla;
	public static bool xilofonoHablandoAntesNiebla;
	public static bool dobroHablandoAntesNiebla;
	public static bool dobroHablandoAntesNieblaContinuacion;
	public static bool coroHablandoAntesNiebla;
	
	public static bool cortarTrombonAntesNiebla;
	public static bool cortarXilofonoAntesNiebla;
	public static bool cortarDobroAntesNiebla;
	public static bool cortarDobroContinuacionAntesNiebla;
	public static bool cortarCoroAntesNiebla;

	/// <summary>
	/// Only _antesNiebla writes this field. It records which stone instance started the current
	/// before-fog conversation.
	/// </summary>
	public static GameObject objetoPulsado;


	// Use this for initialization
	void Start () {
		// Static fields keep their values across scene loads, so every piece of shared state is
		// put back to its initial phase here. With several stones in the scene, each Start writes
		// the same values.
		antesNieblaCorrutina = false;
		despuesNieblaCorrutina = false;
		finPuzzleCorrutina = false;
		
		trombonHablandoAntesNiebla = false;
		xilofonoHablandoAntesNiebla = false;
		dobroHablandoAntesNiebla = false;
		dobroHablandoAntesNieblaContinuacion = false;
		coroHablandoAntesNiebla = false;
		
		cortarTrombonAntesNiebla = false;
		cortarXilofonoAntesNiebla = false;
		cortarDobroAntesNiebla = false;
		cortarDobroContinuacionAntesNiebla = false;
		cortarCoroAntesNiebla = false;
		
		modo_musical = false;
		antes_niebla = true;
		despues_niebla = false;
		fin_puzzle = false;
		estrella_niebla = false;
		
		activo = true;
		
		kirm_animator = (Animator) kirm.GetComponent(typeof(Animator));
		coro_animator = (Animator) coro.GetComponent(typeof(Animator));
		cuerda_animator = (Animator) cuerda.GetComponent(typeof(Animator));
		trombon_animator = (Animator) trombon.GetComponent(typeof(Animator));
		xilo_animator = (Animator) xilo.GetComponent(typeof(Animator));
	}
	
	
	/// <summary>
	/// quePiedra is this object's name. A name outside the four cases plays nothing, but it still
	/// blocks and then unblocks input. Yielding a nested StartCoroutine waits until that line
	/// finishes, so for "cuerda" the dobro line plays first and the xylophone continuation follows
	/// it.
	/// </summary>
	private IEnumerator _antesNiebla(string quePiedra)
	{
		objetoPulsado = gameObject;
		activo = false;

		// Input is blocked before the flag is raised and unblocked after it is lowered, so the
		// flag is true only while input is blocked.
		bloquearColliders();
		antesNieblaCorrutina = true;
		
		
		switch(quePiedra)
		{
			case "trombon":
				yield return StartCoroutine("trombonAntesNiebla");
			break;
			case "xilo":
				yield return StartCoroutine("xilofonoAntesNiebla");
			break;
			case "cuerda":
				yield return StartCoroutine("dobroAntesNiebla");
				yield return StartCoroutine("dobroAntesNieblaContinuacion");
			break;
			case "coro":
				yield return StartCoroutine("coroAntesNiebla");
			break;
		}

		// These steps are skipped if stopTrombonAntesNiebla ends this coroutine through
		// StopAllCoroutines, which is why that method repeats them itself.
		activo = true;
		antesNieblaCorrutina = false;
		desbloquearColliders();
	}
	
	
	private IEnumerator trombonAntesNiebla()
	{
		// The wait is measured against the clip length read before Play. The 0.3 s pause below is
		// not counted in it. For a 4 s clip, the text stays about 4.3 s before Stop and the
		// cleanup run.
		float duracionVoz = vozTrombonLarga.GetComponent<AudioSource>().audio.clip.length;
		
		
		trombonHablandoAntesNiebla = true;
		cortarTrombonAntesNiebla = false;
		
		textoTrombon = new Vector3(-0.25f, 0.75f, 0f);
		
		trombon_animator.SetBool("hablar",true);
		trombonGuiText.SendMessage("posicionaTexto",textoTrombon);
		E2_Cinematicas_Textos.texto_trombon = "I suppose you're in the middle of your rite of passage, \nso don't get distracted by my impressive presence.";
		vozTrombonLarga.GetComponent<AudioSource>().audio.Play();
		
		// Kirm's turn is issued 0.3 s after the voice starts. The other before-fog lines use 0.6
		// s.
		yield return new WaitForSeconds(0.3f);
		
		rotarKirm(trombon.gameObject);
		

		
		
		// The counter starts at one frame's deltaTime and adds one per frame. At 60 fps and a 4 s
		// clip, it reaches the length after about 239 frames, unless the cut flag ends the loop
		// first.
		float tiempo = Time.deltaTime;
		while(tiempo < duracionVoz && !cortarTrombonAntesNiebla)
		{
			tiempo += Time.deltaTime;
			yield return null;
		}
		
		// This cleanup runs whether the loop ended on time or was cut. It stops the audio, lowers
		// "hablar", blanks the subtitle and clears the talking flag.
		vozTrombonLarga.GetComponent<AudioSource>().audio.Stop();
		trombon_animator.SetBool("hablar",false);
		E2_Cinematicas_Textos.texto_trombon = string.Empty;
		trombonHablandoAntesNiebla = false;

	}
	
	/// <summary>
	/// This follows the trombone pattern with a 0.6 s turn delay. stopXilofonoAntesNiebla ends it
	/// early by raising cortarXilofonoAntesNiebla.
	/// </summary>
	private IEnumerator xilofonoAntesNiebla()
	{
		float duracionVoz = vozXilofonoLarga.GetComponent<AudioSource>().audio.clip.length;
		
		xilofonoHablandoAntesNiebla = true;
		cortarXilofonoAntesNiebla = false;
		
		textoXilofono = new Vector3(2f,2.4f,0f);
		
		xilo_animator.SetBool("hablar",true);
		xiloGuiText.SendMessage("posicionaTexto",textoXilofono);
		E2_Cinematicas_Textos.texto_xilo = "I don't have any advice for you STOP\nI am just a rock STOP Although beautiful one STOP";
		vozXilofonoLarga.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(0.6f);
		
		rotarKirm(xilo.gameObject);
		

		float tiempo = Time.deltaTime;
		while(tiempo < duracionVoz && !cortarXilofonoAntesNiebla)
		{
			tiempo += Time.deltaTime;
			yield return null;
		}
		
		vozXilofonoLarga.GetComponent<AudioSource>().audio.Stop();
		xilo_animator.SetBool("hablar",false);
		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		xilofonoHablandoAntesNiebla = false;
	}
	
	/// <summary>
	/// This is the first half of the "cuerda" sequence. It times itself from the medium dobro clip,
	/// and stopDobroAntesNiebla cuts it.
	/// </summary>
	private IEnumerator dobroAntesNiebla()
	{
		float duracionVoz = vozDobroMedia.GetComponent<AudioSource>().audio.clip.length;
		
		cortarDobroAntesNiebla = false;
		dobroHablandoAntesNiebla = true;
		
		textoDobro = new Vector3(0.50f,2.07f,0f);
		
		cuerda_animator.SetBool("hablar",true);
		dobroGuiText.SendMessage("posicionaTexto",textoDobro);
		E2_Cinematicas_Textos.texto_cuerda = "Drrrling, drrrling! Drrrrungliunggg... Prdringl-drrruull!";
		vozDobroMedia.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(0.6f);
		
		rotarKirm(cuerda.gameObject);

		float tiempo = Time.deltaTime;
		while(tiempo < duracionVoz && !cortarDobroAntesNiebla)
		{
			tiempo += Time.deltaTime;
			yield return null;
		}
		
		vozDobroMedia.GetComponent<AudioSource>().audio.Stop();
		cuerda_animator.SetBool("hablar",false);
		E2_Cinematicas_Textos.texto_cuerda = string.Empty;
		dobroHablandoAntesNiebla = false;
	}
	
	/// <summary>
	/// The second half of the "cuerda" sequence: the xylophone speaks and Kirm turns to it. It has
	/// its own cut flag, so stopping the dobro part does not skip this one. It times itself from
	/// the same long xylophone clip as xilofonoAntesNiebla.
	/// </summary>
	private IEnumerator dobroAntesNieblaContinuacion()
	{
		float duracionVoz = vozXilofonoLarga.GetComponent<AudioSource>().audio.clip.length;
		
		cortarDobroContinuacionAntesNiebla = false;
		dobroHablandoAntesNieblaContinuacion = true;
		
		textoXilofono= new Vector3(2f,2.4f,0f);
		
		xilo_animator.SetBool("hablar",true);
		xiloGuiText.SendMessage("posicionaTexto",textoXilofono);
		E2_Cinematicas_Textos.texto_xilo = "He has a good mouth for playing <color=red>music</color>, but not \nfor speaking STOP He is wishing you luck STOP";
		vozXilofonoLarga.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(0.6f);
		
		rotarKirm(xilo.gameObject);

		float tiempo = Time.deltaTime;
		while(tiempo < duracionVoz && !cortarDobroContinuacionAntesNiebla)
		{
			tiempo += Time.deltaTime;
			yield return null;
		}
		
		vozXilofonoLarga.GetComponent<AudioSource>().audio.Stop();
		xilo_animator.SetBool("hablar",false);
			
		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		dobroHablandoAntesNieblaContinuacion = false;
	}
	
	/// <summary>
	/// The choir's before-fog line uses the medium clip, the 0.6 s turn delay and
	/// cortarCoroAntesNiebla.
	/// </summary>
	private IEnumerator coroAntesNiebla()
	{
		float duracionVoz = vozPacmansMedia.GetComponent<AudioSource>().audio.clip.length;
		
		coroHablandoAntesNiebla = true;
		cortarCoroAntesNiebla = false;
		
		textoCoro = new Vector3(-0.83f,0.62f,0f);
		
		coro_animator.SetBool("hablar",true);
		coroGuiText.SendMessage("posicionaTexto",textoCoro);
		E2_Cinematicas_Textos.texto_coro = "I have heard that strange \nspirits haunt this swamp...";
		vozPacmansMedia.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(0.6f);
		
		rotarKirm(coro.gameObject);

		float tiempo = Time.deltaTime;
		while(tiempo < duracionVoz && !cortarCoroAntesNiebla)
		{
			tiempo += Time.deltaTime;
			yield return null;
		}
		
		vozPacmansMedia.GetComponent<AudioSource>().audio.Stop();
		coro_animator.SetBool("hablar",false);
		E2_Cinematicas_Textos.texto_coro = string.Empty;
		coroHablandoAntesNiebla = false;

	}
	
	
	/// <summary>
	/// Unlike the other stop methods, which only raise a cut flag and let the loop clean up, this
	/// one ends every coroutine on the component, the outer _antesNiebla included. So it must
	/// itself reset activo and antesNieblaCorrutina and unblock the colliders, or input would stay
	/// locked.
	/// </summary>
	public void stopTrombonAntesNiebla()
	{
		Debug.Log("corta");
		StopAllCoroutines();
		trombonHablandoAntesNiebla = false;
		vozTrombonLarga.GetComponent<AudioSource>().audio.Stop();
		trombon_animator.SetBool("hablar",false);
		E2_Cinematicas_Textos.texto_trombon = string.Empty;
		trombonHablandoAntesNiebla = false;
		activo = true;
		antesNieblaCorrutina = false;
		desbloquearColliders();
	}
	/// <summary>
	/// This method only signals the loop. The audio, animator and subtitle are cleared by
	/// xilofonoAntesNiebla's own tail on its next frame.
	/// </summary>
	public void stopXilofonoAntesNiebla()
	{
		cortarXilofonoAntesNiebla = true;
		xilofonoHablandoAntesNiebla = false;
	}
	/// <summary>
	/// For "cuerda", this ends only the dobro half. The outer coroutine then goes on to the
	/// xylophone continuation.
	/// </summary>
	public void stopDobroAntesNiebla()
	{
		cortarDobroAntesNiebla = true;
		dobroHablandoAntesNiebla = false;
	}
	public void stopContinuacionDobroAntesNiebla()
	{
		cortarDobroContinuacionAntesNiebla = true;
		dobroHablandoAntesNieblaContinuacion = false;
	}
	public void stopCoroAntesNiebla()
	{
		cortarCoroAntesNiebla = true;
		coroHablandoAntesNiebla = false;
	}

	
	//DESPUES DE LA NIEBLA 
	private IEnumerator _despuesNiebla(string quePiedra)
	{
		despuesNieblaCorrutina = true;
		
		bloquearColliders();
		
		activo = false;
		
		// Clears the star subtitle, so it won't show alongside the stone's reply.
		E2_Cinematicas_Textos.texto_estrella = string.Empty;
		
		textoTrombon = new Vector3(-0.25f,0.75f,0f);
		textoXilofono = new Vector3(2f,2.4f,0f);
		textoDobro = new Vector3(0.50f,2.07f,0f);
		textoCoro = new Vector3(-0.83f,0.62f,0f);
		
		switch(quePiedra)
		{
		case "trombon":
			kirm_lookat.LookAt(trombon);
			roto = kirm_lookat.localEulerAngles.y;
			if(roto>180)
			{
				roto-=360;
			}else if(roto<-180)
			{
				roto+=360;
			}
			Control_personaje.targetTurn = roto;
			Control_personaje.doTurn = true;

			trombon_animator.SetBool("hablar",true);
			trombonGuiText.SendMessage("posicionaTexto",textoTrombon);
			E2_Cinematicas_Textos.texto_trombon = "You seem to have a <color=red>fog problem</color>.\nGet on our tree stump and we'll help you out.";
			vozTrombonLarga.GetComponent<AudioSource>().audio.Play();
			// The wait equals the clip length, so the Stop that follows reaches a clip that has
			// already finished.
			yield return new WaitForSeconds(vozTrombonLarga.GetComponent<AudioSource>().audio.clip.length);
			vozTrombonLarga.GetComponent<AudioSource>().audio.Stop();
			trombon_animator.SetBool("hablar",false);
			E2_Cinematicas_Textos.texto_trombon = string.Empty;
			break;
		case "xilo":
			kirm_lookat.LookAt(xilo);
			roto = kirm_lookat.localEulerAngles.y;
			if(roto>180)
			{
				roto-=360;
			}else if(roto<-180)
			{
				roto+=360;
			}
			Control_personaje.targetTurn = roto;
			Control_personaje.doTurn = true;
			
			xilo_animator.SetBool("hablar",true);
			xiloGuiText.SendMessage("posicionaTexto",textoXilofono);
			E2_Cinematicas_Textos.texto_xilo = "You seem to have a <color=red>fog problem</color> STOP\nGet on our tree stump and we'll help you out STOP";
			vozXilofonoLarga.GetComponent<AudioSource>().audio.Play();
			yield return new WaitForSeconds(vozXilofonoLarga.GetComponent<AudioSource>().audio.clip.length);
			vozXilofonoLarga.GetComponent<AudioSource>().audio.Stop();			
			xilo_animator.SetBool("hablar",false);
			E2_Cinematicas_Textos.texto_xilo = string.Empty;
			break;
		case "cuerda":
			kirm_lookat.LookAt(cuerda);
			roto = kirm_lookat.localEulerAngles.y;
			if(roto>180)
			{
				roto-=360;
			}else if(roto<-180)
			{
				roto+=360;
			}
			Control_personaje.targetTurn = roto;
			Control_personaje.doTurn = true;

			cuerda_animator.SetBool("hablar",true);
			dobroGuiText.SendMessage("posicionaTexto",textoDobro);
			E2_Cinematicas_Textos.texto_cuerda = "Drrrrrrooolooong!!!...";
			vozDobroCorta.GetComponent<AudioSource>().audio.Play();
			// "cuerda" again plays two lines, the dobro and then the xylophone. Kirm is turned a
			// second time before the xylophone speaks.
			yield return new WaitForSeconds(vozDobroCorta.GetComponent<AudioSource>().audio.clip.length);
			vozDobroCorta.GetComponent<AudioSource>().audio.Stop();		
			cuerda_animator.SetBool("hablar",false);
			E2_Cinematicas_Textos.texto_cuerda = string.Empty;
			
			kirm_lookat.LookAt(xilo);
			roto = kirm_lookat.localEulerAngles.y;
			if(roto>180)
			{
				roto-=360;
			}else if(roto<-180)
			{
				roto+=360;
			}
			Control_personaje.targetTurn = roto;
			Control_personaje.doTurn = true;
			
			xilo_animator.SetBool("hablar",true);
			xiloGuiText.SendMessage("posicionaTexto",textoXilofono);
			E2_Cinematicas_Textos.texto_xilo = "He says that every problem has a <color=red>musical solution STOP</color>";
			vozXilofonoLarga.GetComponent<AudioSource>().audio.Play();
			yield return new WaitForSeconds(vozXilofonoLarga.GetComponent<AudioSource>().audio.clip.length);
			vozXilofonoLarga.GetComponent<AudioSource>().audio.Stop();			
			xilo_animator.SetBool("hablar",false);
			E2_Cinematicas_Textos.texto_xilo = string.Empty;
			break;
		case "coro":
			kirm_lookat.LookAt(coro);
			roto = kirm_lookat.localEulerAngles.y;
			if(roto>180)
			{
				roto-=360;
			}else if(roto<-180)
			{
				roto+=360;
			}
			Control_personaje.targetTurn = roto;
			Control_personaje.doTurn = true;
			
			coro_animator.SetBool("hablar",true);
			coroGuiText.SendMessage("posicionaTexto",textoCoro);
			E2_Cinematicas_Textos.texto_coro = "You seem to have a <color=red>fog problem</color>.\nGet on our tree stomp and we'll help you out.";
			vozPacmansLarga.GetComponent<AudioSource>().audio.Play();
			yield return new WaitForSeconds(vozPacmansLarga.GetComponent<AudioSource>().audio.clip.length);
			vozPacmansLarga.GetComponent<AudioSource>().audio.Stop();	
			coro_animator.SetBool("hablar",false);
			E2_Cinematicas_Textos.texto_coro = string.Empty;
			break;
		}


		// Resets all four speakers whichever one talked. That covers a stone name that matched no
		// case.
		E2_Cinematicas_Textos.texto_coro = string.Empty;
		coro_animator.SetBool("hablar",false);
		E2_Cinematicas_Textos.texto_cuerda = string.Empty;
		cuerda_animator.SetBool("hablar",false);
		E2_Cinematicas_Textos.texto_trombon = string.Empty;
		trombon_animator.SetBool("hablar",false);	
		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		xilo_animator.SetBool("hablar",false);	
		
		activo = true;
		
		despuesNieblaCorrutina = false;
		
		desbloquearColliders();
	}
	
	
	//FIN PUZZLE
	private IEnumerator _fin_puzzle(string quePiedra)
	{
		// This has the same shape as _despuesNiebla with the closing lines, and like it the lines
		// cannot be cut. In three cases the speaker's subtitle is left set inside the case and is
		// cleared by the blanket reset after the switch.
		finPuzzleCorrutina = true;
		
		bloquearColliders();
		
		textoTrombon = new Vector3(-0.25f,0.75f,0f);
		textoXilofono = new Vector3(2f,2.4f,0f);
		textoDobro = new Vector3(0.50f,2.07f,0f);
		textoCoro = new Vector3(-0.83f,0.62f,0f);
		
		// activo is lowered only after the colliders are blocked, but before the first yield, so
		// OnMouseDown still sees it as false.
		activo = false;
		switch(quePiedra)	
		{
			case "trombon":
				kirm_lookat.LookAt(trombon);
				roto = kirm_lookat.localEulerAngles.y;
				if(roto>180)
				{
					roto-=360;
				}else if(roto<-180)
				{
					roto+=360;
				}
				Control_personaje.targetTurn = roto;
				Control_personaje.doTurn = true;
				
				vozTrombonMedia.GetComponent<AudioSource>().audio.Play();
				trombon_animator.SetBool("hablar",true);
				trombonGuiText.SendMessage("posicionaTexto",textoTrombon);
				E2_Cinematicas_Textos.texto_trombon = "Well done, boy! It was great. \nWe should repeat it someday.";
				yield return new WaitForSeconds(vozTrombonMedia.GetComponent<AudioSource>().audio.clip.length);
				vozTrombonMedia.GetComponent<AudioSource>().audio.Stop();	
				trombon_animator.SetBool("hablar",false);
				break;
			case "xilo":
				kirm_lookat.LookAt(xilo);
				roto = kirm_lookat.localEulerAngles.y;
				if(roto>180)
				{
					roto-=360;
				}else if(roto<-180)
				{
					roto+=360;
				}
				Control_personaje.targetTurn = roto;
				Control_personaje.doTurn = true;
				
				vozXilofonoMedia.GetComponent<AudioSource>().audio.Play();
				xilo_animator.SetBool("hablar",true);
				xiloGuiText.SendMessage("posicionaTexto",textoXilofono);
				E2_Cinematicas_Textos.texto_xilo = "Remember, boy: \n music always help solving problems STOP";	
				yield return new WaitForSeconds(vozXilofonoMedia.GetComponent<AudioSource>().audio.clip.length);
				vozXilofonoMedia.GetComponent<AudioSource>().audio.Stop();			
				xilo_animator.SetBool("hablar",false);
				break;
			case "cuerda":
				kirm_lookat.LookAt(cuerda);
				roto = kirm_lookat.localEulerAngles.y;
				if(roto>180)
				{
					roto-=360;
				}else if(roto<-180)
				{
					roto+=360;
				}
				Control_personaje.targetTurn = roto;
				Control_personaje.doTurn = true;
				
				vozDobroCorta.GetComponent<AudioSource>().audio.Play();
				cuerda_animator.SetBool("hablar",true);
				dobroGuiText.SendMessage("posicionaTexto",textoDobro);
				E2_Cinematicas_Textos.texto_cuerda = "Drrrrrliiing!";
				yield return new WaitForSeconds(vozDobroCorta.GetComponent<AudioSource>().audio.clip.length);
				vozDobroCorta.GetComponent<AudioSource>().audio.Stop();				
				cuerda_animator.SetBool("hablar",false);
				E2_Cinematicas_Textos.texto_cuerda = string.Empty;
			
				kirm_lookat.LookAt(xilo);
				roto = kirm_lookat.localEulerAngles.y;
				if(roto>180)
				{
					roto-=360;
				}else if(roto<-180)
				{
					roto+=360;
				}
				Control_personaje.targetTurn = roto;
				Control_personaje.doTurn = true;
				
				xilo_animator.SetBool("hablar",true);
				xiloGuiText.SendMessage("posicionaTexto",textoXilofono);
				E2_Cinematicas_Textos.texto_xilo = "He says <color=green>'CONGRATULATIONS!'</color> STOP \n You did fine, my friend STOP";
				vozXilofonoMedia.GetComponent<AudioSource>().audio.Play();
				yield return new WaitForSeconds(vozXilofonoMedia.GetComponent<AudioSource>().audio.clip.length);
				vozXilofonoMedia.GetComponent<AudioSource>().audio.Stop();			
				xilo_animator.SetBool("hablar",false);
				break;
			case "coro":
				kirm_lookat.LookAt(coro);
				roto = kirm_lookat.localEulerAngles.y;
				if(roto>180)
				{
					roto-=360;
				}else if(roto<-180)
				{
					roto+=360;
				}
				Control_personaje.targetTurn = roto;
				Control_personaje.doTurn = true;
				
				vozPacmansMedia.GetComponent<AudioSource>().audio.Play();
				coro_animator.SetBool("hablar",true);
				coroGuiText.SendMessage("posicionaTexto",textoCoro);
				E2_Cinematicas_Textos.texto_coro = "Do you think those shiny \npurple lights are spirits?";
				yield return new WaitForSeconds(vozPacmansMedia.GetComponent<AudioSource>().audio.clip.length);
				vozPacmansMedia.GetComponent<AudioSource>().audio.Stop();	
				coro_animator.SetBool("hablar",false);
				break;
		}

		// Clears all four speakers' subtitles and "hablar" flags before input is handed back.
		E2_Cinematicas_Textos.texto_coro = string.Empty;
		coro_animator.SetBool("hablar",false);
		E2_Cinematicas_Textos.texto_cuerda = string.Empty;
		cuerda_animator.SetBool("hablar",false);
		E2_Cinematicas_Textos.texto_trombon = string.Empty;
		trombon_animator.SetBool("hablar",false);	
		E2_Cinematicas_Textos.texto_xilo = string.Empty;
		xilo_animator.SetBool("hablar",false);
		
		activo = true;
		
		finPuzzleCorrutina = false;
		
		desbloquearColliders();
	}
	
	
	/// <summary>
	/// Outside cinematics in musical mode, the hovered stone's object name is published to
	/// E2_Control_musica.quepiedra. The interact cursor is requested from Kirm in every mode.
	/// </summary>
	private void OnMouseEnter() {
		if(modo_musical && !Control_personaje.modo_cinematica){

			E2_Control_musica.quepiedra = transform.name;
			
		}

		kirm.SendMessage("SetInteractuarCursor");
	}
	
	private void OnMouseExit() {

		// Cleared on every exit, even when OnMouseEnter did not set it.
		E2_Control_musica.quepiedra = null;
		
		kirm.SendMessage("SetNormalCursor");
	}

	/// <summary>
	/// The three checks are independent, but each coroutine sets activo to false before its first
	/// yield. StartCoroutine runs that far at once, so at most one conversation starts per click
	/// and the earliest matching phase wins. For example, if antes_niebla and puzleSolucionado are
	/// both true, only the before-fog line plays.
	/// </summary>
	private void OnMouseDown() {

		if(!modo_musical && !Control_personaje.modo_cinematica && Control_personaje.modo_espiritu){
			
				if(antes_niebla && activo)
				{
					StartCoroutine(_antesNiebla(transform.name));
				}
				if(despues_niebla && activo)
				{
					StartCoroutine(_despuesNiebla(transform.name));
				}
				// This branch reads E2_Control_musica.puzleSolucionado, not fin_puzzle.
				if(E2_Control_musica.puzleSolucionado && activo)
				{
					StartCoroutine(_fin_puzzle(transform.name));
				}
		}
	}
	
	/// <summary>
	/// Keeps the phases ordered each frame. Once despues_niebla is set the before-fog dialogue is
	/// disabled, and fin_puzzle disables both earlier phases.
	/// </summary>
	void Update () {
		if(despues_niebla)
		{
			antes_niebla = false;
		}
		if(fin_puzzle)
		{
			antes_niebla = false;
			despues_niebla = false;
		}
	}
	
	
	/// <summary>
	/// Disabling the four stone colliders stops them from getting mouse events mid-dialogue. The
	/// stump and the three zone colliders are disabled as well, and Control_personaje's flags halt
	/// mouse input and the agent.
	/// </summary>
	private void bloquearColliders()
	{
		Control_personaje.desactivarRaton = true;
		Control_personaje.desactivarRatonSecundario = true;
		Control_personaje.pararAgente = true;
		Control_personaje.desactivarAgente = true;
		Control_personaje.mostrarDestino = false;
		
		coro.gameObject.collider.enabled = false;
		cuerda.gameObject.collider.enabled = false;
		xilo.gameObject.collider.enabled = false;
		trombon.gameObject.collider.enabled = false;
		tocon.collider.enabled = false;
		zona_0.collider.enabled = false;
		zona_1.collider.enabled = false;
		zona_2.collider.enabled = false;
	}
	/// <summary>
	/// This re-enables every collider and input flag unconditionally. Anything disabled before
	/// bloquearColliders ran comes back enabled too. Each dialogue path calls it once, to match its
	/// bloquearColliders.
	/// </summary>
	private void desbloquearColliders()
	{
		Control_personaje.desactivarRaton = false;
		Control_personaje.desactivarRatonSecundario = false;
		Control_personaje.pararAgente = false;
		Control_personaje.desactivarAgente = false;
		Control_personaje.mostrarDestino = true;
		
		coro.gameObject.collider.enabled = true;
		cuerda.gameObject.collider.enabled = true;
		xilo.gameObject.collider.enabled = true;
		trombon.gameObject.collider.enabled = true;
		tocon.collider.enabled = true;
		zona_0.collider.enabled = true;
		zona_1.collider.enabled = true;
		zona_2.collider.enabled = true;
	}

	/// <summary>
	/// Aims kirm_lookat at the target and takes its local yaw, which is 0..360. Values above 180
	/// are shifted by -360: a yaw of 300 becomes -60, and 90 stays 90. The result goes to
	/// Control_personaje.targetTurn, and doTurn asks for the turn. The before-fog lines call this,
	/// and the other coroutines repeat the same steps inline.
	/// </summary>
	public void rotarKirm(GameObject target){
		kirm_lookat.LookAt (target.transform);
		roto = kirm_lookat.localEulerAngles.y;
		if(roto>180)
		{
			roto-=360;
		}else if(roto<-180)
		{
			roto+=360;
		}
		Control_personaje.targetTurn = roto;
		Control_personaje.doTurn = true;
	}
}
