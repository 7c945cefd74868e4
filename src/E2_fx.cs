/*
 * Each frame, shows either the real or the spirit versions of the effects and floor objects
 * according to Control_personaje.modo_espiritu, so that exactly one object of each pair is active.
 */
using UnityEngine;

public class E2_fx : MonoBehaviour {

    public GameObject fx_real, fx_espiritu;
    public GameObject suelo_real, suelo_esp;

    /// <summary>
    /// Start sets only the effects pair. The floors take their state from the first Update.
    /// </summary>
    void Start() {

        fx_real.SetActive(true);
        fx_espiritu.SetActive(false);
    }
	
	void Update () {
        if (Control_personaje.modo_espiritu) {
            fx_real.SetActive(false);
            fx_espiritu.SetActive(true);
            suelo_real.SetActive(false);
            suelo_esp.SetActive(true);
        } else {
            fx_real.SetActive(true);
            fx_espiritu.SetActive(false);
            suelo_real.SetActive(true);
            suelo_esp.SetActive(false);
        }
	}
}
