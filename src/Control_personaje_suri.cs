/*
 * Moves a character on a NavMeshAgent whose velocity and facing come from the Animator's root
 * motion. Each frame Update handles stop and disable requests first, then casts any pending screen
 * point onto the floor, then feeds the agent's desired velocity to Locomotion_pruebas as a speed
 * and an angle.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Moves suri with her NavMeshAgent. The V4 scripts drive her through the static requests, which
/// Update consumes as kirm's Control_personaje does: posicionarAgente is a screen point that is
/// cast onto the floor once and becomes the agent's destination.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(Animator))]
public class Control_personaje_suri : MonoBehaviour {

	protected NavMeshAgent agent;
	protected Animator animator;
	protected Locomotion_pruebas locomotion;
	public CharacterController caracter;

	public GameObject particle;

	public static bool mostrarDestino = true;

	public static bool pararAgente = false;
	public static bool desactivarAgente = false;
	public static bool desactivarRaton = false;
	public static bool desactivarRatonSecundario = false;

	public static Vector3 posicionarAgente = new Vector3(0,0,0);
	public static float agente_velocidad = 3;

	// modificadores para correr y andar
	public float modificadorVelocidad = 10;

	void Awake()
	{
		// Statics keep their value across scene loads, so a disable request left over from before
		// would otherwise keep the agent off.
		desactivarAgente = false;
	}

	void Start()
	{
		caracter = GetComponent<CharacterController>();

		agent = GetComponent<NavMeshAgent>();
		agente_velocidad = 3;
		agent.updateRotation = false;
		agent.speed = agente_velocidad;
		agent.stoppingDistance = 0.1f;

		animator = GetComponent<Animator>();
		locomotion = new Locomotion_pruebas(animator);
	}

	public void characterRadio(float radio)
	{
		caracter.radius = radio;
	}

	void SetDestination()
	{
		Ray camRay = Camera.main.ScreenPointToRay(posicionarAgente);
		RaycastHit floorHit = new RaycastHit();

		// If the ray hits nothing, the destination is unchanged. The marker appears only when
		// particle is set, and it destroys itself after 0.7 s.
		if (Physics.Raycast(camRay, out floorHit))
		{
			if(mostrarDestino && particle != null)
			{
				Destroy(Instantiate(particle, floorHit.point, new Quaternion()), 0.7f);
			}
			agent.destination = floorHit.point;
		}
	}

	void SetupAgentLocomotion()
	{
		agent.updateRotation = false;
		agent.speed = agente_velocidad;

		// While a path is pending, remainingDistance still describes the old path. Arrival within
		// the 0.1 stopping distance sends zero speed and angle.
		if (!agent.pathPending && agent.remainingDistance <= agent.stoppingDistance)
		{
			locomotion.Do(0, 0);
		}
		else
		{
			float speed = agent.desiredVelocity.magnitude;
			Vector3 velocity = Quaternion.Inverse(transform.rotation) * agent.desiredVelocity;
			// Atan2(x, z) of the local velocity gives degrees from forward: (1,0,0) gives 90.
			float angle = Mathf.Atan2(velocity.x, velocity.z) * 180.0f / 3.14159f;

			locomotion.Do(speed, angle);
		}
	}

	/// <summary>
	/// A delta of 0.03 over 0.02 s is 1.5, and times the default 10 that is 15.
	/// </summary>
	void OnAnimatorMove()
	{
		// Recibe los deltas de la animacion y los aplica en el agente
		agent.velocity = (animator.deltaPosition / Time.deltaTime)*modificadorVelocidad;
		transform.rotation = animator.rootRotation;
	}

	public void DesactivarAgente()
	{
		animator.SetFloat("Speed", 0f);
		animator.SetFloat("AngularSpeed", 0f);
		agent.enabled = false;
	}

	public void PararAgente()
	{
		agent.destination = transform.position;
		DesactivarAgente();
		pararAgente = false;
	}

	void Update()
	{
		if(pararAgente)
		{
			PararAgente();
		}
		if(desactivarAgente)
		{
			DesactivarAgente();
		}
		// Because the agent is re-enabled here, a direct DesactivarAgente call lasts one frame
		// unless the flag stays true.
		if(!desactivarAgente)
		{
			agent.enabled = true;
		}

		if(agent.enabled)
		{
			// A zero vector means no request. The request waits while the agent is disabled.
			if(posicionarAgente != new Vector3(0,0,0))
			{
				SetDestination();
				posicionarAgente = new Vector3(0,0,0);
			}
			SetupAgentLocomotion();
		}
	}
}
