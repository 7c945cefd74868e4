/*
 * Toggles between the normal world and the spirit world each time Fire2 is pressed, unless a
 * cinematic is running or the secondary mouse button is disabled. A toggle swaps the enabled
 * camera, audio listener and MainCamera tag, shows one group of stones and hides the other, fires
 * an animator trigger, plays a whoosh and runs a short light flash. It then publishes the new
 * state to Control_personaje.modo_espiritu. bloquearControles and desbloquearControles switch
 * input flags and a fixed set of colliders off and on.
 */
using UnityEngine;
using System.Collections;

public class entrada_salida_espiritu_kirm : MonoBehaviour {
	public bool Local_espiritu;
	public Light luz_cambio;
	public GameObject niebla;
	public GameObject camara_real;
	public GameObject camara_especial;
	private GameObject musicaAmbiente;
	private GameObject musicaAmbienteEspiritu;
	public GameObject piedrasMundoNormal;
	public GameObject piedrasMundoSpiritu;
	private bool fogonazoCambio;
	protected Animator animator;
	public GameObject whooshIn;
	public GameObject whooshOut;
    public GameObject tocon;
    public GameObject zona_0;
    public GameObject zona_1;
    public GameObject zona_2;




	public GameObject trombon;
	public GameObject xilofono;
	public GameObject dobro;
	public GameObject coro;
	
	
	public GameObject trombon_esp;
	public GameObject xilofono_esp;
	public GameObject dobro_esp;
	public GameObject coro_esp;
	
	
	public float tiempo_cambio = 0.5f; 
	
	
	/// <summary>
	/// Static and shared by every instance. E2_reestablece_staticas puts it back to 0 when the level
	/// starts, and the first-change cinematic adds one more when it ends, so only the first press
	/// reaches 1 and starts that cinematic.
	/// </summary>
	public static int contador_modoEspiritu = 0;

	
	void Start () {
		animator = GetComponent<Animator>();
		// Only the special camera is switched off here. Local_espiritu keeps its inspector value,
		// which decides which way the first press toggles.
		camara_especial.GetComponent<Camera>().enabled = false; 
	}




	/// <summary>
	/// Hides the fog and shows the light for tiempo_cambio seconds (0.5 by default). Two presses
	/// within that time run overlapping copies, and the first to finish turns the light off early.
	/// </summary>
	IEnumerator temporizador_luz()
    {
		niebla.SetActive (false);
		luz_cambio.gameObject.SetActive(true);
        yield return new WaitForSeconds(tiempo_cambio);
		niebla.SetActive (true);
		luz_cambio.gameObject.SetActive(false);
    }

	
	// Update is called once per frame
	void Update () {
		
		
		if( Control_personaje.modo_cinematica == false){
			
			if( Input.GetButtonDown("Fire2") 
					&& Control_personaje.desactivarRatonSecundario == false ){
				
				
				// Counts every press, entering or leaving, so it equals 1 only on the first press.
				// The check below therefore sets the cinematic flag only if that first press
				// enters the spirit world.
				contador_modoEspiritu++;
				
				

		
				Local_espiritu = ! Local_espiritu;
				StartCoroutine ("temporizador_luz");
		
				
				if( Local_espiritu == true )
		      	{
					camara_real.GetComponent<AudioListener>().enabled = false; 
					camara_especial.GetComponent<AudioListener>().enabled = true;
					
					
					camara_especial.GetComponent<Camera>().enabled = true;
					camara_real.GetComponent<Camera>().enabled = false;	
					
					// Moving the MainCamera tag makes Camera.main return the camera that is now
					// rendering. Each branch leaves exactly one AudioListener enabled.
					camara_real.tag = "Untagged"; 
					camara_especial.tag = "MainCamera"; 		
					
					
					piedrasMundoNormal.SetActive( false );
					piedrasMundoSpiritu.SetActive( true );
					
					animator.SetTrigger("modo_espiritu_entrar");
					
					if (contador_modoEspiritu == 1) {
						E2_Cinematicas_corrutinas._cinematica_primerCambioEspiritu = true;
					}
					
					whooshIn.GetComponent<AudioSource>().audio.Play ();
		      	}
		      	else
		      	{
					camara_real.GetComponent<AudioListener>().enabled = true; 
					camara_especial.GetComponent<AudioListener>().enabled = false;
					
		       		
		       		camara_real.GetComponent<Camera>().enabled = true;
		       		camara_especial.GetComponent<Camera>().enabled = false;
		       		
		       		camara_real.tag = "MainCamera"; 
					camara_especial.tag = "Untagged"; 
				  	
				  	piedrasMundoNormal.SetActive( true );
		       		piedrasMundoSpiritu.SetActive( false );	

					 animator.SetTrigger("modo_espiritu_salir");

					whooshOut.GetComponent<AudioSource>().audio.Play ();
		      	}	
				
				

			
				
				// Other scripts read this shared flag to learn which world is active.
				Control_personaje.modo_espiritu = Local_espiritu;
			}
		
		}
		
		
	}
	
	
	
	/// <summary>
	/// Raising desactivarRatonSecundario also stops the Fire2 toggle above. This disables colliders
	/// on the four instruments of each world, the stump and the three zones, and
	/// desbloquearControles restores exactly these twelve plus both flags.
	/// </summary>
	void bloquearControles()
	{
		Control_personaje.desactivarRaton = true;
		Control_personaje.desactivarRatonSecundario = true;		
		
		trombon.collider.enabled = false;
		xilofono.collider.enabled = false;
		dobro.collider.enabled = false;
		coro.collider.enabled = false;
		
		
		trombon_esp.collider.enabled = false;
		xilofono_esp.collider.enabled = false;
		dobro_esp.collider.enabled = false;
		coro_esp.collider.enabled = false;

        tocon.collider.enabled = false;
        zona_0.collider.enabled = false;
        zona_1.collider.enabled = false;
        zona_2.collider.enabled = false;

    }
	
	
	void desbloquearControles()
	{
		Control_personaje.desactivarRaton = false;
		Control_personaje.desactivarRatonSecundario = false;	
		
		
		trombon.collider.enabled = true;
		xilofono.collider.enabled = true;
		dobro.collider.enabled = true;
		coro.collider.enabled = true;
		
		
		trombon_esp.collider.enabled = true;
		xilofono_esp.collider.enabled = true;
		dobro_esp.collider.enabled = true;
		coro_esp.collider.enabled = true;

        tocon.collider.enabled = true;
        zona_0.collider.enabled = true;
        zona_1.collider.enabled = true;
        zona_2.collider.enabled = true;
    }
}
