/*
 * Number keys 1 to 4 step through a scripted jump by setting static fields on Control_personaje,
 * so every reader of those fields sees the change.
 */
using UnityEngine;

public class cinematica_saltos : MonoBehaviour {
	
	protected Animator animator;
	public Transform salto1_0, salto1_1;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Key 1 switches off the agent and both mouse inputs, then teleports to salto1_1; key 2
		// turns them back on.
		if (Input.GetKeyDown("1"))
		{
			Debug.Log ("sss");
			Control_personaje.desactivarAgente = true;
			Control_personaje.desactivarRaton = true;
			Control_personaje.desactivarRatonSecundario = true;
			transform.position = salto1_1.position;
			
        }
		if (Input.GetKeyDown("2"))
		{
			Control_personaje.desactivarAgente = false;
			Control_personaje.desactivarRaton = false;
			Control_personaje.desactivarRatonSecundario = false;
        }
        if (Input.GetKeyDown("3"))
        {
           // Y is zeroed so the turn target stays level, and the bool marks it as set.
           Control_personaje.posicionGiroLookAt = new Vector3(salto1_1.position.x, 0, salto1_1.position.z);
           Control_personaje.posicionGiroLookAt_bool = true;
        }
		if (Input.GetKeyDown("4"))
        {
           // Key 4 asks for a 180 degree turn in place.
           Control_personaje.giroParadoGrados = 180f;
        }
    
	}
}
