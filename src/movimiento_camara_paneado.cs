using UnityEngine;

/// <summary>
/// On the level's main camera, disabled in the scene: E2_kirm_perdido enables it when the intro
/// gives control back. While enabled the camera stays where it is and turns about its vertical
/// axis toward kirm, smoothly; within margen degrees of the centre it holds still, and during a
/// cinematic it leaves the camera to the scene's own moves.
/// </summary>
public class movimiento_camara_paneado : MonoBehaviour {

	public float velocidad = 2f;
	public float margen = 5f;

	Transform kirm;

	void LateUpdate () {
		if(kirm == null){
			GameObject objetoKirm = GameObject.Find("kirm");
			if(objetoKirm == null)
				return;
			kirm = objetoKirm.transform;
		}
		if(Control_personaje.modo_cinematica)
			return;

		Vector3 direccion = kirm.position - transform.position;
		if(direccion.x == 0f && direccion.z == 0f)
			return;

		Vector3 angulos = transform.eulerAngles;
		float objetivo = Mathf.Atan2(direccion.x, direccion.z) * Mathf.Rad2Deg;
		float diferencia = Mathf.DeltaAngle(angulos.y, objetivo);
		if(Mathf.Abs(diferencia) <= margen)
			return;

		// Turns the part beyond the margin, a share of it each second, so the pan eases out as
		// kirm comes back into the middle of the view.
		float exceso = diferencia - Mathf.Sign(diferencia) * margen;
		angulos.y += exceso * Mathf.Min(1f, velocidad * Time.deltaTime);
		transform.eulerAngles = angulos;
	}
}
