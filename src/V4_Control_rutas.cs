/*
 * Passes destination requests to the characters. Other scripts write screen points into
 * destino_kirm and destino_suri, and Update forwards each one once to its character's
 * posicionarAgente. Start turns off mouse input and destination markers for both characters.
 */
using UnityEngine;

public class V4_Control_rutas : MonoBehaviour
{
	public static Vector3 destino_kirm = new Vector3(0,0,0);
	public static Vector3 destino_suri = new Vector3(0,0,0);

	private bool activo = false;

	/// <summary>
	/// Pauses or resumes forwarding; while it is off, requests stay stored and are sent once it is
	/// back on.
	/// </summary>
	private void Activar(bool estaActivo)
	{
		activo = estaActivo;
	}

	void Start ()
	{
		activo = true;
		Control_personaje.mostrarDestino = false;
		Control_personaje.desactivarRaton = true;
		Control_personaje.desactivarRatonSecundario = true;

		Control_personaje_suri.mostrarDestino = false;
		Control_personaje_suri.desactivarRaton = true;
		Control_personaje_suri.desactivarRatonSecundario = true;
	}


	void Update () 
	{
		// A zero vector means "no request", so after forwarding a value it is reset to zero, and a
		// request exactly at (0,0,0) looks the same as none.
		if(destino_kirm != new Vector3(0,0,0) && activo)
		{ 
			Control_personaje.posicionarAgente = destino_kirm;
			destino_kirm = new Vector3(0,0,0);
		}
		
		if(destino_suri != new Vector3(0,0,0) && activo)
		{
			Control_personaje_suri.posicionarAgente = destino_suri;
			destino_suri = new Vector3(0,0,0);
		}
	}
}
