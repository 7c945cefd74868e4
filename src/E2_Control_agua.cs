/*
 * Each frame, copies the shared spirit-mode flag and sets this object's particle emitter to emit
 * up to 75 in spirit mode and zero otherwise.
 */
using UnityEngine;

public class E2_Control_agua : MonoBehaviour {

	public bool modo_espiritu;

	// Update is called once per frame
	void Update () {	
		modo_espiritu = Control_personaje.modo_espiritu;
		if(!Control_personaje.modo_espiritu){
			particleEmitter.maxEmission = 0;
		}else{
			particleEmitter.maxEmission = 75.0f;
		}
	}
}
