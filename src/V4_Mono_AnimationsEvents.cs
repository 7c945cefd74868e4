/*
 * Drives the monkey that throws coconuts at kirm and suri. Animation events call disparador with
 * an action string, which forwards throwing and catching to the Lanzacocos object by SendMessage,
 * turns the monkey, and switches the preparado flag on and off. While preparado is on, Update
 * keeps the click collider in step and checks both characters' cover indices in
 * v4_Control_coberturas. A negative index makes it aim V4_lanzacoco.target at that character and
 * throw; otherwise the throw waits for Lanzamiento's delayed check. A Fire1 or Fire2 click while
 * ready starts that character's distraction and records its cover, which disparador("nopreparado")
 * later uses to turn the monkey and end the distraction.
 */
using UnityEngine;
using System.Collections;

public class V4_Mono_AnimationsEvents : MonoBehaviour {

	protected Animator anim;

	public Transform Lanzacocos;
	public Transform coco_enMano;
	public GameObject kirm;
	public GameObject kirm_target;
	public GameObject suri;
	public GameObject suri_target;

	public GameObject cobertura_0;
	public GameObject cobertura_1;
	public GameObject cobertura_2;
	public GameObject cobertura_3;
	public GameObject cobertura_4;
	public GameObject cobertura_5;
	public GameObject cobertura_6;
	public GameObject cobertura_7;
	public GameObject cobertura_8;
	public GameObject cobertura_9;

	public float rotacion_0 = 180;
	public float rotacion_1 = 160;
	public float rotacion_2 = 180;
	public float rotacion_3 = 200;
	public float rotacion_4 = 200;
	public float rotacion_5 = 180;
	public float rotacion_6 = 160;
	public float rotacion_7 = 200;
	public float rotacion_8 = 160;
	public float rotacion_9 = 180;


	public AudioClip AudioRisa;
	public AudioClip AudioGrito;
	public AudioClip AudioZumbido;
	public AudioClip[] gritos_lanzacoco;

	protected V4_animationEvents_kirm kirm_eventos;
	protected V4_animationEvents_suri suri_eventos;

	/// <summary>
	/// preparado holds from the "preparado" event until "lanzar" or "nopreparado"; while it is true
	/// Update re-aims each frame and the monkey can be clicked.
	/// </summary>
	bool preparado;
	bool lanzarAcobertura;

	/// <summary>
	/// distraedor and coberturaDistraedor record which character clicked and its cover index at
	/// that moment; disparador reads both to pick its turn and end the distraction.
	/// </summary>
	GameObject distraedor;
	int coberturaDistraedor;
	bool distrayendo;
	bool monoCabron;

	float rotacionLanzamiento;

	void Start()
	{
		// Components are cached from kirm and suri, so both objects must carry their event scripts
		// before this runs.
		anim = GetComponent<Animator>();
		kirm_eventos = kirm.GetComponent<V4_animationEvents_kirm>();
		suri_eventos = suri.GetComponent<V4_animationEvents_suri>();
		coco_enMano.renderer.enabled =true;
		anim.SetBool ("burla",false);
		preparado = false;
		lanzarAcobertura = false;
		distrayendo = false;
		monoCabron = false;
		gameObject.GetComponent<AudioSource>().clip = AudioGrito;
	}

	IEnumerator SonidosLanzacoco()
	{
		// The int overload of Random.Range excludes 7, so indices run 0 to 6 and the array needs
		// at least seven clips.
		gameObject.GetComponent<AudioSource>().clip = gritos_lanzacoco[Random.Range(0, 7)];
		gameObject.GetComponent<AudioSource>().pitch = 1;
		gameObject.GetComponent<AudioSource>().Play();
		// Waits the shout's full length at pitch 1 before swapping in the buzz.
		yield return new WaitForSeconds(gameObject.GetComponent<AudioSource>().clip.length);
		gameObject.GetComponent<AudioSource>().clip = AudioZumbido;

		// A pitch between 0.9 and 1.1 varies each buzz; the next shout and RetardoRisaMonoCabron's
		// laugh play at 1 again.
		float pich_random = Random.Range(0.9f, 1.1f);
		gameObject.GetComponent<AudioSource>().pitch = pich_random;

		gameObject.GetComponent<AudioSource>().Play();
	}

	public void disparador(string accion) //"lanzar" llama al mono de Lanzacoco
	{
		// Picks the "nopreparado" turn from the cover the distracting character left. Before any
		// click the index is 0, giving rotacion_0 = 180; kirm clicking from cover 7 gives 200.
		// Values outside 0–9 keep the previous rotacionLanzamiento.
		switch(coberturaDistraedor)
		{
			case 0:
				rotacionLanzamiento = rotacion_0;
				break;
			case 1:
				rotacionLanzamiento = rotacion_1;
				break;
			case 2:
				rotacionLanzamiento = rotacion_2;
				break;
			case 3:
				rotacionLanzamiento = rotacion_3;
				break;
			case 4:
				rotacionLanzamiento = rotacion_4;
				break;
			case 5:
				rotacionLanzamiento = rotacion_5;
				break;
			case 6:
				rotacionLanzamiento = rotacion_6;
				break;
			case 7:
				rotacionLanzamiento = rotacion_7;
				break;
			case 8:
				rotacionLanzamiento = rotacion_8;
				break;
			case 9:
				rotacionLanzamiento = rotacion_9;
				break;
		}

		// Once kirm reports death, every action is ignored; suri's state is not checked here.
		if (!kirm_eventos.estoyMuerto ()){
			switch (accion)
			{
			case "lanzar": 
				// Clearing preparado makes Update disable the collider and stop re-aiming from the
				// next frame.
				preparado = false;
				Lanzacocos.SendMessage ("LanzarCoco");
				StartCoroutine ("SonidosLanzacoco");
				break;
			case "coger":
				Lanzacocos.SendMessage("CogerCoco");
				transform.localRotation  = Quaternion.AngleAxis(180, Vector3.up); 
				break;
			case "preparado":
				// While a distraction runs the monkey does not become ready again, so it cannot be
				// clicked a second time.
				if(!distrayendo)
				preparado = true; 
				break;
			case "nopreparado":
				transform.localRotation  = Quaternion.AngleAxis(rotacionLanzamiento, Vector3.up);
			
				// The distraction ends only if the recorded character still reports distracting;
				// distraedor itself is never cleared.
				if(distraedor == kirm && kirm_eventos.EstoyDistrallendoSiNo())
				{
					kirm.SendMessage("DejarDistraer");
					distrayendo = false;
				}
				else if(distraedor == suri && suri_eventos.EstoyDistrallendoSiNo())
				{
					suri.SendMessage("DejarDistraer");
					distrayendo = false;
				}

				preparado = false; 
				break;
			case "saltar":
				// The shout clip is only loaded here, not played.
				gameObject.GetComponent<AudioSource>().clip = AudioGrito;
				anim.SetTrigger("saltar");
				break;
			}
		}
	}

	IEnumerator Lanzamiento()
	{
		float tiempo = Random.Range (1.5f,3.5f);
		yield return new WaitForSeconds(tiempo);
		// Throws only if, on the last ready frame, Update found neither cover index negative.
		if (lanzarAcobertura) 
			anim.SetBool("lanzar", true);
	}

	void ActivaLanzamiento()
	{
		// Reached by SendMessage from V4_distraer_trigger after a character's distraction jump, so
		// the throw follows a random 1.5–3.5 s delay.
		StartCoroutine("Lanzamiento");
	}

	IEnumerator RetardoRisaMonoCabron() 
	{
		yield return new WaitForSeconds(0.3f);
		gameObject.GetComponent<AudioSource> ().clip = AudioRisa; 
		gameObject.GetComponent<AudioSource>().pitch = 1;                            //PITCH DE VOLVER
		gameObject.GetComponent<AudioSource>().Play();
	}

	void MonoCabron()
	{
		// Nothing here resets the flag, so the taunt, the 180-degree turn and the laugh 0.3 s
		// later happen once per component lifetime.
		if(!monoCabron)
		{
			monoCabron = true;
			transform.localRotation  = Quaternion.AngleAxis(180, Vector3.up);
			coco_enMano.renderer.enabled =true;
			anim.SetTrigger ("burla_trigg");
			StartCoroutine ("RetardoRisaMonoCabron"); 
		}
	}

	void OnMouseOver()
	{
		// Fire1 belongs to kirm and Fire2 to suri; when both fire in the same frame, only kirm goes.
		if (Input.GetButtonDown("Fire1") && preparado) // Activa el mono si esa el jugador 1
		{
			// Marks the character as distracting before sending Distraer, and stores its cover
			// index for disparador's return turn.
			kirm.SendMessage("EstoyDistrallendo", true);
			distrayendo = true;
			distraedor = kirm;
			coberturaDistraedor = v4_Control_coberturas.cobertura_activa_kirm;
			kirm.SendMessage("Distraer");
		}
		else if (Input.GetButtonDown("Fire2") && preparado) // Activa el mono si esa el jugador 2
		{
			suri.SendMessage("EstoyDistrallendo", true);
			distrayendo = true;
			distraedor = suri;
			coberturaDistraedor = v4_Control_coberturas.cobertura_activa_suri;
			suri.SendMessage("Distraer");
		}
	}

	void lanzoCoco()
	{
		// Starts the throw without touching V4_lanzacoco.target, so it goes to whatever target was
		// last set.
		anim.SetBool("lanzar",true);

	}

	void Update()
	{
		if(preparado)
		{
			// Ready and not distracting enables the collider; not ready disables it every frame;
			// ready but distracting leaves it as it was.
			if(!distrayendo)
			transform.collider.enabled = true;

			// Kirm is checked first, so if both indices are negative the coconut targets kirm;
			// "lanzar" is set on every ready frame until the "lanzar" event clears preparado.
			if(v4_Control_coberturas.cobertura_activa_kirm < 0)
			{
				lanzarAcobertura = false;
				V4_lanzacoco.target =  kirm_target;
				anim.SetBool("lanzar", true);
			}
			else if(v4_Control_coberturas.cobertura_activa_suri < 0)
			{
				lanzarAcobertura = false;
				V4_lanzacoco.target =  suri_target;
				anim.SetBool("lanzar", true);
			}
			else
			{
				lanzarAcobertura = true;
			}
		}
		else
			transform.collider.enabled = false;
	}
}
