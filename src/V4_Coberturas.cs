/*
 * Makes a cover spot clickable. Its number is the last character of the object's name. A left
 * click sends kirm there and a right click sends suri, ignored during cinematic mode or while that
 * character's distraction check returns true. A spot already held by the other character instead
 * shows a warning line and plays voice 1. Destinations are passed on as screen points through
 * V4_Control_rutas.
 */
using UnityEngine;

public class V4_Coberturas : MonoBehaviour {

	public Transform kirm        = null;
	public Transform posicion_kirm    = null;
	public Transform suri        = null;
	public Transform posicion_suri    = null;
	public GameObject cinematicas      = null;
	public GameObject coberturas_control = null;
	/// <summary>
	/// Parsed in Awake from the name's final character, so "cobertura_9" gives 9. A name ending in
	/// a non-digit leaves 0, because TryParse writes 0 on failure.
	/// </summary>
	private int numero = 0;
	private V4_animationEvents_kirm kirm_eventos = null;
	private V4_animationEvents_suri suri_eventos = null;

	// Use this for initialization
	void Awake () 
	{
		string tmpNumero = "" + transform.name[transform.name.Length - 1];
		int.TryParse(tmpNumero,out numero);
	}
	void Start()
	{
		kirm_eventos = kirm.GetComponent<V4_animationEvents_kirm>();
		suri_eventos = suri.GetComponent<V4_animationEvents_suri>();

		// Every spot except cobertura_9 reuses kirm's standing point for suri; only cobertura_9
		// keeps a separate one.
		if(transform.name != "cobertura_9") 
			posicion_suri = posicion_kirm;
	}
	
	void OnMouseOver() 
	{
		if (Input.GetButtonDown("Fire1") && !Control_personaje.modo_cinematica && !kirm_eventos.EstoyDistrallendoSiNo()) 
		{
			// kirm may move here only when neither character is recorded in this cover. If kirm
			// himself already holds it, neither branch runs and the click does nothing.
			if(v4_Control_coberturas.cobertura_activa_kirm != numero && v4_Control_coberturas.cobertura_activa_suri != numero)
			{
				coberturas_control.SendMessage("DesactivaCoberturaDestino",numero);
				kirm_eventos.EstoyDistrallendo(false);
				kirm.SendMessage("SalirCubrirse01");
				kirm.SendMessage("MascaraCorrer",true);

				Control_personaje.desactivarRaton   = true;
				Control_personaje.mostrarDestino    = false;

				posicion_kirm.gameObject.SetActive(true);
				V4_Control_rutas.destino_kirm = Camera.main.WorldToScreenPoint(posicion_kirm.position);
			}else if(v4_Control_coberturas.cobertura_activa_suri == numero)
			{
				suri.SendMessage("particulas_admiracion");
				V4_Cinematicas_Textos.texto_estrella = "There is room only for one of you!";
				cinematicas.SendMessage("HokuDialogos",1);
			}
		}else if(Input.GetButtonDown("Fire2") && !Control_personaje.modo_cinematica && !suri_eventos.EstoyDistrallendoSiNo()) 
		{
			// For suri, cover 9 skips the occupancy check, since it is the one spot with its own
			// position for suri.
			if((v4_Control_coberturas.cobertura_activa_kirm != numero && v4_Control_coberturas.cobertura_activa_suri != numero) || numero == 9)
			{
				coberturas_control.SendMessage("DesactivaCoberturaDestino",numero);
				suri_eventos.EstoyDistrallendo(false);
				suri.SendMessage("SalirCubrirse01");
				suri.SendMessage("MascaraCorrer",true);
				
				Control_personaje_suri.desactivarRatonSecundario = true;
				Control_personaje_suri.mostrarDestino           = false;
				
				posicion_suri.gameObject.SetActive(true);
				V4_Control_rutas.destino_suri = Camera.main.WorldToScreenPoint(posicion_suri.position);
			}else if(v4_Control_coberturas.cobertura_activa_kirm == numero)
			{
				kirm.SendMessage("particulas_admiracion");
				V4_Cinematicas_Textos.texto_estrella = "There is room only for one of you!";
				cinematicas.SendMessage("HokuDialogos",1);
			}
		}
	}
}
