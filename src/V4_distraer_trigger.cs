/*
 * Trigger at a distraction spot. When kirm or suri enters, it hands them its punto_cobertura as
 * the cover to return to, stops their agent and turns them to face the monkey. After 0.1 s it sets
 * the left or right distraction pose and sends ActivaLanzamiento, starting the monkey's delayed
 * throw.
 */
using UnityEngine;
using System.Collections;

public class V4_distraer_trigger : MonoBehaviour {

	protected Animator anim_kirm;
	protected Animator anim_suri;

	float angulo_kirm;
	float angulo_suri;

	public bool distraerIzquierda;
	public bool distraerDerecha;

	public GameObject punto_cobertura;

	public GameObject kirm;
	public Transform kirm_lookat;
	public GameObject suri;
	public Transform suri_lookat;
	public GameObject mono;
	float roto;

	public bool Derecha()
	{
		return distraerDerecha;
	}

	public bool Izquierda()
	{
		return distraerIzquierda;
	}

    IEnumerator saltar() 
    {
        yield return new WaitForSeconds(0.1f);
        // Left wins if both flags are set; with neither set no pose starts, but ActivaLanzamiento
        // is still sent.
        if (distraerIzquierda == true)
        {
            anim_kirm.SetBool("distraer_izquierda", true);
        }
        else if ( distraerDerecha == true)
        {
            anim_kirm.SetBool("distraer_derecha", true);
        }

		mono.SendMessage ("ActivaLanzamiento");
    }

    IEnumerator saltar_suri() 
    {
        yield return new WaitForSeconds(0.1f);
        if (distraerIzquierda == true)
        {
            anim_suri.SetBool("distraer_izquierda", true);
        }
        else if ( distraerDerecha == true)
        {
            anim_suri.SetBool("distraer_derecha", true);
        }
		mono.SendMessage ("ActivaLanzamiento");
    }

	void rotar_kirm(float grados)
	{			
		// roto is the turn from the current facing: to grados, or toward the monkey when grados is 0.
		if (grados > 0)
		{
			// Example: grados 200 with a current y of 150 gives roto 50, and the relative turn
			// below brings the facing to 200.
			roto = grados - kirm.transform.localEulerAngles.y;
		}
		else
		{
			kirm_lookat.LookAt(mono.transform.position);
			roto = kirm_lookat.localEulerAngles.y;
			// Folds the angle into -180..180 so the shorter turn is taken; 270 becomes -90.
			if(roto > 180)
				roto = roto - 360;
			else if (roto < -180)
				roto = roto + 360;
		}		

		// Applied on top of the current rotation, so roto is a relative turn; the pose follows in
		// the coroutine.
		kirm.transform.localRotation  = kirm.transform.localRotation * Quaternion.AngleAxis(roto,Vector3.up);
        StartCoroutine("saltar");
	}

	void rotar_suri(float grados)
	{			
		if (grados > 0)
		{
			roto = grados - suri.transform.localEulerAngles.y;
		}
		else
		{
			suri_lookat.LookAt(mono.transform.position);
			roto = suri_lookat.localEulerAngles.y;
			if(roto > 180)
				roto = roto - 360;
			else if (roto < -180)
				roto = roto + 360;
		}

		
		suri.transform.localRotation  = suri.transform.localRotation * Quaternion.AngleAxis(roto,Vector3.up);
        StartCoroutine("saltar_suri");
	}
	
	void OnTriggerEnter(Collider other) 
	{	
		// Matches by object name, so the characters' colliders must be named exactly kirm and
		// suri.
		if(other.name == "kirm")
		{
			kirm.SendMessage("ActivarPuntoCobertura", punto_cobertura.transform);
			Control_personaje.pararAgente = true;
            // Called with 0, so the character turns to face the monkey.
            rotar_kirm (0);
        }
		if(other.name == "suri")
		{
			suri.SendMessage("ActivarPuntoCobertura", punto_cobertura.transform);
			Control_personaje_suri.pararAgente = true;
			rotar_suri (0);
		}
	}

	// Use this for initialization
	void Start ()
	{
		anim_kirm = kirm.GetComponent<Animator>();
		anim_suri = suri.GetComponent<Animator>();
    }
}
