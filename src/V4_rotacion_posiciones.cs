/*
 * Trigger at a cover position. When kirm or suri enters, it clears their distracting flag, passes
 * on its punto_distraer, resets their running state and turns them to rotacion. It then picks a
 * cover pose from their active cover index, sends DesactivaCoberturaDestino(10) to control and
 * deactivates itself. For suri the sequence is skipped at the object named C_Kirm_0, and at
 * C_Suri_9 SuriEnjaulado is also sent.
 */
using UnityEngine;

public class V4_rotacion_posiciones : MonoBehaviour {

	protected Animator anim_kirm;
	protected Animator anim_suri;
	
	float angulo_kirm;
	float angulo_suri;

	public float rotacion;

	public GameObject punto_distraer;

	public GameObject kirm;
	public Transform kirm_lookat;
	public GameObject suri;
	public Transform suri_lookat;
	public GameObject mono;
	public GameObject control;
	float roto;

	
	void rotar_kirm(float grados)
	{			
		if (grados > 0)
		{
			roto = grados - kirm.transform.localEulerAngles.y;
		}
		else
		{
			kirm_lookat.LookAt(mono.transform.position);
			roto = kirm_lookat.localEulerAngles.y;
			if(roto > 180)
				roto = roto - 360;
			else if (roto < -180)
				roto = roto + 360;
		}		
		
		// Sets the rotation to grados outright, unlike the relative turn in V4_distraer_trigger;
		// roto only updates the field. Angle 100 gives the left pose, 260 the right, 0 the centre;
		// other angles set no pose.
		kirm.transform.localRotation  = Quaternion.AngleAxis(grados,Vector3.up);
		if(grados == 100)
		{
			kirm.SendMessage("Cubrirse01","izq");
		}
		else if(grados == 260)
		{
			kirm.SendMessage("Cubrirse01","der");	
		}
		else if(grados == 0)
		{
			kirm.SendMessage("Cubrirse01","centro");
		}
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
		
		
		suri.transform.localRotation  = Quaternion.AngleAxis(grados,Vector3.up);
		if(grados == 100)
		{
			suri.SendMessage("Cubrirse01","izq");
		}
		else if(grados == 260)
		{
			suri.SendMessage("Cubrirse01","der");
		}
		else if(grados == 0)
		{
			suri.SendMessage("Cubrirse01","centro");
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{	
		if(other.name == "kirm")
		{
			// Ending the distracting state here means the monkey's "nopreparado" check no longer
			// sends DejarDistraer to kirm.
			kirm.SendMessage("EstoyDistrallendo", false);
			if(punto_distraer)
			{
				// Without a point set, kirm keeps the previous distraction point.
				kirm.SendMessage("ActivarPuntoDistraer", punto_distraer.transform);

			}
			anim_kirm.speed = 1;
			// Speed 1 is set first, but MascaraCorrer then sets it to 1.2.
			kirm.SendMessage("MascaraCorrer", false);
			kirm.transform.localRotation = Quaternion.AngleAxis(rotacion,Vector3.up);
			// Poses by cover index: 0, 1, 6 and 8 right; 2, 5 and 9 centre; 3, 4 and 7 left; any
			// other index, such as a negative one, sets none.
			switch (v4_Control_coberturas.cobertura_activa_kirm)
			{
			case 0:
				kirm.SendMessage("Cubrirse01","der");
				break;
			case 1:
				kirm.SendMessage("Cubrirse01","der");
				break;
			case 2:
				kirm.SendMessage("Cubrirse01","centro");
				break;
			case 3:
				kirm.SendMessage("Cubrirse01","izq");
				break;
			case 4:
				kirm.SendMessage("Cubrirse01","izq");
				break;
			case 5:
				kirm.SendMessage("Cubrirse01","centro");
				break;
			case 6:
				kirm.SendMessage("Cubrirse01","der");
				break;
			case 7:
				kirm.SendMessage("Cubrirse01","izq");
				break;
			case 8:
				kirm.SendMessage("Cubrirse01","der");
				break;
			case 9:
				kirm.SendMessage("Cubrirse01","centro");
				break;
			}
			
			control.SendMessage("DesactivaCoberturaDestino", 10);
		
			// Deactivating after the messages makes the trigger fire once; it stays off until
			// something calls SetActive(true) on it.
			gameObject.SetActive(false);
		}
		if(other.name == "suri")
		{
			suri.SendMessage("EstoyDistrallendo", false);
			// At C_Kirm_0 suri only has the distracting flag cleared, and the trigger stays
			// active.
			if(transform.name != "C_Kirm_0")
			{
				if(punto_distraer)
				{
					suri.SendMessage("ActivarPuntoDistraer", punto_distraer.transform);
					
				}
				anim_suri.speed = 1;
				suri.SendMessage("MascaraCorrer", false);
				suri.transform.localRotation = Quaternion.AngleAxis(rotacion,Vector3.up);
				// Suri's mapping differs from kirm's only at index 0, which gives the left pose.
				switch (v4_Control_coberturas.cobertura_activa_suri)
				{
				case 0:
					suri.SendMessage("Cubrirse01","izq");
					break;
				case 1:
					suri.SendMessage("Cubrirse01","der");
					break;
				case 2:
					suri.SendMessage("Cubrirse01","centro");
					break;
				case 3:
					suri.SendMessage("Cubrirse01","izq");
					break;
				case 4:
					suri.SendMessage("Cubrirse01","izq");
					break;
				case 5:
					suri.SendMessage("Cubrirse01","centro");
					break;
				case 6:
					suri.SendMessage("Cubrirse01","der");
					break;
				case 7:
					suri.SendMessage("Cubrirse01","izq");
					break;
				case 8:
					suri.SendMessage("Cubrirse01","der");
					break;
				case 9:
					suri.SendMessage("Cubrirse01","centro");
					break;
				}
				
				control.SendMessage("DesactivaCoberturaDestino", 10);
				
				gameObject.SetActive(false);
			}
			// Checked after the block above, so at C_Suri_9 suri takes cover, the trigger
			// deactivates, and then SuriEnjaulado is sent.
			if(transform.name == "C_Suri_9")
			{
				control.SendMessage("SuriEnjaulado");
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		anim_kirm = kirm.GetComponent<Animator>();
		anim_suri = suri.GetComponent<Animator>();
	}
	}
