/*
 * Spawns the thrown coconut. LanzarCoco clones coco_a_clonar at this transform with no rotation,
 * sends it Activar then Lanzar, and hides the coconut in the monkey's hand until CogerCoco shows
 * it again. The static target is written by the monkey and character scripts to choose what the
 * next coconut aims at.
 */
using UnityEngine;

public class V4_lanzacoco : MonoBehaviour {

	public GameObject coco_mono;
	public GameObject coco_a_clonar;
	public GameObject mono;
	public GameObject kirm;
	public GameObject suri;
    public GameObject cobertura_0;
    public GameObject cobertura_1;
    public GameObject cobertura_2;
    public GameObject cobertura_3;
    public GameObject cobertura_4;
    public GameObject cobertura_5;
    public GameObject cobertura_6;
	public GameObject cobertura_7;
	public GameObject cobertura_8;
	public GameObject cobertura_9;
	/// <summary>
	/// Static, so one value is shared by every instance; Start sets it to cobertura_0 when this
	/// component starts.
	/// </summary>
	public static GameObject target;

	// Use this for initialization
	void Start ()
	{
		target = cobertura_0;
	}
	
	void LanzarCoco()
	{
		GameObject clone;
		clone = Instantiate(coco_a_clonar, transform.position, Quaternion.Euler(0,0,0)) as GameObject;
		clone.SendMessage("Activar");
		clone.SendMessage("Lanzar");
		coco_mono.renderer.enabled = false;
	}

	void CogerCoco()
	{
		coco_mono.renderer.enabled = true;
	}
}
