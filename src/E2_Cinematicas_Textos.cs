using UnityEngine;

/// <summary>
/// On each subtitle object of the level (coro_guitext, cuerda_guitext, trombon_guitext,
/// xilo_guitext, one for Hoku and one for kirm). The texts are static so any script can set them;
/// each object draws the one named by quienHabla ("kirm", "coro", "cuerda", "trombon", "xilo" or
/// "estrella"; when left empty it is taken from the object's name, "dobro" counting as "cuerda").
/// posicionaTexto gives the bubble's offset, in world units, from the speaker (ancla, or this
/// object when ancla is not set); until one arrives the text is drawn as a subtitle at the bottom
/// of the screen, as Hoku's lines are.
/// </summary>
public class E2_Cinematicas_Textos : MonoBehaviour {

	public static string texto_kirm = string.Empty;
	public static string texto_coro = string.Empty;
	public static string texto_cuerda = string.Empty;
	public static string texto_trombon = string.Empty;
	public static string texto_xilo = string.Empty;
	public static string texto_estrella = string.Empty;

	public string quienHabla;
	public Transform ancla;

	Vector3 desplazamiento;
	bool posicionado = false;

	void posicionaTexto (Vector3 posicion) {
		desplazamiento = posicion;
		posicionado = true;
	}

	string textoActual () {
		string quien = quienHabla;
		if(string.IsNullOrEmpty(quien)){
			string nombre = name.ToLower();
			if(nombre.Contains("coro")) quien = "coro";
			else if(nombre.Contains("cuerda") || nombre.Contains("dobro")) quien = "cuerda";
			else if(nombre.Contains("trombon")) quien = "trombon";
			else if(nombre.Contains("xilo")) quien = "xilo";
			else if(nombre.Contains("kirm")) quien = "kirm";
			else quien = "estrella";
		}
		switch(quien){
			case "kirm": return texto_kirm;
			case "coro": return texto_coro;
			case "cuerda": return texto_cuerda;
			case "trombon": return texto_trombon;
			case "xilo": return texto_xilo;
			case "estrella": return texto_estrella;
		}
		return string.Empty;
	}

	void OnGUI () {
		string texto = textoActual();
		if(string.IsNullOrEmpty(texto))
			return;

		float ancho = Screen.width * 0.3f;
		float alto = Screen.height * 0.12f;

		// Subtitle band at the bottom, used when there is no bubble position or the speaker is
		// behind the camera.
		Rect area = new Rect((Screen.width - Screen.width * 0.6f) / 2f, Screen.height * 0.82f, Screen.width * 0.6f, alto);

		Camera camara = Camera.main;
		if(posicionado && camara != null){
			Vector3 punto = (ancla != null ? ancla.position : transform.position) + desplazamiento;
			Vector3 pantalla = camara.WorldToScreenPoint(punto);
			if(pantalla.z > 0f){
				// Screen points count from the bottom, GUI rects from the top; the bubble sits
				// above the point, centred on it, and is kept inside the screen.
				float x = Mathf.Clamp(pantalla.x - ancho / 2f, 0f, Screen.width - ancho);
				float y = Mathf.Clamp(Screen.height - pantalla.y - alto, 0f, Screen.height - alto);
				area = new Rect(x, y, ancho, alto);
			}
		}

		GUI.Label(area, texto);
	}
}
