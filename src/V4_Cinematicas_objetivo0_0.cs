/*
 * Trigger that requests stage 2 when kirm enters and stage 3 when coco enters; coco also turns its
 * collider off.
 */
using UnityEngine;

public class V4_Cinematicas_objetivo0_0 : MonoBehaviour {

	void OnTriggerEnter(Collider other) 
	{ 
		if(other.name == "kirm")  V4_Cinematicas_corrutinas._cinematica_intro_2 = true;
		if(other.name == "coco"){ V4_Cinematicas_corrutinas._cinematica_intro_3 = true; transform.collider.enabled = false; }
	}
}
