/*
 * Moves a character with a NavMeshAgent, driven by mouse clicks and by static flags that any other
 * code can set. Each Update applies the pending flags to the agent (stop, disable, new target,
 * turn requests). It then turns the agent's desired velocity into a speed and an angle for the
 * Locomotion_pruebas helper. OnAnimatorMove feeds the animation's root motion back into the
 * agent's velocity, so the animation sets how fast the body moves. Turns in place go through the
 * "turn" and "anguloDeGiro" animator parameters, and MatchTarget steers the root rotation while
 * the "Turn" state plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity adds these components when the script is attached, so the GetComponent calls in Start find
/// them.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Animator))]
public class Control_personaje : MonoBehaviour {
	
	public Transform lookat;

	public AudioClip pieIzq;
	public AudioClip pieDer;
	public AudioSource _pasos;

	/// <summary>
	/// Static, so every instance shares it; it is reassigned to Camera.main in Start and again
	/// before each click is turned into a ray.
	/// </summary>
	public static Camera camaraPosicionamiento;

	public Texture2D cursor_normal;
	public Texture2D cursor_interactuar;

	//Variables de cursor movimiento
	public bool cargando;
	public Texture2D splashPreCarga;
	private AsyncOperation async;

	protected NavMeshAgent agent;
	protected Animator animator;
	protected Locomotion_pruebas locomotion;
	public CharacterController caracter;
	
	public GameObject particle;
	protected Object particleClone;
	public Vector3 posicionDestino;

	
	//variables movimiento cursor
	private bool local_cinematica = false;
    // variables de giro
	public static float targetTurn = 0;
    /// <summary>
    /// Set when a turn request arrives and cleared once the Idle state has captured targetRotation.
    /// </summary>
    public static bool doTurn = false;
    /// <summary>
    /// Holds the current rotation plus targetTurn around the up axis; MatchTarget steers toward it
    /// during "Turn".
    /// </summary>
    private Quaternion targetRotation;

    // fin variables de giro
	//FIN Variables de cursor movimiento
	
	public static bool modo_cinematica = false;
	public static bool modo_espiritu = false;
	public static bool mostrarDestino = true;
	
	/// <summary>
	/// One-shot request: Update calls PararAgente, which resets the flag.
	/// </summary>
	public static bool pararAgente = false;
	/// <summary>
	/// Unlike pararAgente, this keeps the agent off for every frame it stays true.
	/// </summary>
	public static bool desactivarAgente = false;
	public static bool desactivarRaton = false;
	public static bool desactivarRatonSecundario = false;

	/// <summary>
	/// Zero means no pending request; Update consumes any other value and resets it to zero.
	/// </summary>
	public static Vector3 posicionarAgente = new Vector3(0,0,0);
	/// <summary>
	/// A non-zero value is a turn-in-place request in degrees, consumed by Update.
	/// </summary>
	public static float giroParadoGrados = 0;
	
	public static Vector3 posicionGiroLookAt;
	/// <summary>
	/// The request is handled only while the animator is in "Idle", and is cleared once handled.
	/// </summary>
	public static bool posicionGiroLookAt_bool = false;
	private float caracter_radio;
	private float caracter_altura;
	private Vector3 caracter_posicion;

	private float agente_radio;
	private float agente_altura;
	/// <summary>
	/// Written to agent.speed on every SetupAgentLocomotion call, so a change made elsewhere
	/// applies on the next frame.
	/// </summary>
	public static float agente_velocidad;
	private float agente_velocidadAngular;
	private bool agente_actualizarRotacion;
	private float agente_stopDistancia;
	
	// modificadores para correr y andar
	public float modificadorVelocidad = 10;

	public void SonidoPasos( string pie){

		switch(pie) {
        case "izq": 
			if(pieIzq != null)
			{
			}
                break;
        case "der": 
			if(pieDer != null)
			{
			}
                break;
        default: 
               break;
		}

	}

	public void ModificadorVelocidad(float numero){
		modificadorVelocidad = numero;
	}

	
	// METODOS CURSOR 
    public void SetInteractuarCursor() {
		SetCursor(cursor_interactuar);
	}

	public void SetNormalCursor() {
		SetCursor(cursor_normal);
	}

	private void SetCursor(Texture2D cursor) {
		Cursor.SetCursor(cursor, Vector2.zero, CursorMode.Auto);
	}

	/// <summary>
	/// Yields one frame, so the cursor is set on the frame after Start.
	/// </summary>
	IEnumerator SetInitialCursor() {
		yield return null;
		SetCursor(cursor_normal);
	}
	// FIN METODOS CURSOR 

    void Awake()
    {
		// Statics outlive scene loads, so this is reset to keep a value left over from an earlier
		// scene from holding the agent off.
		desactivarAgente = false;
    }

	// Use this for initialization
	void Start()
	{
		lookat = transform.Find("lookat");

		camaraPosicionamiento = Camera.main;
		StartCoroutine(SetInitialCursor());
		agent = GetComponent<NavMeshAgent>();
		
		// Only an object named "kirm" gets these fixed collider and agent sizes; other objects
		// keep their inspector values.
		if(transform.name == "kirm")
		{
				
			// CONTROL DEL AUDIO
			_pasos = GetComponent<AudioSource>();
			
			// CONTROL DEL CARACTER CONTROLLER DE UNITY
			caracter = GetComponent<CharacterController>();
			caracter_radio = 0.5f;
			caracter_altura = 1.6f;
			caracter_posicion = new Vector3(0,0.8f,0);
			
			
			
			caracter.radius = caracter_radio;
			caracter.height = caracter_altura;
			caracter.center = caracter_posicion;
			// CONTROL DEL NAVMESH
			agente_actualizarRotacion = false;
			agente_radio = 0.5f;
			agente_velocidad = 3;
			agente_velocidadAngular = 120;
			agente_stopDistancia = 0.1f;
			agente_altura = 1.6f;		
			
			agent.radius = agente_radio;
			agent.speed = agente_velocidad;
			agent.angularSpeed = agente_velocidadAngular;
			agent.stoppingDistance = agente_stopDistancia;
			agent.height = agente_altura;
		}	
			// control de animación


			animator = GetComponent<Animator>();

			locomotion = new Locomotion_pruebas(animator);
			// control de la colocacion de la marca en el destino
			particleClone = null;
			// Holds a screen position in pixels, not a world point; SetDestination casts a ray
			// through it.
			posicionDestino = Input.mousePosition;
		
	}

	/// <summary>
	/// Casts a ray from camaraPosicionamiento through the screen point posicionDestino. On a hit,
	/// it sends the agent to the hit point and may spawn a marker that lasts 0.7 s. On a miss, the
	/// destination stays as it was.
	/// </summary>
	protected void SetDestination()
	{
 		// cojo destino
		Ray camRay = camaraPosicionamiento.ScreenPointToRay(posicionDestino);
		RaycastHit floorHit = new RaycastHit();

		// si he pulsado en el destino

		if (Physics.Raycast(camRay, out floorHit))
		{
			if (particleClone != null)
			{
				Destroy(particleClone);
				particleClone = null;
			}

			if(mostrarDestino)
			{
				particleClone = Instantiate(particle, floorHit.point, new Quaternion());
				Destroy(particleClone, 0.7f);
				particleClone = null;
			}
			
			agent.destination = floorHit.point;
		}
	}

	protected void SetupAgentLocomotion()
	{
		// Rotation never comes from the agent; OnAnimatorMove copies it from the animator's root
		// rotation.
		agent.updateRotation = false;
		agent.speed = agente_velocidad;				
		
		// When the agent has arrived, sending zero speed and zero angle lets the animation settle
		// to a standstill.
		if (AgentDone())
		{	
			locomotion.Do(0, 0);
			
			if (particleClone != null)
			{
				Destroy(particleClone);
				particleClone = null;
			}

		}
		else
		{
			
			float speed = agent.desiredVelocity.magnitude;
			
			// The desired velocity is turned into local space. Atan2(x, z) gives degrees from
			// forward: (1,0,0) gives 90 and (0,0,-1) gives 180.
			Vector3 velocity = Quaternion.Inverse(transform.rotation) *
				agent.desiredVelocity;

			float angle = Mathf.Atan2(velocity.x, velocity.z) * 180.0f / 3.14159f;
			
			locomotion.Do(speed, angle);
		}
	}
	/// <summary>
	/// Divides the frame's root displacement by the frame time to get a velocity. For example, 0.02
	/// m over 0.02 s gives 1 m/s, which becomes 10 m/s at the default modifier of 10.
	/// </summary>
	void OnAnimatorMove() {
		// Recibe los deltas de la animacion y los aplica en el agente
		agent.velocity = (animator.deltaPosition / Time.deltaTime)*modificadorVelocidad;		
		transform.rotation = animator.rootRotation;
    }

	protected bool AgentDone()
	{
		// For "kirm", stoppingDistance is 0.1, so arrival means within 0.1 units once the path is
		// computed.
		return  !agent.pathPending && AgentStopping();
	}

	protected bool AgentStopping()
	{

		return agent.remainingDistance <= agent.stoppingDistance;
	}
	
	/// <summary>
	/// Zeroing "Speed" and "AngularSpeed" stops the walk blend before the agent is switched off.
	/// </summary>
	public void DesactivarAgente(){
		
		animator.SetFloat("Speed", 0f);
		animator.SetFloat("AngularSpeed", 0f);
		agent.enabled = false;
	}
	public void PararAgente(){
		agent.destination = this.transform.position;
		DesactivarAgente();
		pararAgente = false;
	}
	/// <summary>
	/// Uses posicionarAgente directly as a world position, with no raycast.
	/// </summary>
	public void PosicionarAgente(){
		agent.destination = posicionarAgente;
	}
	public void characterRadio(float radio){
		caracter.radius = radio;
	}

	
	void Update()
	{		
			Debug.Log(agent.updateRotation);
			agent.updateRotation = false;
			local_cinematica = modo_cinematica;

			if(local_cinematica)
			{
				desactivarRaton = true;
				desactivarRatonSecundario = true;
			}
			
			if(pararAgente)
			{	
				PararAgente();
			}
			if(desactivarAgente)
			{
				
				DesactivarAgente();
			}
			// A stop through PararAgente therefore leaves the agent enabled again in the same
			// Update; only desactivarAgente keeps it off.
			if(!desactivarAgente){
				agent.enabled = true;
			}
			
			if(posicionarAgente != new Vector3(0,0,0)){
				// posicionarAgente is passed on as posicionDestino, which SetDestination treats as
				// a screen point for ScreenPointToRay.
				posicionDestino = posicionarAgente;
				SetDestination();
				posicionarAgente = new Vector3(0,0,0);
				
			}
			if(agent.enabled)
			{
		
				SetupAgentLocomotion();
				// CONTROL DE RATÓN
				if (transform.name == "kirm" &&   Input.GetButtonDown ("Fire1"))
				//RATÓN
				{
					// While a cinematic runs, Update sets desactivarRaton, so clicks are ignored.
					if (!desactivarRaton)
					{
						camaraPosicionamiento = Camera.main;
						
						posicionDestino = Input.mousePosition;					
						
						SetDestination();
					}
				}
			}
			if(posicionGiroLookAt_bool && animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
			{
				Vector3 direccionGiro = posicionGiroLookAt - transform.position;
				// Flattening y keeps the heading horizontal. For example, a target straight to the
				// right gives 90, and one straight behind gives 180.
				direccionGiro.y = 0;
				direccionGiro = Quaternion.Inverse(transform.rotation) * direccionGiro;
				targetTurn = Mathf.Atan2(direccionGiro.x, direccionGiro.z) * 180.0f / 3.14159f;
				doTurn = true;
				posicionGiroLookAt_bool = false;
			}
			// Because this runs after the look-at block, a stationary turn overrides a look-at
			// angle set in the same frame.
			if(giroParadoGrados != 0)
			{
				targetTurn = giroParadoGrados;
				doTurn = true;
				giroParadoGrados = 0;
			}
            // comprobar el animator para girar.
            animator.SetBool("turn", doTurn);
            animator.SetFloat("anguloDeGiro", targetTurn);

            // no esta definido o dio un toque para girar.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                if (doTurn)
                {
                    // Captured once, relative to the current facing. For example, facing yaw 0
                    // with targetTurn 90 gives a target yaw of 90.
                    targetRotation = transform.rotation * Quaternion.AngleAxis(targetTurn, Vector3.up);
                    doTurn = false;
                }
            }
            else if (animator.GetCurrentAnimatorStateInfo(0).IsName("Turn"))
            {

                // Position weight is zero, so Vector3.one is ignored. Rotation weight 1 blends the
                // root toward targetRotation from the current normalized time until 0.9 of the
                // state.
                animator.MatchTarget(Vector3.one, targetRotation,
                               AvatarTarget.Root, new MatchTargetWeightMask(Vector3.zero, 1),
                               animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.9f);

            }

	}
	
	void OnGUI()
	{
		if (cargando)
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), splashPreCarga);
	}
	
	/// <summary>
	/// Must be run as a coroutine; it yields once per frame until the asynchronous level load
	/// reports isDone.
	/// </summary>
	public IEnumerator Start(int nivel)
	{
		async = Application.LoadLevelAsync(nivel);
		while (!async.isDone)
		{
			yield return true;
		}
	}
}
