/*
 * When an active object named coco hits it, plays a random impact sound, kills this target's
 * character at once and the other character one second later, then deactivates the coconut.
 */
using UnityEngine;
using System.Collections;

public class V4_Collision_kirm_suri : MonoBehaviour
{
	public GameObject kirm = null;
	public GameObject suri = null;
	public AudioClip[] sonidosCocazo;

	IEnumerator PausaEntreMuertes(GameObject quien)
	{
		yield return new WaitForSeconds(1f);
		quien.SendMessage("Morir");
	}

	void OnCollisionEnter(Collision collision)
	{
		v4_coco2 coco = collision.gameObject.GetComponent<v4_coco2>();
		bool cocoActivado = coco != null && coco.cocoActivo();

		if(collision.transform.name == "coco" && cocoActivado)
		{
			// Random.Range with int arguments excludes the upper bound, so only index 0 or 1 is
			// chosen, and the array needs at least two clips.
			GetComponent<AudioSource>().clip = sonidosCocazo[Random.Range(0,2)];
			GetComponent<AudioSource>().Play();

			if(transform.name == "target_kirm")
			{
				kirm.SendMessage("Morir");
				StartCoroutine("PausaEntreMuertes", suri);
			}else if(transform.name == "target_suri")
			{
				suri.SendMessage("Morir");
				StartCoroutine("PausaEntreMuertes", kirm);
			}

			collision.gameObject.SendMessage("Desactivar");
		}
	}
}
