/*
 * Moves a NavMeshAgent to the point that was clicked, while the script turns the transform itself.
 * Each Update computes the heading of the agent's desired velocity relative to the current facing.
 * On the following frame it rotates by that whole angle when the angle exceeds angulo in either
 * direction. Speed goes to the animator's "Velocidad" parameter.
 */
using UnityEngine;

public class ExampleClass : MonoBehaviour {

	public float angulo;
	NavMeshAgent agent;
	Animator anim;
	public float velRotacion;
	public float speed;
	public Vector3 velocity;
	public float angle;
	public Quaternion target_orientacion;
	Vector3 posicionDestino;
	// Use this for initialization
	void Start () 
	
	{
		velRotacion = 100;
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		agent.updateRotation = false;
		Debug.Log(agent.updateRotation);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0)){
			 RaycastHit hit;
            
            Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
            if( Physics.Raycast( ray, out hit) )
            {
                posicionDestino = hit.point;
                agent.SetDestination(hit.point);
            }
		}
		

		// Here the agent moves the transform; the turn below is the script's own.
		agent.updatePosition = true;
		agent.updateRotation = false;

		target_orientacion = Quaternion.Euler(transform.localEulerAngles.x, angle, transform.localEulerAngles.z);
		// angle is computed below, so this uses the previous frame's value. For example, with
		// angulo 10, an angle of 25 turns 25° in one step, while -5 does nothing.
		if(angle > angulo || angle < angulo*-1)
			{


			transform.Rotate(0,angle,0);
			}
		

		speed = agent.desiredVelocity.magnitude;
		velocity = Quaternion.Inverse(transform.rotation) * agent.desiredVelocity;
		angle = Mathf.Atan2(velocity.x, velocity.z) * 180.0f / 3.14159f;
		anim.SetFloat("Velocidad", speed);
	}
}
