using UnityEngine;
using System.Collections;

/// <summary>
/// Shared state of the mirror puzzle. The stand, idol and rotation scripts write the statics; this
/// component applies the pending hide and show requests and works out the colour of the mirror on
/// stands 1 to 4 from its texture. espejos_soportes holds the mirror of each stand, index 0 for
/// stand 1, and texturas_colores the colour textures: the texture at index i is colour i+1.
/// </summary>
public class S2__Espejos_activos : MonoBehaviour {

	/// <summary>
	/// Requests left by a pick, place or swap. Update hides or shows the object once and clears
	/// the request.
	/// </summary>
	public static GameObject espejo_ocultar;
	public static GameObject espejo_mostrar;

	/// <summary>
	/// 0 means the stand is empty; 1 to 3 is the position of its mirror.
	/// </summary>
	public static int espejo1_posicion;
	public static int espejo2_posicion;
	public static int espejo3_posicion;
	public static int espejo4_posicion;
	public static int espejo5_posicion;
	public static int espejo6_posicion;

	/// <summary>
	/// Colour number of the mirror on the stand, 0 when the stand is empty or its texture is not
	/// one of the colour textures.
	/// </summary>
	public static int espejo1_color;
	public static int espejo2_color;
	public static int espejo3_color;
	public static int espejo4_color;

	public GameObject[] espejos_soportes;
	public Texture2D[] texturas_colores;

	/// <summary>
	/// Statics survive a scene load, so they are set again here: stand 4 holds a mirror at position
	/// 1, which is the look S2__Rayos_activos.Start gives the beams; Start reads the rest from the
	/// scene.
	/// </summary>
	void Awake () {
		espejo_ocultar = null;
		espejo_mostrar = null;

		espejo1_posicion = 0;
		espejo2_posicion = 0;
		espejo3_posicion = 0;
		espejo4_posicion = 1;
		espejo5_posicion = 0;
		espejo6_posicion = 0;

		espejo1_color = 0;
		espejo2_color = 0;
		espejo3_color = 0;
		espejo4_color = 0;
	}

	/// <summary>
	/// The scene holds the starting layout, as the stand scripts decide between pick, place and
	/// swap by whether the mirror is active: a stand whose mirror is shown holds it at position 1
	/// (stand 4 and the stands that keep the spare mirrors), one whose mirror is hidden is empty.
	/// </summary>
	void Start () {
		if(espejos_soportes != null){
			for(int i = 0; i < espejos_soportes.Length && i < 6; i++){
				if(espejos_soportes[i] != null){
					ponerPosicion(i + 1, espejos_soportes[i].activeSelf ? 1 : 0);
				}
			}
		}
		actualizarColores();
	}

	void ponerPosicion (int soporte, int posicion) {
		switch(soporte){
			case 1: espejo1_posicion = posicion; break;
			case 2: espejo2_posicion = posicion; break;
			case 3: espejo3_posicion = posicion; break;
			case 4: espejo4_posicion = posicion; break;
			case 5: espejo5_posicion = posicion; break;
			case 6: espejo6_posicion = posicion; break;
		}
	}

	void Update () {
		if(espejo_ocultar != null){
			espejo_ocultar.SetActive(false);
			espejo_ocultar = null;
		}
		if(espejo_mostrar != null){
			espejo_mostrar.SetActive(true);
			espejo_mostrar = null;
		}
		actualizarColores();
	}

	int posicionSoporte (int soporte) {
		switch(soporte){
			case 1: return espejo1_posicion;
			case 2: return espejo2_posicion;
			case 3: return espejo3_posicion;
			case 4: return espejo4_posicion;
			case 5: return espejo5_posicion;
			case 6: return espejo6_posicion;
		}
		return 0;
	}

	/// <summary>
	/// A swap trades only textures, so the colour is read again every frame.
	/// </summary>
	void actualizarColores () {
		espejo1_color = colorSoporte(1);
		espejo2_color = colorSoporte(2);
		espejo3_color = colorSoporte(3);
		espejo4_color = colorSoporte(4);
	}

	int colorSoporte (int soporte) {
		if(posicionSoporte(soporte) == 0)
			return 0;
		if(espejos_soportes == null || espejos_soportes.Length < soporte || espejos_soportes[soporte - 1] == null)
			return 0;

		Texture textura = espejos_soportes[soporte - 1].renderer.material.mainTexture;
		if(textura == null || texturas_colores == null)
			return 0;

		for(int i = 0; i < texturas_colores.Length; i++){
			if(texturas_colores[i] == textura)
				return i + 1;
		}
		return 0;
	}
}
