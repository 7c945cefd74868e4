/*
 * Runs a staged cover sequence for kirm and suri from two static cover indices. Each frame Update
 * turns on the colliders for the stage both indices share (1 to 3, 4 to 6 or 7 to 8) and starts
 * that stage's one-time camera move. It then turns off the destination cover's collider. Start
 * zeroes the indices, arms the stage flags and records the camera's starting pose and each target
 * rotation. SuriEnjaulado moves the camera to the cage, swaps suri for the caged model and starts
 * fin, which resets the indices, messages mono and then asks kirm to load level 1.
 */
using UnityEngine;
using System.Collections;

public class v4_Control_coberturas : MonoBehaviour {
	public GameObject kirm;
	public GameObject suri;
	public GameObject suri_enjaulado;
	public GameObject mono;
	
	
	public float velocidad_p1 = 5.0f;
	public float velocidad_p2 = 5.0f;
	public float velocidad_p3 = 5.0f;
	
	public GameObject palmera;
	
	public GameObject camara;
	public GameObject camara_p1;
	public GameObject camara_p2;
	public GameObject camara_p3;
	public GameObject camara_jaula;
	public float velocidad_camara_jaula;
	
	private Vector3 camara_inicial_posicion;
	private Vector3 camara_inicial_rotacion;
	private Vector3 camara_p1_rotacion;
	private Vector3 camara_p2_rotacion;
	private Vector3 camara_p3_rotacion;
	private Vector3 camara_jaula_rotacion;
	
	public Transform Cobertura_0;
	public Transform Cobertura_0_suri;
	public Transform Cobertura_1;
	public Transform Cobertura_1_b;
	public Transform Cobertura_2;
	public Transform Cobertura_3;
	public Transform Cobertura_4;
	public Transform Cobertura_5_b;
	public Transform Cobertura_6;
	public Transform Cobertura_7_c;
	public Transform Cobertura_8_b;
	public Transform Cobertura_9;
	public Transform Cobertura_9_b;
	
	private Transform cobertura_destino;
	
	/// <summary>
	/// Update reads these every frame, and 0 means no cover yet; Start and fin both reset them to
	/// 0.
	/// </summary>
	public static int cobertura_activa_kirm;
	public static int cobertura_activa_suri;
	
	/// <summary>
	/// Each stage flag lets its camera move start only once. Start sets all of them to true, and
	/// each move clears its own flag for good. animacion_0 is never read.
	/// </summary>
	private bool animacion_0 = false;
	private bool animacion_1 = false;
	private bool animacion_2 = false;
	private bool animacion_3 = false;

	// Use this for initialization
	void Start () {
		cobertura_activa_kirm = 0;
		cobertura_activa_suri = 0;
		
		// cobertura_destino must be set before the first Update, which disables its collider every
		// frame.
		cobertura_destino = Cobertura_0;
		
		suri_enjaulado.SetActive(false);
		
		animacion_0 = true;
		animacion_1 = true;
		animacion_2 = true;
		animacion_3 = true;
		
		Cobertura_0.collider.enabled = false;
		Cobertura_0_suri.collider.enabled = false;
		Cobertura_1_b.collider.enabled = true;
		Cobertura_2.collider.enabled = true;
		Cobertura_3.collider.enabled = true;
		Cobertura_4.collider.enabled = false;
		Cobertura_5_b.collider.enabled = false;
		Cobertura_6.collider.enabled = false;
		Cobertura_7_c.collider.enabled = false;
		Cobertura_8_b.collider.enabled = false;
		Cobertura_9.collider.enabled = false;
		Cobertura_9_b.collider.enabled = false;
		
		// Rotations are stored as local Euler angles, the form later passed to iTween.RotateTo.
		// Target positions are instead read live from camara_p1 to camara_p3 when each move
		// starts.
		camara_inicial_posicion 		= camara.transform.position;
		camara_inicial_rotacion 		= new Vector3(camara.transform.localEulerAngles.x, camara.transform.localEulerAngles.y, camara.transform.localEulerAngles.z);
		camara_p1_rotacion 	= new Vector3(camara_p1.transform.localEulerAngles.x, camara_p1.transform.localEulerAngles.y, camara_p1.transform.localEulerAngles.z);
		camara_p2_rotacion 	= new Vector3(camara_p2.transform.localEulerAngles.x, camara_p2.transform.localEulerAngles.y, camara_p2.transform.localEulerAngles.z);
		camara_p3_rotacion 	= new Vector3(camara_p3.transform.localEulerAngles.x, camara_p3.transform.localEulerAngles.y, camara_p3.transform.localEulerAngles.z);
		camara_jaula_rotacion 	= new Vector3(camara_jaula.transform.localEulerAngles.x, camara_jaula.transform.localEulerAngles.y, camara_jaula.transform.localEulerAngles.z);
	}
	
	/// <summary>
	/// Turns every cover off, starts the camera's return a second later and, one more second on,
	/// re-enables the starting set (1_b, 2 and 3). Nothing starts this coroutine.
	/// </summary>
	IEnumerator animacion0() {
		Cobertura_0.collider.enabled = false;
		Cobertura_0_suri.collider.enabled = false;
		Cobertura_1.collider.enabled = false;
		Cobertura_1_b.collider.enabled = false;
		Cobertura_2.collider.enabled = false;
		Cobertura_3.collider.enabled = false;
		Cobertura_4.collider.enabled = false;
		Cobertura_5_b.collider.enabled = false;
		Cobertura_6.collider.enabled = false;
		Cobertura_7_c.collider.enabled = false;
		Cobertura_8_b.collider.enabled = false;
		Cobertura_9.collider.enabled = false;
		Cobertura_9_b.collider.enabled = false;
		
		yield return new WaitForSeconds (1);

		iTween.MoveTo(camara,camara_inicial_posicion,velocidad_p1);
		iTween.RotateTo(camara,iTween.Hash("rotation",camara_inicial_rotacion,"easetype",iTween.EaseType.easeInOutCirc,"time",velocidad_p1));
		
		yield return new WaitForSeconds (1);
		
		Cobertura_1_b.collider.enabled = true;
		Cobertura_2.collider.enabled = true;
		Cobertura_3.collider.enabled = true;

	}
	
	/// <summary>
	/// Update starts this every frame while the camera is away from camara_p1. The flag lets only
	/// the first run move the camera and later runs end at once, so the move happens once for the
	/// life of this component.
	/// </summary>
	IEnumerator animacion1() {
		if (animacion_1) {
		animacion_1 = false;
		yield return new WaitForSeconds (1);
		iTween.MoveTo(camara,camara_p1.transform.position,velocidad_p1);
		iTween.RotateTo(camara,iTween.Hash("rotation",camara_p1_rotacion,"easetype",iTween.EaseType.easeInOutCirc,"time",velocidad_p1));
		yield return new WaitForSeconds (1);
		}
	}
	
	/// <summary>
	/// Same one-time pattern as animacion1, for stage two and camara_p2.
	/// </summary>
	IEnumerator animacion2() {
		if (animacion_2) {
		animacion_2 = false;
		yield return new WaitForSeconds (1);
		iTween.MoveTo(camara,camara_p2.transform.position,velocidad_p2);
		iTween.RotateTo(camara,iTween.Hash("rotation",camara_p2_rotacion,"easetype",iTween.EaseType.easeInOutCirc,"time",velocidad_p2));
		yield return new WaitForSeconds (1);
		}
	}
	
	IEnumerator animacion3() {
		if (animacion_3) {
		animacion_3 = false;
		yield return new WaitForSeconds (1);
		iTween.MoveTo(camara,camara_p3.transform.position,velocidad_p3);
		iTween.RotateTo(camara,iTween.Hash("rotation",camara_p3_rotacion,"easetype",iTween.EaseType.easeInOutCirc,"time",velocidad_p3));
		yield return new WaitForSeconds (1);
		}
	}
	
	
	/// <summary>
	/// Zeroing the indices first makes Update fall back to the stage-one cover set while the ending
	/// plays out.
	/// </summary>
	IEnumerator fin () {		
		cobertura_activa_kirm = 0;
		cobertura_activa_suri = 0;
		
		yield return new WaitForSeconds (1);
		mono.SendMessage("MonoCabron");
		yield return new WaitForSeconds (3);
		// Set before the level load, so the next visit to this level plays the full intro.
		estadisticas.V4_intro = true;
		kirm.SendMessage("LoadLevel",1);
	}
	
	
	/// <summary>
	/// Maps a cover number to the cover whose collider Update keeps off. 10 maps back to
	/// Cobertura_0, and 9 or any other number leaves the previous destination in place.
	/// </summary>
	void DesactivaCoberturaDestino (int cober) {
		switch (cober) 
		{
			case 0:
				cobertura_destino = Cobertura_0;
				break;
			case 1:
				cobertura_destino = Cobertura_1_b;
				break;
			case 2:
				cobertura_destino = Cobertura_2;
				break;
			case 3:
				cobertura_destino = Cobertura_3;
				break;
			case 4:
				cobertura_destino = Cobertura_4;
				break;
			case 5:
				cobertura_destino = Cobertura_5_b;
				break;
			case 6:
				cobertura_destino = Cobertura_6;
				break;
			case 7:
				cobertura_destino = Cobertura_7_c;
				break;
			case 8:
				cobertura_destino = Cobertura_8_b;
				break;
			case 10:
				cobertura_destino = Cobertura_0;
				break;
		}
	}
	
	/// <summary>
	/// Clears all thirteen colliders first, so only the stage's listed set is on afterwards, and a
	/// stage other than 1 to 3 leaves every cover off. The sets overlap: 4, 5_b and 6 are in stages
	/// one and two, and 7_c and 8_b are in stages two and three.
	/// </summary>
	void ActivaHotSpot (int fase) {
		Cobertura_0.collider.enabled = false;
		Cobertura_0_suri.collider.enabled = false;
		Cobertura_1.collider.enabled = false;
		Cobertura_1_b.collider.enabled = false;
		Cobertura_2.collider.enabled = false;
		Cobertura_3.collider.enabled = false;
		Cobertura_4.collider.enabled = false;
		Cobertura_5_b.collider.enabled = false;
		Cobertura_6.collider.enabled = false;
		Cobertura_7_c.collider.enabled = false;
		Cobertura_8_b.collider.enabled = false;
		Cobertura_9.collider.enabled = false;
		Cobertura_9_b.collider.enabled = false;
		
		if (fase == 1) {
			Cobertura_1_b.collider.enabled = true;
			Cobertura_2.collider.enabled = true;
			Cobertura_3.collider.enabled = true;
			Cobertura_4.collider.enabled = true;
			Cobertura_5_b.collider.enabled = true;
			Cobertura_6.collider.enabled = true;
		}
		
		if (fase == 2) {
			Cobertura_4.collider.enabled = true;
			Cobertura_5_b.collider.enabled = true;
			Cobertura_6.collider.enabled = true;
			Cobertura_7_c.collider.enabled = true;
			Cobertura_8_b.collider.enabled = true;	
		}
		
		
		if (fase == 3) {
			Cobertura_7_c.collider.enabled = true;
			Cobertura_8_b.collider.enabled = true;
			Cobertura_9.collider.enabled = true;
			Cobertura_9_b.collider.enabled = true;
		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// Either index still at 0 selects stage one. This runs before the paired checks, so a
		// later matching check can replace it in the same frame.
		if (cobertura_activa_kirm == 0 || cobertura_activa_suri == 0) {
			ActivaHotSpot(1);
		}
		
		// A stage only applies when both characters are in its range. Example: kirm at 5 and suri
		// at 2 match no pair and neither is 0, so no set is applied and the colliders keep what
		// the previous frame left on.
		if( (cobertura_activa_kirm == 1) || (cobertura_activa_kirm == 2) || (cobertura_activa_kirm == 3) ) {
			if( (cobertura_activa_suri == 1) || (cobertura_activa_suri == 2) || (cobertura_activa_suri == 3) ) {
				ActivaHotSpot(1);			
					
				// Unity's Vector3 inequality is approximate, so tiny differences after the tween
				// do not count as away.
				if(camara.transform.position != camara_p1.transform.position) {
					StartCoroutine("animacion1");
				}
			}
		}
		
		if( (cobertura_activa_kirm == 4) || (cobertura_activa_kirm == 5) || (cobertura_activa_kirm == 6) ) {
					if( (cobertura_activa_suri == 4)   || (cobertura_activa_suri == 5)   || (cobertura_activa_suri == 6)) {
				ActivaHotSpot(2);
					
				if(camara.transform.position != camara_p2.transform.position) {
					StartCoroutine("animacion2");
				}
			}
		}
		
		
		if( (cobertura_activa_kirm == 7) || (cobertura_activa_kirm == 8) ) {
			if( (cobertura_activa_suri == 7)|| (cobertura_activa_suri == 8)  ) {
				ActivaHotSpot(3);
				
				if(camara.transform.position != camara_p3.transform.position) {
					StartCoroutine("animacion3");
				}
			}
		}
		
		
		
		// Runs last, so the destination cover's collider ends each frame off even when the stage
		// set just turned it on.
		cobertura_destino.collider.enabled = false;

		
	}


	/// <summary>
	/// The suri.activeSelf check makes the swap and fin happen only on the first call, since suri
	/// is deactivated inside it. The camera tween still runs on every call.
	/// </summary>
	void SuriEnjaulado () {
		iTween.MoveTo(camara,camara_jaula.transform.position,velocidad_camara_jaula);
		iTween.RotateTo(camara,iTween.Hash("rotation",camara_jaula_rotacion,"easetype",iTween.EaseType.linear,"time",velocidad_camara_jaula));
		if (suri.activeSelf) {
			suri.SetActive(false);
			suri_enjaulado.SetActive(true);
			palmera.animation.Play();
			StartCoroutine ("fin");
		}
	}


}
