using UnityEngine;
using System.Collections;

/// <summary>
/// Font sizes of the overlay texts. Each size is designed for a 1920-wide screen and scaled to
/// Screen.width the way gamestate.calcularAnchoTexturaPorcentual scales the artwork, so a text
/// keeps its place on its button at any resolution.
/// </summary>
public class Pantalla {

	/// <summary>
	/// Reference width that all the sizes are designed for.
	/// </summary>
	private const float maximoAnchoPantalla = 1920f;

	//Tamanos de fuente a 1920 de ancho
	private const int fuenteGenerica = 36;				// Resume, Options, Credits, Back/Quit
	private const int fuenteGraphicsAudio = 34;			// titulos "Graphics" y "Audio"
	private const int fuenteIncreaseDecrease = 24;		// botones Increase / Decrease
	private const int fuenteMuteFxMusic = 24;			// toggles Mute / FX / Music
	private const int fuenteQualitiesBack = 28;		// Back de las opciones
	private const int fuenteTextArea = 22;				// texto del feedback
	private const int fuenteTextField = 20;			// e-mail del feedback
	private const int fuenteTexto = 24;				// textos de fin de escena (se usa por 2)

	/// <summary>
	/// Font size for an overlay element, by the key gamestate passes. An unknown key gets the
	/// generic size.
	/// </summary>
	public static int tamanoFuenteGui(string elemento)
	{
		int tamanoOriginal = fuenteGenerica;

		switch (elemento)
		{
			case "generic":
				tamanoOriginal = fuenteGenerica;
				break;
			case "graphics/audio":
				tamanoOriginal = fuenteGraphicsAudio;
				break;
			case "incerease/decrease":
				tamanoOriginal = fuenteIncreaseDecrease;
				break;
			case "mute/fx/music":
				tamanoOriginal = fuenteMuteFxMusic;
				break;
			case "qualities/back":
				tamanoOriginal = fuenteQualitiesBack;
				break;
			case "textArea":
				tamanoOriginal = fuenteTextArea;
				break;
			case "textField":
				tamanoOriginal = fuenteTextField;
				break;
		}

		return escalarFuente(tamanoOriginal);
	}

	/// <summary>
	/// Base size of the plain texts, such as the end-of-level text of FadeInLevelLoader.
	/// </summary>
	public int tamanoTexto()
	{
		return escalarFuente(fuenteTexto);
	}

	/// <summary>
	/// For example, 36 on a 1280-wide screen gives 36*1280/1920 = 24. Never below 1, since a
	/// font size of 0 means the skin's own size.
	/// </summary>
	private static int escalarFuente(int tamanoOriginal)
	{
		int tamanoCalculado = (int)((tamanoOriginal * Screen.width) / maximoAnchoPantalla);

		if (tamanoCalculado < 1)
			tamanoCalculado = 1;

		return tamanoCalculado;
	}
}
