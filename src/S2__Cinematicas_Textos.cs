using UnityEngine;
using System.Collections;

/// <summary>
/// Subtitle for Hoku's lines in the mirror level. Any script sets texto_estrella; while it is not
/// empty it is drawn in a band near the bottom of the screen, its font size scaled to Screen.width
/// by Pantalla. Colour tags in the text are drawn as rich text.
/// </summary>
public class S2__Cinematicas_Textos : MonoBehaviour {

	public static string texto_estrella = string.Empty;

	/// <summary>
	/// Skin of the subtitle; when not set, the autoSave skin FadeInLevelLoader uses for its texts.
	/// </summary>
	public GUISkin estiloTexto;

	Pantalla pantalla_obj;

	/// <summary>
	/// A line left over from before a reload would stay on screen, so the text starts empty.
	/// </summary>
	void Awake () {
		texto_estrella = string.Empty;
	}

	void Start () {
		pantalla_obj = new Pantalla();
		if(estiloTexto == null)
			estiloTexto = (GUISkin)Resources.Load("GUIStyles/autoSave", typeof(GUISkin));
	}

	void OnGUI () {
		if(string.IsNullOrEmpty(texto_estrella))
			return;

		if(estiloTexto != null)
			GUI.skin = estiloTexto;
		GUI.skin.label.fontSize = pantalla_obj.tamanoTexto();

		// Centred band over the lower part of the screen, 60% of its width.
		float ancho = Screen.width * 0.6f;
		float alto = Screen.height * 0.12f;
		GUI.Label(new Rect((Screen.width - ancho) / 2f, Screen.height * 0.82f, ancho, alto), texto_estrella);
	}
}
