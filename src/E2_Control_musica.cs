/*
 * Runs a music puzzle inside this trigger. While the collider named "kirm" stays here in spirit
 * mode, it turns kirm toward a target, starts a conducting animation and crossfades the spirit
 * ambience into a drum track. Each Fire1 press with a stone stored in quepiedra steps that
 * instrument through its three tracks in shuffled order. Update declares the puzzle solved once
 * all four instruments play their _0 source at the same time. On solving, it crossfades into four
 * final tracks, shows the note effects, changes the fog and raises the final-cinematic flag, all
 * once. Much of its state is static and is shared with Control_personaje, E2_seleccion_piedra and
 * E2_Cinematicas_corrutinas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class E2_Control_musica : MonoBehaviour {
	
	/// <summary>
	/// Copied from Control_personaje.modo_espiritu each frame in Update; the trigger callbacks read
	/// this copy.
	/// </summary>
	public bool modo_espiritu;
	/// <summary>
	/// Set by turnSpot after the turn, on the second and later entries. The rhythm only starts
	/// while this is true, and OnTriggerExit clears it.
	/// </summary>
	public static bool trigerStay = false;

	private bool fadeInTerminado=true;
	private bool fadeOutTerminado=true;
	private float distorsion;
	private bool fadeInCargando;
	private bool fadeOutCargando;
	
	public Transform posicion;
	public Transform orientacion;
	
	public GameObject musica_ambiente;
	public GameObject musica_ambiente_espiritu;
	
	public Transform coro_0;
	public Transform coro_1;
	public Transform coro_2;
	
	public Transform cuerda_0;
	public Transform cuerda_1;
	public Transform cuerda_2;
	
	public Transform trombon_0;
	public Transform trombon_1;
	public Transform trombon_2;
	
	public Transform xilo_0;
	public Transform xilo_1;
	public Transform xilo_2;
	
	public Transform tambor;
	
	public static bool collider_activos;
	
	public GameObject coro_look;
	public GameObject cuerda_look;
	public GameObject xilo_look;
	public GameObject trombon_look;
	
	public GameObject coro_fx;
	public GameObject cuerda_fx;
	public GameObject xilo_fx;
	public GameObject trombon_fx;
	
	public GameObject niebla_real_1;
	public GameObject niebla_real_2;
	public GameObject niebla_real_fondo;
	
	public static string quepiedra;
	
	public static Transform quepiedra_transform;
	
	public GameObject kirm_control;
	public Transform kirm_lookat;
	
	/// <summary>
	/// Order in which the three coro tracks (values 1 to 3) are played. It is filled as 1,2,3 in
	/// Start and reshuffled whenever contador_coro is 0; the other three instruments use arrays of
	/// the same form.
	/// </summary>
	private int[] arrayCoro=new int[3];
	private string[] array_coro;
	/// <summary>
	/// Number of coro taps played in the current cycle, from 0 to 3. It is static and is reset by
	/// Start and reiniciarContadoresPiedras.
	/// </summary>
	public static int contador_coro;
	
	private int[] arrayCuerda=new int[3];
	private string[] array_cuerda;
	public static int contador_cuerda;
	
	private int[] arrayTrombon=new int[3];
	private string[] array_trombon;
	public static int contador_trombon;
	
	private int[] arrayxilo=new int[3];
	private string[] array_xilo;
	public static int contador_xilo;
	
	/// <summary>
	/// Counts the entries into this trigger made in spirit mode. The first entry leads to the
	/// tutorial cinematic instead of the rhythm.
	/// </summary>
	public static int nVecesTocon;
	
	protected Animator animator;
	
	private float targetTurn;
	private bool doTurn;
	private bool startCorruLookat=true;
	
	private Quaternion targetRotation;
	
	/// <summary>
	/// Each flag is true only while that instrument is playing its _0 source; comprobarSolucion
	/// needs all four.
	/// </summary>
	private bool coroCorrecto;
	private bool cuerdaCorrecto;
	private bool trombonCorrecto;
	private bool xiloCorrecto;
	
	public static bool puzleSolucionado;
	/// <summary>
	/// Guards the one-time final sequence in Update after the puzzle is solved.
	/// </summary>
	private bool primeraVez;
	
	public float volumenMaximoFade = 0.25f;
	
	public GameObject bgmFinal;
	public GameObject bgmFinalCoro;
	public GameObject bgmFinalDobro;
	public GameObject bgmFinalXilo;
	public GameObject bgmFinalTrombon;
	
	//indice de las piedras seleccionadas. guarda las piedras tocadas
	private int indiceCoroGuardado;
	/// <summary>
	/// Each saved index holds the array value last played (1 to 3), or 0 when silent, so
	/// comprobarPiedrasSeleccionadas can restore the same track. indiceDobroGuardado belongs to
	/// cuerda.
	/// </summary>
	private int indiceXiloGuardado;
	private int indiceTrombonGuardado;
	private int indiceDobroGuardado;
	
	public static bool piedrasParadas;
	
	//transforms de Destinos en Toconmaster
	public GameObject tocon;
	public GameObject toconOrientacion;
	public GameObject toconPosicion;
	
	//cuando se activen los trigger de las zonas de Toconmaster para las notas musicales ponemos a false las destinos
	public GameObject zona_0;
	public GameObject zona_1;
	public GameObject zona_2;
	
	private ParticleSystem.Particle[]particles = new ParticleSystem.Particle[15];
	/// <summary>
	/// Cleared after one restore of the saved tracks and set again whenever spirit mode is left, so
	/// the restore runs once per rhythm session.
	/// </summary>
	private bool necesitaComprobarSelecciones = true;
	/// <summary>
	/// Points kirm_lookat at orientacion and wraps its local yaw into the range -180 to 180 (for
	/// example, 270 becomes -90). It then hands that value to Control_personaje as the turn target.
	/// </summary>
	private IEnumerator turnSpot(){
		// Cleared first so that OnTriggerStay starts this coroutine only once, until OnTriggerExit
		// sets it back.
		startCorruLookat=false;
		kirm_lookat.LookAt(orientacion);
		float roto = kirm_lookat.localEulerAngles.y;
		if(roto > 180) roto = roto- 360;
		else if(roto < -180)roto = roto + 360;

		Control_personaje.targetTurn =roto;
		Control_personaje.doTurn = true;
		// After one second, the rhythm may start from the second entry on; on the first entry only
		// the tutorial cinematic flag is raised.
		yield return new WaitForSeconds (1F);
		if(nVecesTocon>1){
			trigerStay=true;
		}else{
			//here trigger cinematica tutorial
			E2_Cinematicas_corrutinas._cinematica_tutorial = true;
		}
	}

	/// <summary>
	/// Sets the animator's position parameter for one stone and faces kirm_control toward that
	/// stone. After 0.6 seconds it puts the parameter back to 0.
	/// </summary>
	private IEnumerator ritmoQuePiedra(int piedra){
		animator.SetInteger("director_ritmo_pos",piedra);
		kirm_control.transform.LookAt(quepiedra_transform);
		yield return new WaitForSeconds (0.6F);
		animator.SetInteger("director_ritmo_pos",0);
	}
	
	/// <summary>
	/// Each tap advances the tapped instrument one step: tracks 1, 2, 3 in shuffled order, then a
	/// fourth tap mutes all, and the next tap starts a fresh shuffle.
	/// </summary>
	private void CambioDePistas(){
		// Every case follows the same steps: set the look target, play the gesture, clear the
		// saved index, reshuffle at the start of a cycle and mute all three tracks. It then either
		// ends the cycle or unmutes one track and advances. Finally it sets
		// E2_seleccion_piedra.activo false, mostrarDestino true and desactivarRaton false.
		switch  (quepiedra){
		case "coro":
			quepiedra_transform=coro_look.transform;
			
			StartCoroutine(ritmoQuePiedra(2));
			// Cleared before the branch, so the muting fourth tap leaves 0 saved and a later
			// restore keeps coro silent.
			indiceCoroGuardado = 0;
			//cuando contador_coro = 0 significa que empezamos con un nuevo puzle
			//por tanto cambiamos el orden de aparición aleatorio
			//y el contador se queda a 0
			if(contador_coro==0){
				arrayCoro=desordenarArray(arrayCoro);
			}
			coro_0.audio.mute=true;
			coro_1.audio.mute=true;
			coro_2.audio.mute=true;
			//si el contador de coro es mayor que 2 se reinicia
			if(contador_coro>2){
				contador_coro=0;
				coroCorrecto=false;
			}else{
				// Coro map: 2 plays coro_0, 1 plays coro_1 and 3 plays coro_2, and only 2 counts
				// as correct. For example, the shuffled order [3,2,1] gives coro_2, then coro_0
				// (correct), then coro_1.
				if(arrayCoro[contador_coro]==2){
					coro_0.audio.mute=false;
				}
				if(arrayCoro[contador_coro]==1){
					coro_1.audio.mute=false;
				}
				if(arrayCoro[contador_coro]==3){
					coro_2.audio.mute=false;
				}
				if(arrayCoro[contador_coro]==2){
					coroCorrecto=true;
				}else{
					coroCorrecto=false;
				}
				indiceCoroGuardado = arrayCoro[contador_coro];
				contador_coro++;
			}
			E2_seleccion_piedra.activo=false;
			Control_personaje.mostrarDestino = true;
			Control_personaje.desactivarRaton = false;
			Debug.Log("coro ="+coroCorrecto);
			break;
		case "cuerda":
			quepiedra_transform=cuerda_look.transform;
			
			StartCoroutine(ritmoQuePiedra(2));
			indiceDobroGuardado = 0;
			
			if(contador_cuerda==0){
				arrayCuerda=desordenarArray(arrayCuerda);
			}
			cuerda_0.audio.mute=true;
			cuerda_1.audio.mute=true;
			cuerda_2.audio.mute=true;
			if(contador_cuerda>2){
				contador_cuerda=0;
				cuerdaCorrecto=false;
			}else{
				// Cuerda maps in reverse: 3 plays cuerda_0 and is the correct one, 2 plays
				// cuerda_1 and 1 plays cuerda_2.
				if(arrayCuerda[contador_cuerda]==3){
					cuerda_0.audio.mute=false;
				}
				if(arrayCuerda[contador_cuerda]==2){
					cuerda_1.audio.mute=false;
				}
				if(arrayCuerda[contador_cuerda]==1){
					cuerda_2.audio.mute=false;
				}
				if(arrayCuerda[contador_cuerda]==3){
					cuerdaCorrecto=true;
				}else{
					cuerdaCorrecto=false;
				}
				indiceDobroGuardado = arrayCuerda[contador_cuerda];
				contador_cuerda++;
			}
			E2_seleccion_piedra.activo=false;
			Control_personaje.mostrarDestino = true;
			Control_personaje.desactivarRaton = false;
			Debug.Log("cuerda ="+cuerdaCorrecto);
			break;
		case "trombon":
			quepiedra_transform=trombon_look.transform;
			
			StartCoroutine(ritmoQuePiedra(2));
			indiceTrombonGuardado = 0;
			
			if(contador_trombon==0){
				arrayTrombon=desordenarArray(arrayTrombon);
			}
			trombon_0.audio.mute=true;
			trombon_1.audio.mute=true;
			trombon_2.audio.mute=true;
			if(contador_trombon>2){
				contador_trombon=0;
				trombonCorrecto=false;
			}else{
				// Same map as coro: 2 plays trombon_0 and is the correct one.
				if(arrayTrombon[contador_trombon]==2){
					trombon_0.audio.mute=false;
				}
				if(arrayTrombon[contador_trombon]==1){
					trombon_1.audio.mute=false;
				}
				if(arrayTrombon[contador_trombon]==3){
					trombon_2.audio.mute=false;
				}
				if(arrayTrombon[contador_trombon]==2){
					trombonCorrecto=true;
				}else{
					trombonCorrecto=false;
				}
				indiceTrombonGuardado = arrayTrombon[contador_trombon];
				contador_trombon++;
			}
			E2_seleccion_piedra.activo=false;
			Control_personaje.mostrarDestino = true;
			Control_personaje.desactivarRaton = false;
			Debug.Log("trombon ="+trombonCorrecto);
			break;
		case "xilo":
			quepiedra_transform=xilo_look.transform;
			
			StartCoroutine(ritmoQuePiedra(2));
			indiceXiloGuardado = 0;
			
			if(contador_xilo==0){
				arrayxilo=desordenarArray(arrayxilo);
			}
			//desactivar todos
			xilo_0.audio.mute=true;
			xilo_1.audio.mute=true;
			xilo_2.audio.mute=true;
			//si el contador de xilo es mayor que 2 se reinicia
			if(contador_xilo>2){
				contador_xilo=0;
				xiloCorrecto=false;
			}else{
				// Xilo maps directly: 1 plays xilo_0 and is the correct one, 2 plays xilo_1 and 3
				// plays xilo_2.
				if(arrayxilo[contador_xilo]==1){
					xilo_0.audio.mute=false;
				}
				if(arrayxilo[contador_xilo]==2){
					xilo_1.audio.mute=false;
				}
				if(arrayxilo[contador_xilo]==3){
					xilo_2.audio.mute=false;
				}
				if(arrayxilo[contador_xilo]==1){
					xiloCorrecto=true;
				}else{
					xiloCorrecto=false;
				}
				indiceXiloGuardado = arrayxilo[contador_xilo];
				contador_xilo++;
			}
			E2_seleccion_piedra.activo=false;
			Control_personaje.mostrarDestino = true;
			Control_personaje.desactivarRaton = false;
			Debug.Log("xilo ="+xiloCorrecto);
			break;
			
		default:
			break;
			
		}
	}
	
	/// <summary>
	/// Stops all twelve puzzle tracks from looping, clears every cycle and saved index, and
	/// re-enables stone selection. It also disables the stump colliders and lowers the spirit
	/// ambience to 0.08.
	/// </summary>
	public void pararMusica_puzzle(){
		coro_0.audio.loop=false;
		coro_1.audio.loop=false;
		coro_2.audio.loop=false;
		
		cuerda_0.audio.loop=false;
		cuerda_1.audio.loop=false;
		cuerda_2.audio.loop=false;
		
		trombon_0.audio.loop=false;
		trombon_1.audio.loop=false;
		trombon_2.audio.loop=false;
		
		xilo_0.audio.loop=false;
		xilo_1.audio.loop=false;
		xilo_2.audio.loop=false;
		
		reiniciarContadoresPiedras();
		
		E2_seleccion_piedra.activo=true;
		
		toconOrientacion.collider.enabled=false;
		toconPosicion.collider.enabled=false;
		
		collider_activos=false;
		
		musica_ambiente_espiritu.GetComponent<AudioSource>().volume=0.08f;
	}
	
	/// <summary>
	/// Any collider that enters hides the three destination zones. The entry is only counted in
	/// spirit mode, where the first entry also blocks stone selection and the secondary mouse
	/// input.
	/// </summary>
	void OnTriggerEnter(Collider other){
		desactivarDestinos();
		if(modo_espiritu){
			nVecesTocon++;
			toconOrientacion.collider.enabled=true;
			toconPosicion.collider.enabled=true;
			// nVecesTocon has just been incremented, so this is true only on the first spirit-mode
			// entry.
			if(nVecesTocon < 2){
				E2_seleccion_piedra.activo=false;
				Control_personaje.desactivarRatonSecundario = true;
			}else{
				Control_personaje.desactivarRatonSecundario = false;
			}
		}else{
			toconOrientacion.collider.enabled=false;
			toconPosicion.collider.enabled=false;
		}
		// Stone taps count as musical only while the puzzle is still unsolved.
		if(!puzleSolucionado){
			E2_seleccion_piedra.modo_musical=true;
		}else{
			E2_seleccion_piedra.modo_musical=false;
		}
	}
	
	/// <summary>
	/// Of all colliders staying in the trigger, only the one named "kirm" is handled.
	/// </summary>
	void OnTriggerStay(Collider other){
		if(other.name=="kirm"){
			// The rhythm only runs once the first-change scene has played and raised the counter to 2.
			if(modo_espiritu && entrada_salida_espiritu_kirm.contador_modoEspiritu >=2){
				// While the rhythm animation is off, this branch starts the turn and then starts
				// the rhythm once trigerStay is set. While the animation is on, the saved tracks
				// are restored instead.
				if(!animator.GetBool("director_ritmo")){
					if(startCorruLookat){
						targetTurn=kirm_control.transform.localEulerAngles.y-180;
						StartCoroutine("turnSpot");
					}
					if(trigerStay && !puzleSolucionado){
						
						animator.SetBool("director_ritmo",true);
						//desactivo el agente para que no mueva a kirm a los destinos
						Control_personaje.desactivarAgente=true;
						//activamos todos los colliders de Toconmaster para play y stop en cada pulso sobre el
						collider_activos=true;
						//cambio musica, fade
						StartCoroutine(ChangeMusic(tambor.gameObject, musica_ambiente_espiritu));
					} else {
						animator.SetBool("director_ritmo",false);
					}
				//fix notas musicales cambiando de destino a la zona del destino
				}else if(necesitaComprobarSelecciones){
					comprobarPiedrasSeleccionadas();
				}
				  
			}else{
				//si se sale del espiritu (modo_espiritu=false) desactivar animación ritmo y toda la mierda
				necesitaComprobarSelecciones = true;
				// Leaving spirit mode stops the rhythm and mutes the drum and all twelve tracks.
				// The saved indices are kept, so they can be restored on return.
				animator.SetBool("director_ritmo",false);
				//desactivo el agente, para que no mueva a kirm hacia el destino que tenia antes de entrar en T5
				//al salir del espiritu
				Control_personaje.desactivarAgente=false;
				//desactivo el tambor
				tambor.audio.mute=true;
				//desactivo el audio de las notas que estaban sonando
				//xilo
				xilo_0.audio.mute=true;
				xilo_1.audio.mute=true;
				xilo_2.audio.mute=true;
				//cuerda
				cuerda_0.audio.mute=true;
				cuerda_1.audio.mute=true;
				cuerda_2.audio.mute=true;
				//trombon
				trombon_0.audio.mute=true;
				trombon_1.audio.mute=true;
				trombon_2.audio.mute=true;
				//coro
				coro_0.audio.mute=true;
				coro_1.audio.mute=true;
				coro_2.audio.mute=true;
				
				collider_activos=false;
			}
		}
	}
	
	/// <summary>
	/// Unmutes the saved track of each instrument, using the same value-to-source maps as
	/// CambioDePistas. When the saved value is 0, all three tracks of that instrument are muted.
	/// </summary>
	private void comprobarPiedrasSeleccionadas(){
		necesitaComprobarSelecciones = false;
		//switch trombon
		if(indiceTrombonGuardado == 0){
			trombon_0.audio.mute=true;
			trombon_1.audio.mute=true;
			trombon_2.audio.mute=true;
		}else{
			switch (indiceTrombonGuardado) {
				case 1:
					trombon_0.audio.mute=true;
					trombon_1.audio.mute=false;
					trombon_2.audio.mute=true;
					break;
				case 2:
					trombon_0.audio.mute=false;
					trombon_1.audio.mute=true;
					trombon_2.audio.mute=true;
					break;
				case 3:
					trombon_0.audio.mute=true;
					trombon_1.audio.mute=true;
					trombon_2.audio.mute=false;
					break;
			}
		}
		//switch xilo
		if(indiceXiloGuardado == 0){
			xilo_0.audio.mute=true;
			xilo_1.audio.mute=true;
			xilo_2.audio.mute=true;
		}else{
			switch (indiceXiloGuardado) {
				case 1:
					xilo_0.audio.mute=false;
					xilo_1.audio.mute=true;
					xilo_2.audio.mute=true;
					break;
				case 2:
					xilo_0.audio.mute=true;
					xilo_1.audio.mute=false;
					xilo_2.audio.mute=true;
					break;
				case 3:
					xilo_0.audio.mute=true;
					xilo_1.audio.mute=true;
					xilo_2.audio.mute=false;
					break;
			}
		}
		//switch cuerda
		if(indiceDobroGuardado == 0){
			cuerda_0.audio.mute=true;
			cuerda_1.audio.mute=true;
			cuerda_2.audio.mute=true;
		}else{
			switch (indiceDobroGuardado) {
				case 1:
					cuerda_0.audio.mute=true;
					cuerda_1.audio.mute=true;
					cuerda_2.audio.mute=false;
					break;
				case 2:
					cuerda_0.audio.mute=true;
					cuerda_1.audio.mute=false;
					cuerda_2.audio.mute=true;
					break;
				case 3:
					cuerda_0.audio.mute=false;
					cuerda_1.audio.mute=true;
					cuerda_2.audio.mute=true;
					break;
			}
		}
		//switch coro
		if(indiceCoroGuardado == 0){
			coro_0.audio.mute=true;
			coro_1.audio.mute=true;
			coro_2.audio.mute=true;
		}else{
			switch (indiceCoroGuardado) {
				case 1:
					coro_0.audio.mute=true;
					coro_1.audio.mute=false;
					coro_2.audio.mute=true;
					break;
				case 2:
					coro_0.audio.mute=false;
					coro_1.audio.mute=true;
					coro_2.audio.mute=true;
					break;
				case 3:
					coro_0.audio.mute=true;
					coro_1.audio.mute=true;
					coro_2.audio.mute=false;
					break;
			}
		}
	}
	
	/// <summary>
	/// Restores the destination zones and clears the turn and rhythm gates. The stone cycles are
	/// reset only if the rhythm animation is off and the cinematic has not finished.
	/// </summary>
	void OnTriggerExit(Collider other){
		activarDestinos();
		E2_seleccion_piedra.modo_musical=false;
		startCorruLookat=true;
		trigerStay=false;
		if(!puzleSolucionado){
			musica_ambiente_espiritu.GetComponent<AudioSource>().volume=0.08f;
		}
		if(!animator.GetBool("director_ritmo") && !E2_Cinematicas_corrutinas.terminaCinematica){
			reiniciarContadoresPiedras();
		}
	}
	// Use this for initialization
	void Start () {
		// These statics are reset here because static fields keep their values across scene loads.
		piedrasParadas = false;
		contador_coro=0;
		contador_cuerda=0;
		contador_trombon=0;
		contador_xilo=0;
		
		nVecesTocon=0;
		
		trigerStay=false;
		
		collider_activos=false;
		collider_activos=false;
		animator=kirm_control.GetComponent<Animator>();
		// Each order array starts as [1,2,3] and is reshuffled on the first tap of each cycle.
		arrayCoro=rellenarArray(arrayCoro);
		arrayCuerda=rellenarArray(arrayCuerda);
		arrayTrombon=rellenarArray(arrayTrombon);
		arrayxilo=rellenarArray(arrayxilo);
		
		puzleSolucionado=false;
		primeraVez=true;
	}
	
	// Update is called once per frame
	void Update () {
		// Spirit mode is read again every frame; outside it, only the ambience swap runs.
		modo_espiritu=Control_personaje.modo_espiritu;
		if(!modo_espiritu){
			audioMundoNormal();
		}else{
			// Turns the stump colliders back on during every spirit-mode frame if they were
			// disabled, for example by pararMusica_puzzle.
			activarCollidersTocon();
			audioMundoEspiritual();
			// Once the flag is true it stays set, so the check is no longer run.
			if(!puzleSolucionado){
				puzleSolucionado=comprobarSolucion();
			}
			if(puzleSolucionado){
			//activamos tambien las notas musicales
				if(primeraVez){
					// Because primeraVez is cleared here, the final crossfade, note effects, fog
					// change and final cinematic each run once.
					Debug.Log("Cambio final audio");
					primeraVez=false;
					
					//Aqui si activamos los cir FX son notas activas en vez de las manchas
					//y tambien ponemos el niebla_real a la pocion mojada
					
					StartCoroutine(ChangeMusic(bgmFinalCoro, bgmFinalXilo, bgmFinalTrombon, bgmFinalDobro));
					
					activarNotasMusicales();
					quitarNiebla();
					
					activarCinematicaFinal();
				}
			}else{
				//si decimos en onTriggerState que el modo musical esta activo
				//cambiamos las canciones al tocar las piedras
				interactuarConPiedras();
			}
		}
	}
	void activarCollidersTocon(){
		if(!toconOrientacion.collider.enabled){
			toconOrientacion.collider.enabled=true;
			toconPosicion.collider.enabled=true;
		}
	}
	
	/// <summary>
	/// Starts or unmutes musicaCross and raises its volume by 0.02 every 0.04 s. Each step,
	/// musicaFadeOut loses the growing counter (0.02, then 0.04, and so on), so it falls much
	/// faster. The loop ends when the counter reaches 0.7, after 35 steps, and musicaFadeOut is
	/// then muted.
	/// </summary>
	private IEnumerator ChangeMusic(GameObject musicaCross, GameObject musicaFadeOut){
		float fTimeCounter=0.0f; // Actual fade time
		if(!musicaCross.audio.isPlaying){
			musicaCross.GetComponent<AudioSource>().Play();
		}else{
			musicaCross.GetComponent<AudioSource>().mute=false;
		}
		while(!Mathf.Approximately(fTimeCounter,0.7f)){
			fTimeCounter+=0.02f;
			musicaFadeOut.audio.volume-=fTimeCounter;
			musicaCross.audio.volume=fTimeCounter;
			yield return new WaitForSeconds(0.04f);
		}
		musicaFadeOut.audio.mute=true;
		StopCoroutine("ChangeMusic");
	}
	
	/// <summary>
	/// Starts the four final tracks and raises a counter by 0.05 every 0.04 s up to 0.95, which
	/// takes 19 steps. Coro stops rising at 0.55 (step 11), xilo and dobro stop at 0.7 (step 14),
	/// and trombon follows the counter to 0.95. Each step also subtracts the counter from the four
	/// _0 sources and the drum, and the four _0 sources are stopped at the end.
	/// </summary>
	private IEnumerator ChangeMusic(GameObject coroCross, GameObject xiloCross, GameObject trombonCross, GameObject dobroCross){
		//los iniciales a stop
		//los cross a play
		//timer que baje el volumen de los iniciales, que suba el de los cross
		float fTimeCounter=0.0f;
		float volumenFinalCoro  = 0.55f;
		float volumenFinalDobro = 0.7f;
		float volumenFinalXilo  = 0.7f;
		float volumenFinalTrombon = 0.95f;
		bool volumenAlcanzadoCoro = false;
		bool volumenAlcanzadoDobro = false;
		bool volumenAlcanzadoXilo = false;
		coroCross.GetComponent<AudioSource>().Play();
		xiloCross.GetComponent<AudioSource>().Play();
		trombonCross.GetComponent<AudioSource>().Play();
		dobroCross.GetComponent<AudioSource>().Play();
		while(!Mathf.Approximately(fTimeCounter,0.95f)){
			fTimeCounter+=0.05f;
			coro_0.audio.volume-=fTimeCounter;
			cuerda_0.audio.volume-=fTimeCounter;
			trombon_0.audio.volume-=fTimeCounter;
			xilo_0.audio.volume-=fTimeCounter;
			tambor.audio.volume-=fTimeCounter;
			if(Mathf.Approximately(fTimeCounter,volumenFinalCoro)){
				coroCross.audio.volume=volumenFinalCoro;
				volumenAlcanzadoCoro = true;
			}else if(!volumenAlcanzadoCoro){
				coroCross.audio.volume=fTimeCounter;
			}
			if(Mathf.Approximately(fTimeCounter,volumenFinalXilo)){
				xiloCross.audio.volume=volumenFinalXilo;
				volumenAlcanzadoXilo = true;
			}else if(!volumenAlcanzadoXilo){
				xiloCross.audio.volume=fTimeCounter;
			}
			if(Mathf.Approximately(fTimeCounter,volumenFinalDobro)){
				dobroCross.audio.volume=volumenFinalDobro;
				volumenAlcanzadoDobro = true;
			}else if(!volumenAlcanzadoDobro){
				dobroCross.audio.volume=fTimeCounter;
			}
			trombonCross.audio.volume=fTimeCounter;
			yield return new WaitForSeconds(0.04f);
		}
		coro_0.audio.Stop();
		cuerda_0.audio.Stop();
		trombon_0.audio.Stop();
		xilo_0.audio.Stop();
		
		StopCoroutine("ChangeMusic");
	}
	
	/// <summary>
	/// Ends musical mode, marks the puzzle as finished for stone selection, raises the final
	/// cinematic flag and stops the rhythm animation.
	/// </summary>
	private void activarCinematicaFinal(){
		//boton salir de toconmaster se desactiva para no salir cuando hemos resuelto el puzle
		E2_seleccion_piedra.modo_musical=false;
		E2_seleccion_piedra.fin_puzzle=true;
		
		E2_Cinematicas_corrutinas._cinematica_final=true;
		animator.SetBool("director_ritmo",false);
	}
	
	private void activarNotasMusicales(){
		coro_fx.SetActive(true);
		cuerda_fx.SetActive(true);
		trombon_fx.SetActive(true);
		xilo_fx.SetActive(true);
	}
	
	private void quitarNiebla(){
		// Only the first two fog systems change; niebla_real_fondo is left as it is.
		niebla_real_1.particleSystem.gravityModifier=0.01f;
		niebla_real_2.particleSystem.gravityModifier=0.01f;
	}
	
	private void audioMundoNormal(){
		musica_ambiente_espiritu.audio.mute=true;
		musica_ambiente.audio.mute=false;
	}
	
	private void audioMundoEspiritual(){
		musica_ambiente_espiritu.audio.mute=false;
		musica_ambiente.audio.mute=true;
	}
	
	/// <summary>
	/// True only when all four instruments are on their _0 source at the same time.
	/// </summary>
	private bool comprobarSolucion(){
		bool correcto=false;
		if(coroCorrecto && cuerdaCorrecto && trombonCorrecto &&xiloCorrecto){
			correcto=true;
		}else{
			correcto=false;
		}
		return correcto;
	}
	
	/// <summary>
	/// Fisher-Yates shuffle done in place on the array that is passed in. Random.Range with ints
	/// excludes the upper bound, so r runs from t to Length-1. For example, [1,2,3] with r=2 and
	/// then r=1 gives [3,2,1].
	/// </summary>
	private int[] desordenarArray(int[] array){
		for(int t=0; t < array.Length; t++){
			int tmp = array[t];
			int r = Random.Range(t, array.Length);
			array[t] = array[r];
			array[r] = tmp;
		}
		return array;
	}
	
	private int[] rellenarArray(int[] array){
		for(int t=0; t < array.Length; t++){
			array[t]=t+1;
		}
		return array;
	}
	
	/// <summary>
	/// Puts every instrument back at the start of a cycle, with nothing saved and nothing correct,
	/// and sets piedrasParadas.
	/// </summary>
	private void reiniciarContadoresPiedras(){
		contador_coro=0;
		contador_cuerda=0;
		contador_trombon=0;
		contador_xilo=0;
		
		indiceCoroGuardado = 0;
		indiceDobroGuardado = 0;
		indiceTrombonGuardado = 0;
		indiceXiloGuardado = 0;
		
		trombonCorrecto=false;
		cuerdaCorrecto=false;
		xiloCorrecto=false;
		coroCorrecto=false;
		
		piedrasParadas=true;
	}
	
	private void interactuarConPiedras(){
		// A Fire1 press changes tracks only when a stone name has been stored in the static
		// quepiedra.
		if((Input.GetButtonDown("Fire1")) && (quepiedra != null)) {
			//aqui cambio de pista al tocar piedra
			CambioDePistas();
		}
	}
	/// <summary>
	/// Disables the three zone colliders so they raise no trigger events while at the stump;
	/// activarDestinos turns them back on when the collider exits.
	/// </summary>
	private void desactivarDestinos(){
		zona_0.collider.enabled=false;
		zona_1.collider.enabled=false;
		zona_2.collider.enabled=false;
	}
	private void activarDestinos(){
		zona_0.collider.enabled=true;
		zona_1.collider.enabled=true;
		zona_2.collider.enabled=true;
	}
	
	
}
