/*
 * Receives animation events and messages for kirm: cover poses, distraction runs, death and level
 * restart. Other scripts reach it through SendMessage and through estoyMuerto and
 * EstoyDistrallendoSiNo, which the monkey script polls. Movement is steered indirectly, by writing
 * screen-space destinations into V4_Control_rutas.destino_kirm and flags into Control_personaje.
 * Morir resets both characters' cover indices to 0 and starts revivir, which plays the death
 * cinematic and reloads the current level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class V4_animationEvents_kirm : MonoBehaviour {

    public GameObject dontDestroy;
    public GameObject cinematicas;
	public GameObject mono;
    protected NavMeshAgent agent;
    protected Animator anim;
    public GameObject suri;
    public Transform posicionInicial;
    public Transform posicionInicial_suri;
    public Transform punto_cobertura;
	public Transform punto_distraer;
    public float[] rotaciones;
    public Transform kirm_admiracion;
    public ParticleEmitter kirm_estrellas;
    /// <summary>
    /// Set by Morir and cleared only in Start, so it stays true until the scene reloads.
    /// </summary>
    private bool muerto;
    private bool distrallendo;

	// Use this for initialization
	void Start () 
	{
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
		// Indexes rotaciones by kirm's active cover index, so the array needs an entry for every
		// index in use; a negative index throws.
		transform.localRotation  = Quaternion.AngleAxis(rotaciones[v4_Control_coberturas.cobertura_activa_kirm], Vector3.up);
	}

    IEnumerator revivir()
    {
        yield return new WaitForSeconds(0.14f);
        // Stars start about 0.14 s after death; two seconds later the cinematic and reload
        // requests go out, then the stars stop.
        kirm_estrellas.emit = true;
        yield return new WaitForSeconds(2);
        cinematicas.SendMessage("_muerte");
        estadisticas.V4_intro = false;
        DontDestroyOnLoad(dontDestroy);
        // Both messages go to components on this same GameObject; the reload uses the index of the
        // level currently loaded.
        SendMessage("FaseFinalizada", false);
        SendMessage("LoadLevel", Application.loadedLevel);
        kirm_estrellas.emit = false;
    }
    void Morir()
    {
        muerto = true;
        v4_Control_coberturas.cobertura_activa_kirm = 0;
        v4_Control_coberturas.cobertura_activa_suri = 0;
        AnimatorStateInfo animstate = anim.GetCurrentAnimatorStateInfo(0);
        // Keeps a repeated Morir during the death or revive animation from restarting the
        // sequence; muerto and the cover resets above still apply.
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
		// Speed becomes 1.2 whichever way siNo goes.
		anim.speed = 1.2f;
	}

	void Cubrirse01(string direccion) 
	{
		// Only switches poses on; an unknown direction changes nothing, and SalirCubrirse01 clears
		// all three.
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
		// Needs punto_distraer from an earlier ActivarPuntoDistraer. Slows the agent to 3,
		// disables the monkey's collider against further clicks, routes kirm to the point and aims
		// the next coconut there.
		Control_personaje.agente_velocidad = 3;
		mono.collider.enabled = false;
		punto_distraer.gameObject.SetActive(true);
		SalirCubrirse01();
		Control_personaje.desactivarRaton = true;
		Control_personaje.mostrarDestino = false;
		// Destinations are kept in screen space, converted through the main camera.
		V4_Control_rutas.destino_kirm = Camera.main.WorldToScreenPoint(punto_distraer.position);
		V4_lanzacoco.target =  punto_distraer.gameObject;
	}

	void DejarDistraer()
	{
		// Restores speed 5 and re-enables the monkey's collider; both points are null-checked, so
		// this runs even with no cover recorded.
		Control_personaje.agente_velocidad = 5;
		anim.SetBool("distraer_izquierda",false);
		anim.SetBool("distraer_derecha",false);
		Control_personaje.desactivarRaton = true;
		Control_personaje.mostrarDestino = false;
		if(punto_cobertura)
		{
			punto_cobertura.gameObject.SetActive(true);
			V4_Control_rutas.destino_kirm = Camera.main.WorldToScreenPoint(punto_cobertura.position);
		}
		if(punto_distraer)
		{
			punto_distraer.gameObject.SetActive(false);

		}
		mono.collider.enabled = true;
	}

    void ReiniciarNivel()
    {
        // Re-enables both start markers, teleports both characters, then routes both to their
        // start points.
        posicionInicial_suri.gameObject.SetActive(true);
        posicionInicial.gameObject.SetActive(true);
        this.transform.position = posicionInicial.position;
        suri.transform.position = posicionInicial_suri.position;
        V4_Control_rutas.destino_kirm = Camera.main.WorldToScreenPoint(posicionInicial.position);
        V4_Control_rutas.destino_suri = Camera.main.WorldToScreenPoint(posicionInicial_suri.position);
    }

    IEnumerator particulas_admiracion_off()
    {
        yield return new WaitForSeconds(1);
        kirm_admiracion.particleEmitter.emit = false;
    }

    void particulas_admiracion()
    {
        // Emission stays on for one second.
        kirm_admiracion.particleEmitter.emit = true;
        StartCoroutine("particulas_admiracion_off");
    }
}
