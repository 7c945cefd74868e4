/*
 * Orbits this object around a target and, once a shared static flag is raised, runs a teleport
 * sequence. Each LateUpdate spins it around the target, picks the ball's material from the talking
 * state set by EstoyHablando, and during a teleport spins faster and sinks the object. When its
 * height drops below zero, it shows the teleporter, plays its sound, fires the animator trigger
 * and starts irHoguera, which messages the parent to end the phase and load level 1.
 */
using UnityEngine;
using System.Collections;

public class Estrella_Guia : MonoBehaviour {
	
	public Transform target;			
	public float velocidadRotacion;

    public GameObject teletransporter;
    public Material normalMaterial;
    public Material hablandoMaterial;

    /// <summary>
    /// Static, so one value is shared by every instance. Start clears it, and LateUpdate clears it
    /// again when the descent ends.
    /// </summary>
    public static bool teletransporte_bool;

    private Animator anim;
    private Transform bola;
    private Vector3 posicion_relativa;
    private float posicion_y;
    private float posicionOriginal;
    private bool hablando;

    protected float velocdad_estrella_y;

	// Use this for initialization

	void Start () {
        bola = transform.Find("bola");
        hablando = false;
        velocdad_estrella_y = 0.1f;
        anim = transform.parent.gameObject.GetComponent<Animator>();
        teletransporte_bool = false;
        //disable teletransporter at start
        if (teletransporter)
        {
            teletransporter.SetActive(false);
        }

		posicion_relativa = target.position;
        velocidadRotacion = 50f;
        // Tracks local height during the descent. Each teleport frame lowers it by
        // velocdad_estrella_y, so a start of 1.0 goes below zero after about ten to eleven frames.
        posicion_y = transform.localPosition.y;
        posicionOriginal = posicion_y;
	}

    IEnumerator irHoguera()
    {
        posicion_y = 0;
        Control_personaje.modo_cinematica = true;
        yield return new WaitForSeconds(0.1f);
        //para que pase a la siguiente
        transform.parent.gameObject.SendMessage("FaseFinalizada", false);
        transform.parent.gameObject.SendMessage("LoadLevel", 1);
    }

    void EstoyHablando(bool siNo)
    {
        hablando = siNo;
    }

    void LateUpdate()
    {
        // Read every frame so the orbit follows a moving target. The rotation is velocidadRotacion
        // degrees per second about world up.
        posicion_relativa = target.position;
        transform.RotateAround (posicion_relativa, Vector3.up, velocidadRotacion  * Time.deltaTime);

        if (hablando)
        {
            bola.renderer.material = hablandoMaterial;
        }
        else
        {
            bola.renderer.material = normalMaterial;
        }

        if (teletransporte_bool)
        {
            if (teletransporter)
            {
				Estrella_Guia_suri.teletransporte_bool = true;
                Control_personaje.pararAgente = true;
                velocidadRotacion = 500f;
                posicion_y -= velocdad_estrella_y;
                transform.localPosition = new Vector3(transform.localPosition.x, posicion_y, transform.localPosition.z);
                if (posicion_y <0)
                {
                     teletransporte_bool = false;
                     teletransporter.SetActive(true);
                     teletransporter.GetComponent<AudioSource>().Play();
                     anim.SetTrigger("teletransporte");
                     StartCoroutine("irHoguera");
                }
                    
            }

        }
	}

}
