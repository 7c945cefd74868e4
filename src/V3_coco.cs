using UnityEngine;

/// <summary>
/// Comportamiento del COCO cuando llega a un mono
/// </summary>
public class V3_coco : MonoBehaviour 
{
    /// <summary>
    /// Found again by tag in Start, so any value set in the Inspector is overwritten when the
    /// coconut spawns.
    /// </summary>
    public GameObject kirm;             // posion del mono kirm
    public GameObject kirm_target;      // posicion del target de kirm
    public GameObject suri;             // posicion del mono suri
    public GameObject suri_target;      // posicion del target de suri
    public Transform hit;               // posición del impacto
    public Transform black_hit;         // posición del minimpacto
    private Rigidbody rb;               // definimos la contante Rigidbody rb
    private Vector3 direccionCoco;      // dirección en la que viaja el coco
	
    public float tiempoVidaCoco = 20;   // tiempo de vida del coco
    /// <summary>
    /// Turns false after the first collision of any kind, so later contacts with a monkey no longer
    /// play effects or send Morir.
    /// </summary>
    private bool activo = true;         // variable que controla si el cocomueve o no
    /// <summary>
    /// Set to 0 on a monkey hit; this stops further pushes but keeps the velocity already gained.
    /// </summary>
    private float fuerza_coco = 0.1f;   // velocidad a la que viaja el coco
	
    /// <summary>
    /// Reads the static V3_lanzacoco.objetivo, which the launcher sets just before instantiating;
    /// with two launches in one frame, both coconuts see the last value.
    /// </summary>
    private void Start()
    {
        kirm = GameObject.FindWithTag ("kirm");
        suri = GameObject.FindWithTag ("suri");
        kirm_target = GameObject.FindWithTag("target_kirm");
        suri_target = GameObject.FindWithTag("target_suri");
        // transform.Find only searches direct children by name, so "Hit" and "Black_Hit" must be
        // immediate children of the coconut.
        hit = transform.Find("Hit");
        black_hit = transform.Find ("Black_Hit");

        // Si el coco es lanzado
		if (activo) 
		{
            // si el lanzacoco no tiene objetivo, calculamos la dirección a partir de ambos targets, menos el origen del lanzacoco
            if (V3_lanzacoco.objetivo==0)
            {
                // With no target, the direction combines both target positions and the coconut's
                // own position; only its heading survives the later normalize.
                direccionCoco = kirm_target.transform.position - suri_target.transform.position - transform.position;
            }

            // si el lanzacoco ha seleccionado a kirm, calculamos el vector de posición del target, menos el origen del lanzacoco
            if (V3_lanzacoco.objetivo==1)
            {

               direccionCoco = kirm_target.transform.position - transform.position;
               // SendMessage logs an error if kirm has no particulas_admiracion method, since a
               // receiver is required by default.
               kirm.SendMessage("particulas_admiracion");
            }

            // si el lanzacoco ha seleccionado a suri, calculamos el vector de posición del target, menos el origen del lanzacoco
            if (V3_lanzacoco.objetivo==2)
            {
                 direccionCoco = suri_target.transform.position - transform.position;
                 suri.SendMessage("particulas_admiracion");
            }

            
            // guardamos el rigidBody en rb
            rb = transform.GetComponent<Rigidbody>();
			
            // normalizamos el vector de dirección
            direccionCoco = direccionCoco.normalized;
        }
    }
	
    /// <summary>
    /// Lifetime counts down in seconds, so with the default of 20 the coconut is removed about 20 s
    /// after spawning, hit or not.
    /// </summary>
    private void Update()
    {
        // restamos tiempo de coco
        tiempoVidaCoco -= Time.deltaTime;
		
        // destruimos el objeto cuando se acaba el timepo
        if (tiempoVidaCoco < 0) {
            Destroy(gameObject);
        }
    }
	
    // utilizamos el FixUpdate para aplicar movimiento
    private void FixedUpdate()
    {
        // le permitimos a RigidBody aplicar movimiento
        rb.AddRelativeForce(direccionCoco*fuerza_coco);
    }
	
    // sifnificado de que se ha dado un golpe con algun objeto
    private void OnCollisionEnter(Collision collision) 
    {
        // si le ha dado a kirm
        if (collision.transform.name == "kirm" && activo == true)
        {
            // damos la orden de resproducir el ParticleSystem del hit
            hit.particleSystem.Play();
            // Both impact systems play on the same hit.
            black_hit.particleSystem.Play();
            // kirm recibe la ordén de morir
            kirm.SendMessage("Morir");
            // paralizamos el objeto
            fuerza_coco = 0;
        }

        // si le ha dado a suri
        if (collision.transform.name=="suri" && activo == true)
        {
            // damos la orden de resproducir el ParticleSystem del hit
            hit.particleSystem.Play();
            black_hit.particleSystem.Play();
            // suri recibe la orden de morir
            suri.SendMessage("Morir");
            // paralizamos el objeto
            fuerza_coco = 0;
        }

        // seteamos gravedad en la fisica
        Physics.gravity = new Vector3(0, -0.05f, 0);

        // activamos la gravedad sobre el coco
        rb.useGravity = true; //gravedad

        // desactivamos el control sobre le COCO
        activo = false;
    }
}
