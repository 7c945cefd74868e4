// Level 4 (E2): intro, fog paths, spirit world, stone lines, stump
// tutorial, music puzzle, camera zones and the level's end.
using System;
using System.IO;
using System.Linq;
using Xunit;

public class E2Tests
{
	/// <summary>
	/// Intro clicks the screen centre and waits 14 s, Espiritu right-clicks to switch worlds and
	/// waits 9 s, and Cine prints the cinematic flag so its value can be checked in order.
	/// </summary>
	const string Intro = "click 960 540\nwait 14\n", Espiritu = "click 960 300 right\nwait 9\n", Cine = "get Control_personaje.modo_cinematica\n";
	// a fog walk in the spirit world (Hoku, the coro stone's offer), then onto the stump
	const string Tocon = "clickon zona_0\nwait 14\nshow Tocon\nclickon Tocon\n";
	/// <summary>
	/// This is the route from the intro onto the stump, with 22 s added, that the puzzle tests
	/// start from.
	/// </summary>
	static readonly string Director = Intro + Espiritu + Tocon + "wait 22\n";
	// --seed 1: after a full cycle of coro, its right track comes at the third tap, cuerda's at the second
	static readonly string Puzle = Toques("coro", 7) + Toques("cuerda", 2) + Toques("trombon", 1) + Toques("xilo", 1);

	/// <summary>
	/// Each of the veces copies is a tap, a half-second wait and then tras; for example,
	/// Toques("xilo", 2) gives "clickon xilo\nwait 0.5\n" twice.
	/// </summary>
	static string Toques(string piedra, int veces, string tras = "") { return string.Concat(Enumerable.Repeat("clickon " + piedra + "\nwait 0.5\n" + tras, veces)); }
	static string Ver(params string[] o) { return string.Concat(o.Select(x => "show " + x + "\n")); }

	// each piece in the output after the one before it
	static void EnOrden(string s, params string[] trozos)
	{
		// The index i moves past each match, so every piece must begin after the end of the
		// previous one, and a piece listed twice, like "enabled=True" in the splash test, needs
		// two separate occurrences.
		int i = 0;
		foreach (string t in trozos)
		{
			i = s.IndexOf(t, i, StringComparison.Ordinal);
			Assert.True(i >= 0, "falta, en su orden: " + t);
			i += t.Length;
		}
	}

	/// <summary>
	/// This gives the text from the first desde up to the first hasta after it; if either marker is
	/// missing, IndexOf or Substring throws, so the test fails rather than checking an empty
	/// string.
	/// </summary>
	static string Entre(string s, string desde, string hasta)
	{
		int i = s.IndexOf(desde, StringComparison.Ordinal), j = s.IndexOf(hasta, i, StringComparison.Ordinal);
		return s.Substring(i, j - i);
	}

	[Fact]
	public void el_splash_arranca_la_intro()
	{
		// After 3 s the intro camera is partway up at y 9.x with an iTween on it; 11 s later it
		// rests at (0, 12, -12), pitched 45°, and the zones and destinations are enabled with
		// cinematic mode off.
		string s = Jugar.Correr(4, "screen\nclick 960 540\nwait 3\n" + Ver("kirm", "camara_intro") + "wait 11\n" + Ver("camara_intro", "zona_1", "destino_2") + Cine);
		EnOrden(s, "Texture (0, 0, 1920, 1080) \"splash16_9\"", "Suena ambiente_pantano en musica_ambiente", "kirm: activo=True tag=Player pos=(0.0, 0.0, -4.2)",
			"camara_intro: activo=True tag=MainCamera pos=(0.0, 9.", "iTween", "pos=(0.0, 12.0, -12.0) rumbo=0 rot=(45.0, 0.0, 0.0)",
			"movimiento_camara_paneado\n", "zona_1:", "enabled=True", "destino_2:", "enabled=True", "modo_cinematica = False");
	}

	[Fact]
	public void la_niebla_devuelve_a_kirm_y_el_coro_ofrece_ayuda()
	{
		// In the real world the fog at zona_2 makes Hoku speak and sends kirm back, and puedeSubir
		// stays false; in the spirit world the walk through zona_0 brings the coro's offer and
		// sets puedeSubir true.
		string s = Jugar.Correr(4, Intro + "clickon zona_2\nwait 9.5\nscreen\nwait 2.5\nshow kirm\nget E2_irATocon.puedeSubir\n"
			+ Espiritu + "clickon zona_0\nwait 12\nscreen\nshow coro\nget E2_irATocon.puedeSubir\n");
		EnOrden(s, "hoku_3 en vozHoku", "\"That's <color=red>too much fog</color>", "kirm: activo=True tag=Player pos=(0.6, 0.0, -1.8)", "puedeSubir = False",
			"hoku_3 en vozHoku", "voz_pacmans_media", "\"You seem to have a <color=red>fog problem</color>.", "coro: activo=True", "hablar=True", "puedeSubir = True");
	}

	[Fact]
	public void fire2_cambia_de_mundo()
	{
		// A fog walk and a walk across the floor (the camera pans after kirm) come before the first switch.
		string s = Jugar.Correr(4, Intro + "clickon zona_2\nwait 14\nclick 1500 500\nwait 5\nclick 960 300 right\nwait 0.2\n" + Ver("camara_intro", "camara_espiritu", "luz_cambio", "agua", "fx_espiritu", "suelo_esp", "coro", "coro_real")
			+ "wait 0.5\nshow luz_cambio\nwait 3\n" + Cine + "wait 9.5\n" + Cine + "click 960 300 right\nwait 0.2\n" + Ver("camara_espiritu", "agua", "coro_real"));
		// Going in, the intro camera loses MainCamera to the spirit camera, the switch light
		// flares to emission 75 and then goes off, and the stones speak in cinematic mode; the
		// second right-click reverses it, down to emission 0 and espiritu=False.
		EnOrden(s, "whoosh_in en whooshIn", "camara_intro: activo=True tag=Untagged", "Camera(off), AudioListener(off)", "camara_espiritu: activo=True tag=MainCamera",
			"(principal)", "oyente: enabled=True", "luz_cambio: activo=True", "maxEmission=75", "fx_espiritu: activo=True", "suelo_esp: activo=True", "espiritu=True",
			"coro_real: activo=True (oculto", "luz_cambio: activo=False", "voz_trombon_corta", "modo_cinematica = True", "voz_xilofono_media", "voz_dobro_corta",
			"voz_pacmans_media", "modo_cinematica = False", "whoosh_out en whooshOut", "camara_espiritu: activo=True tag=Untagged", "oyente: enabled=False",
			"maxEmission=0", "coro_real: activo=True tag", "espiritu=False");
	}

	[Fact]
	public void las_piedras_hablan_y_un_clic_corta()
	{
		// Corta is a left click near the top of the screen, used to cut a stone's speech short.
		const string Corta = "click 960 200\nwait 0.1\n";
		string s = Jugar.Correr(4, Intro + "click 960 300 right\nwait 1.2\n" + Corta + "screen\nwait 9\nclickon cuerda\nwait 1\n" + Ver("cuerda", "zona_1", "kirm")
			+ "screen\nwait 2.5\nscreen\n" + Corta + "get E2_seleccion_piedra.dobroHablandoAntesNieblaContinuacion\nscreen\nwait 0.5\n"
			+ "clickon trombon\nwait 0.5\nscreen\n" + Corta + "screen\nshow trombon\nclickon zona_0\nwait 14\nclickon xilo\nwait 1\nscreen\nwait 3\n"
			+ "clickon Tocon\nwait 3.5\n" + Corta + "screen\nwait 21\n" + Puzle + "wait 16\nclickon coro\nwait 1\nscreen\n", "--seed 1");
		EnOrden(s, "\"It's been a while since the last one", "voz_dobro_media", "cuerda: activo=True", "enabled=False",
			"hablar=True", "zona_1:", "enabled=False", "anguloDeGiro=-9.24", "\"Drrrling, drrrling!", "\"He has a good mouth", "\"I suppose you're", "corta", "trombon: activo=True", "enabled=True", "hablar=False",
			"\"You seem to have a <color=red>fog problem</color> STOP", "\"This <color=red>fog</color>", "Cambio final audio", "\"Do you think those shiny");
		// Once the continuation flag reads False, the dobro's second line must not show before the
		// trombone's long voice, which proves the click cut it.
		Assert.DoesNotContain("He has a good mouth", Entre(s, "Continuacion = False", "voz_trombon_larga"));
		// The cut must also drop the following line before the trombone is shown.
		Assert.DoesNotContain("I suppose", Entre(s, "corta\n", "trombon: activo"));
	}

	[Fact]
	public void el_tocon_da_el_tutorial_y_el_modo_director()
	{
		string s = Jugar.Correr(4, Intro + Espiritu + Tocon + "wait 2.5\nshow kirm\n" + Cine + "wait 1.5\n" + Cine + "wait 20\n" + Ver("kirm", "tambor", "musica_ambiente_espiritu")
			// off the stump in the real world the stones lose the tempo; back on it, no tutorial
			+ "click 960 300 right\nwait 0.5\nclickon puntoDeInicio\nwait 3\nclick 960 300 right\nwait 0.5\nshow zona_2\nscreen\nwait 2\nclickon Tocon\nwait 4\nshow kirm\n");
		// The check starts at the last Tocon line printed; the voices are the tutorial's call and
		// answer in order, and the tutorial ends with director mode on, the drum at volume 0.7 and
		// the spirit ambience at 0.
		EnOrden(Jugar.Tras(s, "Tocon: activo"), "kirm: activo=True tag=Player pos=(6.7, 0.0, -0.3)", "anguloDeGiro=-122.193", "modo_cinematica = False",
			"voz_trombon_media", "modo_cinematica = True", "voz_xilofono_larga", "voz_dobro_corta", "voz_pacmans_media", "voz_trombon_media", "voz_xilofono_media",
			"voz_dobro_corta", "voz_pacmans_media", "voz_pacmans_corta", "voz_dobro_corta", "voz_trombon_corta", "voz_xilofono_corta", "tambor en tambor",
			"director_ritmo=True", "agente: enabled=False", "clip=tambor sonando=True mute=False volumen=0.7", "clip=ambiente_espiritu sonando=True mute=False volumen=0 ",
			"whoosh_out", "hoku_4 en vozHoku", "zona_2:", "Niebla\n  collider BoxCollider: enabled=False", "\"Seem to have lost the tempo", "kirm:", "director_ritmo=True", "agente: enabled=False");
		// Returning to the stump plays no stone voice after Hoku's line, so the tutorial does not
		// repeat.
		Assert.DoesNotContain("voz_", Jugar.Tras(s, "hoku_4"));
	}

	[Fact]
	public void los_toques_ciclan_pistas_y_resuelven()
	{
		// The first four coro taps are written here with the three tracks shown after each, so
		// Puzle's own first four coro taps are cut off to keep the count at seven.
		string s = Jugar.Correr(4, Director + Toques("coro", 4, Ver("coro_0", "coro_1", "coro_2")) + "get E2_Control_musica.contador_coro\n" + Puzle.Substring(Toques("coro", 4).Length)
			+ Ver("coro_fx", "niebla_real_1") + "wait 3.5\n" + Ver("camara_espiritu", "kirm", "bgmFinalCoro", "bgmFinalDobro", "bgmFinalXilo", "bgmFinalTrombon")
			+ "wait 10\nscreen\nshow tiggers_final\nwait 6\n" + Ver("camara_espiritu", "destino_0"), "--seed 1");
		// This makes one character per output line about a coro track, in output order: 1 when it
		// is muted, 0 when it is not.
		string mudos = string.Concat(s.Split('\n').Where(l => l.Contains("clip=musica_coro_")).Select(l => l.Contains("mute=True") ? "1" : "0"));
		// There are four taps of three tracks each: only the middle track is heard, then the
		// first, then the last, and the fourth tap mutes all three.
		Assert.Equal("101" + "011" + "110" + "111", mudos);
		// Four taps wrap the coro counter back to 0; solving then plays the final music, raises
		// the four final tracks to volumes 0.55, 0.7, 0.7 and 0.95, and returns the spirit camera
		// to (0, 12, -12).
		EnOrden(s, "contador_coro = 0", "coro =True", "cuerda =True", "trombon =True", "xilo =True", "Cambio final audio", "finalcoro en bgmFinalCoro",
			"coro_fx: activo=True", "gravityModifier=0.01", "camara_espiritu: activo=True tag=MainCamera pos=(3.0, 2.5, -5.0) rumbo=38.7", "bailar=\"trigger\"",
			"volumen=0.55", "volumen=0.7", "volumen=0.7", "volumen=0.95", "\"You're a natural-born conductor!\"", "tiggers_final: activo=True",
			"camara_espiritu: activo=True tag=MainCamera pos=(0.0, 12.0, -12.0)", "destino_0:", "enabled=False");
	}

	[Fact]
	public void cada_zona_muestra_su_camara()
	{
		// Each trigger turns off the camera of the zone kirm leaves and turns on the one for the
		// zone he enters.
		string s = Jugar.Correr(4, Intro + "clickon t1\nwait 5\n" + Ver("camara_zona_centro", "camara_zona_1") + "clickon t2\nwait 7\n" + Ver("camara_zona_1", "camara_zona_2", "camara_zona_0"));
		EnOrden(s, "camara_zona_centro: activo=False", "camara_zona_1: activo=True", "camara_zona_1: activo=False", "camara_zona_2: activo=True", "camara_zona_0: activo=False");
	}

	[Fact]
	public void los_botones_finales_llevan_al_nivel_1()
	{
		// The solved puzzle's end button holds the controls, slows the agent to speed 2 and shows
		// the closing text before level 1 loads.
		string s = Jugar.Correr(4, Director + Puzle + "wait 16\nclickon fin2_boton\nwait 3.5\n" + Cine + "get Control_personaje.agente_velocidad\nwait 2\nscreen\nwait 6\n", "--seed 1");
		EnOrden(s, "Cambio final audio", "modo_cinematica = True", "agente_velocidad = 2", "\"THE FOG IS GONE", "Cargando nivel 1", "Nivel cargado: 1");
	}

	/// <summary>
	/// Carriage returns are removed so that the checks with "\n" inside nested tags match whatever
	/// line endings the save was written with.
	/// </summary>
	static string Guardado(string datos) { return File.ReadAllText(Path.Combine(datos, "saveGames.xml")).Replace("\r", ""); }

	[Fact]
	public void la_estrella_teletransporta_al_nivel_1()
	{
		string datos = Directory.CreateTempSubdirectory("datos-").FullName;
		// The star is shown 0.1 s and 0.4 s after the click, once at (0.8, 0.9, …) and once at
		// (-1.1, -0.0, …), to catch it moving before the teleport.
		string s = Jugar.Correr(4, Intro + "click 114 994\nwait 0.1\nshow estrella\nwait 0.3\n" + Ver("estrella", "teletransporter", "kirm") + "wait 3\n", "", datos);
		EnOrden(s, "estrella: activo=True tag=Untagged pos=(0.8, 0.9,", "teletransporte en teletransporter", "estrella: activo=True tag=Untagged pos=(-1.1, -0.0,",
			"teletransporter: activo=True", "teletransporte=\"trigger\"", "Cargando nivel 1", "Nivel cargado: 1");
		Assert.DoesNotContain("THE FOG IS GONE", s);
		// The teleport skips the closing text yet still marks espiritu_2 finished in the save.
		Assert.Contains("<espiritu_2>\n        <terminada>true", Guardado(datos));
	}

	[Fact]
	public void LoadLevel_funde_muestra_guarda_y_carga()
	{
		string datos = Directory.CreateTempSubdirectory("datos-").FullName;
		// The save is seeded with hoguera finished, so the check at the end also shows that
		// existing entries survive the write.
		File.WriteAllText(Path.Combine(datos, "saveGames.xml"), "<saveGames><slot1><hoguera><terminada>true</terminada></hoguera></slot1></saveGames>");
		string s = Jugar.Correr(4, Intro + "send kirm LoadLevel 1\nwait 1\nscreen\n" + Cine + "wait 1\nscreen\n" + Cine + "wait 3\n" + Cine + "wait 1.2\n" + Cine + "wait 1\n", "", datos);
		// This takes the output from the ambience line to the first cinematic read; it must hold
		// the full-screen empty box of the fade but not yet the text.
		string fundido = Entre(s, "ambiente_pantano", "modo_cinematica");
		Assert.Contains("Box (0, 0, 1920, 1080) \"\"", fundido);
		Assert.DoesNotContain("THE FOG", fundido);
		// the text comes with the black at about 1.7 s and holds the controls for 4 s; then the load
		EnOrden(s, "modo_cinematica = False", "\"THE FOG IS GONE\\n\\nAND SO YOU ARE", "modo_cinematica = True", "modo_cinematica = True", "modo_cinematica = False",
			"Cargando nivel 1", "Nivel cargado: 1");
		// The save keeps the seeded hoguera entry and adds espiritu_2 marked finished after it.
		EnOrden(Guardado(datos), "<hoguera>\n      <terminada>true", "<espiritu_2>\n        <terminada>true");
	}
}
