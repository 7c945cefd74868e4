using UnityEngine;
using System.Timers;

/// <summary>
/// Comportamiento del lanzacocos
/// </summary>
public class V3_lanzacoco : MonoBehaviour 
{
    public Transform lanzacoco_1;   // lanzador 1
    public Transform lanzacoco_2;   // lanzador 2
    public Transform lanzacoco_3;   // lanzador 3
    public Transform lanzacoco_4;   // lanzador 4
    private Transform lanzador;     // lanzador seleccionado
    public Transform kirm;
    public Transform suri;
    public GameObject coco;         // prefab del coco

    private float temporizador = 0; // definimos el temporiador
    public float VelocidadLanzamiento = 5;     // intervalo de lanzamiento
    public static float velCoco;      // velocidad a la que viaja el coco
    public float VelocidadCoco = 6;

    private int random_id;          // ID del lanzador seleccionado
    private int id_lanzacoco;       // ID del lanzador actual

    /// <summary>
    /// Static fields are shared by every launcher, and V3_coco reads objetivo from here.
    /// </summary>
    public static bool activo = false; // activamos/desactivamos el control sobre el lanzacocos
    public static int cual;         // definimos que mono es el que ha disparado el coco
    public static int objetivo;    // definimos el objetivo

    // ################################### funciones propias ###################################

	// Función que instancia el prefab de COCO que se va a lanzar
    private void LanzarCoco_fun()
    {
        // comprobamos si el la variable a la que se ha aplicado el lanzador no es esta nula
        if (lanzador != null && activo == true)
        {
            lanzador.renderer.material.color = Color.red;

            switch (cual)
            {
               // K prefers kirm and falls back to suri; S prefers suri and falls back to kirm;
               // with neither available the target is 0.
               case 1: 
                if (V3_animationEvents_kirm.objetivo == true) { objetivo = 1; }
                if (V3_animationEvents_kirm.objetivo == false && V3_animationEvents_suri.objetivo == true) { objetivo = 2; }
                if (V3_animationEvents_kirm.objetivo == false && V3_animationEvents_suri.objetivo == false) { objetivo = 0; }
                break;

               case 2:
                if (V3_animationEvents_suri.objetivo == true) { objetivo = 2; }
                if (V3_animationEvents_kirm.objetivo == true && V3_animationEvents_suri.objetivo == false) { objetivo = 1; }
                if (V3_animationEvents_kirm.objetivo == false && V3_animationEvents_suri.objetivo == false) { objetivo = 0; }
                break;

               default:
                objetivo = 0;
                break;
            }
            Debug.Log("objetivo=  " + objetivo);
            // Spawns with no rotation, so the coconut's relative force acts along world axes.
            GameObject coco_instanciado = Instantiate(coco, lanzador.position, Quaternion.Euler(0, 0, 0)) as GameObject;
        }
        else
        {
            // Blue marks a key press ignored because no monkey is a valid target.
            lanzador.renderer.material.color = Color.blue;
        }
    }

	// Función que empieza cuando entra el juego
    private void Start() 
    {
        // The integer Random.Range excludes its upper bound and returns 1 to 4, so the default
        // case is never taken; Update repeats this choice every frame.
        random_id = Random.Range(1, 5);
        switch (random_id)
        {
            case 1: lanzador = lanzacoco_1; break;
            case 2: lanzador = lanzacoco_2; break;
            case 3: lanzador = lanzacoco_3; break;
            case 4: lanzador = lanzacoco_4; break;
            default: lanzador = null; break;
        }
    }
	
	// Función predeterminada a tiempo real
    private void Update() 
    {
        temporizador += Time.deltaTime;

        // Copies the Inspector value into the static field each frame, so changes made while
        // running are seen there.
        velCoco = VelocidadCoco;

        // hneramos un numero ramdome para escoger el lanzacoco a partir del ID
        random_id = Random.Range(1, 5);

        // mientras el ID coincida, este se aplicará al comando lanzador
        switch (random_id)
        {
            case 1: lanzador = lanzacoco_1; break;
            case 2: lanzador = lanzacoco_2; break;
            case 3: lanzador = lanzacoco_3; break;
            case 4: lanzador = lanzacoco_4; break;
            default: lanzador = null; break;
        }

        // si kirm o suri están activados, activamos el control general sobre el lanzcoco
        if (V3_animationEvents_kirm.objetivo == true || V3_animationEvents_suri.objetivo == true) 
        {
            // A launch needs at least one monkey marked as a valid target.
            activo = true;
        }
        else
        {
            activo = false;
        }



        // si la velocidad de lanzamiento es inferior a 0, lo congelamos
        if (VelocidadLanzamiento < 0) {
            VelocidadLanzamiento = 0;
        }
        // si la velocidad de lanzamiento es superior a 5, lo congelamos
        if (VelocidadLanzamiento > 5) {
            // The clamp runs before the key checks, so pressing 9 at 5 leaves 5.1 until the next
            // frame brings it back to 5.
            VelocidadLanzamiento = 5;
        }

        // detecta si la tecla 9 se ha pulsado, si es asi aumenta la velocidad del coco
        if (Input.GetKeyDown ("9"))
         {
            VelocidadLanzamiento += 0.1f;
        }

        // detecta si la tecla 0 se ha pulsado, si es asi disminuye la velocidad del coco
        if(Input.GetKeyDown("0"))
         {
            VelocidadLanzamiento -= 0.1f;
        }

        // si el temporizador es mayor que VelocidadLanzamiento, se resetea el temporizador
        if (temporizador > VelocidadLanzamiento)
         {
            temporizador = 0;
        }

        // si se pulsa la tecla K
        if (Input.GetKeyDown("k")) {
           
            // definimos que es el mono kirm
            cual = 1;

            // se lanza el coco
            LanzarCoco_fun();
        }

        // si se pulsa la tecla S
        if (Input.GetKeyDown("s")) {
            
            // definimos que es el mono suri
            cual = 2;

            // se lanza el coco
            LanzarCoco_fun();
        }
    }
}
