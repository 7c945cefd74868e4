using UnityEngine;

public class S2__camara : MonoBehaviour {

	public GameObject camara_seguimiento;
	public static bool activo=true;

	// Use this for initialization
	void Start () {
		activo=true;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// LateUpdate runs after the movement updates of the frame, so the camera copies the follow
		// target's final position.
		if(activo){
			transform.position=camara_seguimiento.transform.position;
		}

	}
}
