/*
 * Each frame, copies the static spirit-mode flag from Control_personaje into this object's
 * Animator and, while it is on, also passes in a counter from E2_Control_musica chosen by the
 * object's name.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class E2_piedras_animation : MonoBehaviour {

    public bool modo_espiritu;

    private Animator anim;

	// Use this for initialization
	void Start () {

        // RequireComponent guarantees an Animator exists, so it is fetched once here.
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        modo_espiritu = Control_personaje.modo_espiritu;

        //set inputs

        anim.SetBool("espiritu", modo_espiritu);

        if (Control_personaje.modo_espiritu)
        {
            // The name must match exactly; any other name leaves "contador" unchanged.
            switch (transform.name)
            {
                case "coro":
                    anim.SetInteger("contador", E2_Control_musica.contador_coro);
                    break;
                case "cuerda":
                    anim.SetInteger("contador", E2_Control_musica.contador_cuerda);
                    break;
                case "trombon":
                    anim.SetInteger("contador", E2_Control_musica.contador_trombon);
                    break;
                case "xilo":
                    anim.SetInteger("contador", E2_Control_musica.contador_xilo);
                    break;
            }
        }
        else
        {
            // Outside spirit mode the counter always drops to 0.
            anim.SetInteger("contador", 0);
        }
    }
}
