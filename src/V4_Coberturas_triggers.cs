/*
 * Trigger volume that records in v4_Control_coberturas which cover number each character is
 * standing in. The number comes from the object name C_1 to C_9, any other name gives 0, and
 * leaving the volume sets -1.
 */
using UnityEngine;

public class V4_Coberturas_triggers : MonoBehaviour {

	private int numero = 0;

	// Use this for initialization
	void Start () 
	{
		switch(transform.name)
		{
			case "C_1": numero = 1;
				break;
			case "C_2": numero = 2;
				break;
			case "C_3": numero = 3;
				break;
			case "C_4": numero = 4;
				break;
			case "C_5": numero = 5;
				break;
			case "C_6": numero = 6;
				break;
			case "C_7": numero = 7;
				break;
			case "C_8": numero = 8;
				break;
			case "C_9": numero = 9;
				break;
			default: numero = 0;
				break;
		}
	}

	/// <summary>
	/// Turns the collider off, which stops all later enter, stay and exit callbacks from this
	/// volume.
	/// </summary>
	void desactivar_triggers()
	{
		transform.collider.enabled = false;
	}

	void OnTriggerEnter (Collider other) 
	{ 
		if(other.name == "kirm")
		{
			v4_Control_coberturas.cobertura_activa_kirm = numero;
		}
		if(other.name == "suri")
		{
			v4_Control_coberturas.cobertura_activa_suri = numero;
		}
	}

	/// <summary>
	/// Re-applies the number on every stay while cobertura_activa_kirm is nonzero. When it is 0,
	/// the check is on kirm's value even for suri, so neither value is refreshed here.
	/// </summary>
	void OnTriggerStay (Collider other) 
	{ 
		if(v4_Control_coberturas.cobertura_activa_kirm != 0) // No se ha escondido
		{
			if(other.name == "kirm")
			{
				v4_Control_coberturas.cobertura_activa_kirm = numero;
			}
			if(other.name == "suri")
			{
				v4_Control_coberturas.cobertura_activa_suri = numero;
			}
		}
	}

	void OnTriggerExit (Collider other) 
	{ 
		if(other.name == "kirm")
		{
			v4_Control_coberturas.cobertura_activa_kirm = -1;
		}
		if(other.name == "suri")
		{
			v4_Control_coberturas.cobertura_activa_suri = -1;
		}
	}
}
