/*
 * Receives animation events and messages for suri, matching the kirm script: cover poses,
 * distraction runs, death and restart, queried by the monkey through estoyMuerto and
 * EstoyDistrallendoSiNo. Its route goes to V4_Control_rutas.destino_suri and its agent speed to
 * Control_personaje_suri. Death shows no stars and sends the cinematic after 2.14 s, then requests
 * the reload two seconds later. DejarDistraer sets speed on Control_personaje_suri but writes the
 * mouse and destination-marker flags of Control_personaje.
 */
using UnityEngine;
using System.Collections;

public class V4_animationEvents_suri : MonoBehaviour {

    public GameObject dontDestroy;
    public GameObject cinematicas;
	public GameObject mono;
    public Transform suri_admiracion;
    protected NavMeshAgent agent;
    protected Animator anim;
    public GameObject kirm;
    public Transform posicionInicial;
    public Transform posicionInicial_kirm; 
    public float[] rotaciones;
    public Transform punto_cobertura;
	public Transform punto_distraer;
    /// <summary>
    /// Set by Morir and cleared only in Start, so it stays true until the scene reloads.
    /// </summary>
    private bool muerto;
    private bool distrallendo;

	// Use this for initialization
	void Start () 
	{
        distrallendo = false;
        muerto = false;
		anim = GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent>();	
		Control_personaje.desactivarRaton = false;
	}
    public void EstoyDistrallendo(bool siNo)
    {
        distrallendo = siNo;
    }
    public bool EstoyDistrallendoSiNo()
    {
        return distrallendo;
    }
	void rotacionCubrirse() 
	{
		// Uses suri's cover index; rotaciones needs an entry for each index in use.
		transform.localRotation  = Quaternion.AngleAxis(rotaciones[v4_Control_coberturas.cobertura_activa_suri], Vector3.up);
	}

    IEnumerator revivir()
    {
        // The two waits add up to 2.14 s before the cinematic; the reload requests follow two
        // seconds after it.
        yield return new WaitForSeconds(0.14f);
        yield return new WaitForSeconds(2);
        cinematicas.SendMessage("_muerte");  
        yield return new WaitForSeconds(2);
        estadisticas.V4_intro = false;
        DontDestroyOnLoad(dontDestroy);
        SendMessage("FaseFinalizada", false);
        SendMessage("LoadLevel", Application.loadedLevel);
    }
	void Morir()
	{
        muerto = true;
        v4_Control_coberturas.cobertura_activa_kirm = 0;
        v4_Control_coberturas.cobertura_activa_suri = 0;
        AnimatorStateInfo animstate = anim.GetCurrentAnimatorStateInfo(0);
        // A repeated Morir during the death or revive animation does not restart the sequence,
        // though muerto and both cover indices are still reset.
        if (!animstate.IsName("Base Layer.Morir") && !animstate.IsName("Base Layer.Revivir"))
        {
            anim.SetBool("mascaraCorrer", false);

            anim.SetTrigger("muerte");
            StartCoroutine("revivir");

            V4_Cinematicas_Textos.texto_estrella = "NOOOOOO!!!";
            cinematicas.SendMessage("HokuDialogos", 2);
        }
	}
    public bool estoyMuerto()
    {
        return muerto;
    }
	void MascaraCorrer(bool siNo)
	{
		anim.SetBool("mascaraCorrer", siNo);
		// Speed becomes 1.2 for either value of siNo.
		anim.speed = 1.2f;
	}

	void Cubrirse01(string direccion) 
	{
		// An unknown direction sets no pose; SalirCubrirse01 clears all three.
		if (direccion == "izq") 
		{
			anim.SetBool("cubrirse_izq",true);
		}
		if (direccion == "der")
		{
			anim.SetBool("cubrirse_der",true);
		}
		if (direccion == "centro")
		{
			anim.SetBool("cubrirse",true);
		}

	}

	void SalirCubrirse01()
	{
		anim.SetBool("cubrirse_izq",false);
		anim.SetBool("cubrirse_der",false);
		anim.SetBool("cubrirse",false);
	}

	void ActivarPuntoDistraer(Transform punto)
	{
		punto_distraer = punto;
	}
	void ActivarPuntoCobertura(Transform punto)
	{
		punto_cobertura = punto;
	}

	public void Distraer()
	{
		// Needs punto_distraer set beforehand; uses Control_personaje_suri and its secondary mouse
		// flag.
		Control_personaje_suri.agente_velocidad = 3;
		mono.collider.enabled = false;
		punto_distraer.gameObject.SetActive(true);
		SalirCubrirse01();
		Control_personaje_suri.desactivarRatonSecundario = true;
		Control_personaje_suri.mostrarDestino = false;
		V4_Control_rutas.destino_suri = Camera.main.WorldToScreenPoint(punto_distraer.position);
		V4_lanzacoco.target =  punto_distraer.gameObject;
	}

	void DejarDistraer()
	{
		// Speed is restored on Control_personaje_suri, while the mouse and destination flags
		// written below are Control_personaje's.
		Control_personaje_suri.agente_velocidad = 5;
		anim.SetBool("distraer_izquierda",false);
		anim.SetBool("distraer_derecha",false);
		Control_personaje.desactivarRaton = true;
		Control_personaje.mostrarDestino = false;
		if(punto_cobertura)
		{
			punto_cobertura.gameObject.SetActive(true);
			V4_Control_rutas.destino_suri = Camera.main.WorldToScreenPoint(punto_cobertura.position);
		}
		if(punto_distraer)
		{
			punto_distraer.gameObject.SetActive(false);

		}
		// Re-enabling the collider makes the monkey clickable again once it is ready.
		mono.collider.enabled = true;
	}

    void ReiniciarNivel()
    {
        // Resets both characters: markers on, both moved to their start points, both routes
        // pointed there.
        posicionInicial_kirm.gameObject.SetActive(true);
        posicionInicial.gameObject.SetActive(true);
        this.transform.position = posicionInicial.position;
        kirm.transform.position = posicionInicial_kirm.position;
        V4_Control_rutas.destino_kirm = Camera.main.WorldToScreenPoint(posicionInicial_kirm.position);
        V4_Control_rutas.destino_suri = Camera.main.WorldToScreenPoint(posicionInicial.position);
    }

    IEnumerator particulas_admiracion_off()
    {
        yield return new WaitForSeconds(1);
        suri_admiracion.particleEmitter.emit = false;
    }

    void particulas_admiracion()
    {
        // Emission stays on for one second.
        suri_admiracion.particleEmitter.emit = true;
        StartCoroutine("particulas_admiracion_off");
    }
}
