// The overlay's pause menu, options, credits, back and feedback form, run in the
// player as typed input. Clicks are at the centres of the controls the 1920x1080 pass prints.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using Xunit;

public class OverlayTests
{
	const string Pausa = "wait 0.2\nkey escape\n";

	[Fact]
	public void escape_pausa_y_reanudar_vuelve_sin_que_el_clic_mueva_a_kirm()
	{
		// Click y is measured from the bottom while the printed rectangles are measured from the
		// top: Resume's centre, 357.3 + 113/2 = 413.8 from the top, becomes 1080 − 413.8 ≈ 666
		// here.
		string s = Jugar.Correr(1, Pausa + "screen\nget Time.timeScale\nget AudioListener.pause\nshow Main Camera\n"
			+ "click 960 666\nwait 1\nget Time.timeScale\nshow kirm\nkey escape\nwait 0.2\nkey escape\nget Time.timeScale\n");
		Assert.Contains("Button (778.5, 357.3, 363, 113) \"Resume\"", s);
		Assert.Contains("\"Options\"", s);
		Assert.Contains("\"Credits\"", s);
		Assert.Contains("\"Back\"", s);
		Assert.Contains("Time.timeScale = 0\nAudioListener.pause = True", s);
		Assert.Contains("GrayscaleEffect\n", s);
		// One second after Resume, time runs again and kirm is still at the origin, so the click
		// that resumed did not send him anywhere.
		Assert.Contains("Time.timeScale = 1\nkirm: activo=True tag=Player pos=(0.0, 0.0, 0.0)", s);
		// Two more Escapes pause and resume, and the output must end on a time scale of 1.
		Assert.EndsWith("Time.timeScale = 1\n", s);
	}

	[Fact]
	public void opciones_calidad_volumen_y_reglas_de_mute()
	{
		string s = Jugar.Correr(1, Pausa + "click 960 532\nclick 804 583\nclick 804 583\nscreen\nclick 804 639\nclick 847.5 412\n"
			+ "click 765 337\nscreen\nclick 960 337\nscreen\nget AudioListener.volume\nkey escape\nscreen\n");
		// The quality label reads Good at the first screen pass and Beautiful at some later one.
		Assert.Contains("Label (914.3, 429.5, 300, 85) \"Good\"", s);
		Assert.Contains("\"Beautiful\"", Jugar.Tras(s, "\"Good\""));
		Assert.Contains("\" Mute [x]\"", s);
		Assert.Contains("\" FX [ ]\"", s);
		Assert.Contains("\" Music [ ]\"", s);
		// From the last screen where FX is off, Mute must be off and FX on, while Music stays off.
		string tras = Jugar.Tras(s, "\" FX [ ]\"");
		Assert.Contains("\" Mute [ ]\"", tras);
		Assert.Contains("\" FX [x]\"", tras);
		Assert.Contains("\" Music [ ]\"", tras);
		Assert.Contains("AudioListener.volume = 0.25", s);
		// Escape from the options returns to the pause menu, not to the game.
		Assert.Contains("\"Resume\"", Jugar.Tras(s, "AudioListener.volume"));
	}

	[Fact]
	public void creditos_y_volver()
	{
		string s = Jugar.Correr(1, Pausa + "click 960 398\nscreen\nclick 960 264\nscreen\n");
		Assert.Contains("\"Pause/fondo/PNG_menu_pause_creditos_content\"", s);
		Assert.Contains("\"Resume\"", Jugar.Tras(s, "creditos_content"));
	}

	[Fact]
	public void volver_carga_el_nivel_anterior_con_la_pantalla_de_carga_y_salir_en_el_0()
	{
		// At 1680x1050 the 16:10 loading image is chosen; in level 0 the same button reads Quit
		// and ends the player.
		string s = Jugar.Correr(1, Pausa + "click 960 264\nscreen\nwait 0.5\nkey escape\nscreen\nclick 960 264\n", "--screen 1680x1050");
		Assert.Contains("\"_ScrrenSplash/16_10/JPG_loading_carga_16-10\"", s);
		Assert.Contains("\"estilo0\"", s);
		Assert.Contains("Nivel cargado: 0", s);
		Assert.Contains("\"Quit\"", s);
		Assert.EndsWith("Application.Quit\nSalida pedida por la aplicacion (Application.Quit)\n", s);
		// From level 6, Back loads level 1, so it is not always the level before.
		Assert.Contains("Nivel cargado: 1", Jugar.Correr(6, Pausa + "click 960 264\nwait 0.5\n"));
	}

	[Fact]
	public void el_formulario_envia_el_informe_al_servidor_y_se_reinicia()
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		info.ArgumentList.Add(Path.Combine(Path.GetDirectoryName(typeof(Programa).Assembly.Location), "feedback-server.dll"));
		using Process servidor = Process.Start(info);
		string puerto = servidor.StandardOutput.ReadLine().Split(':')[1];
		string datos = Directory.CreateTempSubdirectory("datos-").FullName;
		// The report's tiempoTotalJuego of 12 and valorTerminado of true come from this seeded
		// save.
		File.WriteAllText(Path.Combine(datos, "saveGames.xml"), "<saveGames><slot1><valor><valor_4><terminada>true</terminada><tiempoEnEscena>12</tiempoEnEscena></valor_4></valor></slot1></saveGames>");
		string s = Jugar.Correr(1, "wait 0.2\nclick 1806 994\nget Time.timeScale\nclick 776 549\ntype " + new string('a', 800) + "\nclick 776 385\ntype yo@example.org\n"
			+ "click 1084 734\nclick 960 188\nwait 0.2\nget Time.timeScale\nclick 1806 994\nscreen\nclick 690 315\nclick 960 188\nwait 0.2\n"
			+ "click 1806 994\nkey escape\nget Time.timeScale\n",
			datos: datos, entorno: new Dictionary<string, string> { ["HTTP_PROXY"] = "http://127.0.0.1:" + puerto });
		// The server loops forever, so it must be killed before its output can be read to the end.
		servidor.Kill();
		string[] recibido = servidor.StandardOutput.ReadToEnd().Split("Peticion: POST");
		// Splitting on the request marker gives the text before the first request plus one part
		// per request, so 3 parts means exactly two POSTs.
		Assert.Equal(3, recibido.Length);
		Assert.Contains("Time.timeScale = 0", s);
		Assert.Contains("Respuesta = {\"recibido\":true,\"tipoFeedBack\":\"Bug\",\"nombreNivel\":\"hoguera\"", s);
		// The text is 800 characters typed but arrives bounded by "= " and a newline as exactly
		// 750, so the form cuts it.
		Assert.Contains("textoFeedBack = " + new string('a', 750) + "\n", recibido[1]);
		Assert.Contains("email = yo@example.org\n", recibido[1]);
		Assert.Contains("tiempoTotalJuego = 12\n", recibido[1]);
		Assert.Contains("valorTerminado = true\n", recibido[1]);
		Assert.Contains("espirituTerminado = false\n", recibido[1]);
		Assert.Contains("processorCount = " + System.Environment.ProcessorCount + "\n", recibido[1]);
		Assert.Contains("graphicsDeviceVersion = " + UnityEngine.SystemInfo.graphicsDeviceVersion + "\n", recibido[1]);
		// The second report sends the default text with type Idea, and its processorCount is
		// empty.
		Assert.Contains("tipoFeedBack = Idea\ntextoFeedBack = Your Feedback\n", recibido[2]);
		Assert.Contains("processorCount = \n", recibido[2]);
		// After sending, the form shows its placeholder text again.
		Assert.Contains("\"Your Feedback\" [feedbackText]", s);
		Assert.EndsWith("Time.timeScale = 1\n", s);
	}
}
