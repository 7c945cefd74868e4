using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the column of a gong when it is struck. S3_gong and S3_gong_marca set gong1 or gong2; the
/// request is taken once and that column moves by its offset, or back to its resting place if it
/// was already moved, so each strike toggles the column between the two spots.
/// </summary>
public class S3_movimiento_columnas : MonoBehaviour {

	public static bool gong1 = false;
	public static bool gong2 = false;

	public GameObject columna1;
	public GameObject columna2;

	/// <summary>
	/// World offset of each column's moved spot from where it stands at start.
	/// </summary>
	public Vector3 desplazamiento1 = new Vector3(0f, 2f, 0f);
	public Vector3 desplazamiento2 = new Vector3(0f, 2f, 0f);

	public float tiempo = 2f;

	private Vector3 columna1_inicio;
	private Vector3 columna2_inicio;
	private bool columna1_movida;
	private bool columna2_movida;

	void Start () {
		// Statics survive a scene load, so a strike from a previous visit is not replayed.
		gong1 = false;
		gong2 = false;

		if(columna1 != null)
			columna1_inicio = columna1.transform.position;
		if(columna2 != null)
			columna2_inicio = columna2.transform.position;
		columna1_movida = false;
		columna2_movida = false;
	}

	void Update () {
		if(gong1){
			gong1 = false;
			if(columna1 != null){
				columna1_movida = !columna1_movida;
				moverColumna(columna1, columna1_movida ? columna1_inicio + desplazamiento1 : columna1_inicio);
			}
		}
		if(gong2){
			gong2 = false;
			if(columna2 != null){
				columna2_movida = !columna2_movida;
				moverColumna(columna2, columna2_movida ? columna2_inicio + desplazamiento2 : columna2_inicio);
			}
		}
	}

	/// <summary>
	/// The goal is a fixed spot, not the current position plus the offset, so a strike during a
	/// move cannot leave the column between spots.
	/// </summary>
	void moverColumna (GameObject columna, Vector3 destino) {
		iTween.MoveTo(columna, iTween.Hash("position", destino, "time", tiempo, "easetype", iTween.EaseType.easeInOutSine));
	}
}
