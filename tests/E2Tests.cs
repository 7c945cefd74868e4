// E1-E8, O6 and O7 (jobs.md) in level 4: the intro, fog paths, the spirit world, the stones' lines,
// the stump's tutorial, the music puzzle, camera zones and the level's end.
using System;
using System.IO;
using Xunit;

public class E2Tests
{
	// The splash click and the intro: kirm walks to the start point, the camera pans, control returns.
	const string Intro = "click 960 540\nwait 14\n";
	// Fire2 into the spirit world, then its first-change scene.
	const string Espiritu = "click 960 300 right\nwait 9\n";
	// A fog walk in the spirit world (Hoku, then the coro stone's offer), then onto the stump.
	const string Tocon = "clickon zona_0\nwait 14\nshow Tocon\nclickon Tocon\n";
	// With --seed 1: a full cycle of coro, its right track at the third tap after, cuerda's at the
	// second, trombon's and xilo's at the first.
	static readonly string Puzle = Toques("coro", 7) + Toques("cuerda", 2) + Toques("trombon", 1) + Toques("xilo", 1);

	static string Toques(string piedra, int veces, string tras = "")
	{
		string s = "";
		for (int i = 0; i < veces; i++) s += "clickon " + piedra + "\nwait 0.5\n" + tras;
		return s;
	}

	/// <summary>Each piece appears in the output after the one before it.</summary>
	static void EnOrden(string s, params string[] trozos)
	{
		int i = 0;
		foreach (string t in trozos)
		{
			int j = s.IndexOf(t, i, StringComparison.Ordinal);
			Assert.True(j >= 0, "falta, en su orden: " + t + "\n" + s.Substring(Math.Max(0, s.Length - 3000)));
			i = j + t.Length;
		}
	}

	[Fact]
	public void E1_el_splash_arranca_la_intro_y_devuelve_el_control()
	{
		string s = Jugar.Correr(4, "screen\nclick 960 540\nwait 3\nshow kirm\nshow camara_intro\nwait 11\nshow camara_intro\nshow zona_1\nshow destino_2\nget Control_personaje.modo_cinematica\n");
		EnOrden(s, "Texture (0, 0, 1920, 1080) \"splash16_9\"", "Button (0, 0, 1920, 1080)", "Suena ambiente_pantano en musica_ambiente",
			"kirm: activo=True tag=Player pos=(0.0, 0.0, -4.2)", "camara_intro: activo=True tag=MainCamera pos=(0.0, 9.", "iTween",
			"camara_intro: activo=True tag=MainCamera pos=(0.0, 12.0, -12.0) rumbo=0 rot=(45.0, 0.0, 0.0)",
			"GrayscaleEffect(off), movimiento_camara_paneado\n", "zona_1:", "enabled=True", "destino_2:", "enabled=True",
			"modo_cinematica = False");
	}

	[Fact]
	public void E2_la_niebla_devuelve_a_kirm_hoku_lo_dice_y_en_el_espiritu_el_coro_ofrece_ayuda()
	{
		string s = Jugar.Correr(4, Intro + "clickon zona_2\nwait 9.5\nscreen\nwait 2.5\nshow kirm\nget E2_irATocon.puedeSubir\n"
			+ Espiritu + "clickon zona_0\nwait 12\nscreen\nshow coro\nget E2_irATocon.puedeSubir\n");
		EnOrden(s, "Suena hoku_3 en vozHoku", "\"That's <color=red>too much fog</color> to find a way out, Kirm!\"", "kirm: activo=True tag=Player pos=(0.6, 0.0, -1.8)", "puedeSubir = False",
			"Suena hoku_3 en vozHoku", "Suena voz_pacmans_media en vozPacmansMedia", "\"You seem to have a <color=red>fog problem</color>.\\nGet on our tree stump",
			"coro: activo=True", "hablar=True", "puedeSubir = True");
	}

	[Fact]
	public void E3_fire2_cambia_de_mundo_y_la_primera_vez_presenta_las_piedras()
	{
		string s = Jugar.Correr(4, Intro + "click 960 300 right\nwait 0.2\nshow camara_intro\nshow camara_espiritu\nshow luz_cambio\nshow agua\nshow fx_espiritu\nshow suelo_esp\nshow coro\nshow coro_real\n"
			+ "wait 0.5\nshow luz_cambio\nwait 1\nget Control_personaje.modo_cinematica\nwait 7.5\nget Control_personaje.modo_cinematica\n"
			+ "click 960 300 right\nwait 0.2\nshow camara_intro\nshow camara_espiritu\nshow agua\nshow fx_real\nshow coro_real\n");
		EnOrden(s, "Suena whoosh_in en whooshIn",
			"camara_intro: activo=True tag=Untagged", "Camera(off), AudioListener(off)", "camara_espiritu: activo=True tag=MainCamera", "camara: enabled=True fov=60 (principal)", "oyente: enabled=True",
			"luz_cambio: activo=True", "maxEmission=75", "fx_espiritu: activo=True", "suelo_esp: activo=True", "coro: activo=True", "espiritu=True", "coro_real: activo=True (oculto por su padre)",
			"luz_cambio: activo=False", "Suena voz_trombon_corta", "modo_cinematica = True", "Suena voz_xilofono_media", "Suena voz_dobro_corta", "Suena voz_pacmans_media",
			"modo_cinematica = False", "Suena whoosh_out en whooshOut", "camara_intro: activo=True tag=MainCamera", "(principal)", "oyente: enabled=True",
			"camara_espiritu: activo=True tag=Untagged", "oyente: enabled=False", "maxEmission=0", "fx_real: activo=True", "coro_real: activo=True tag", "espiritu=False");
	}

	[Fact]
	public void E4_las_piedras_hablan_en_cada_etapa_y_un_clic_corta_la_frase()
	{
		string s = Jugar.Correr(4, Intro + "click 960 300 right\nwait 1.2\nclick 960 200\nwait 0.1\nscreen\nwait 9\n"
			+ "clickon cuerda\nwait 1\nshow cuerda\nshow zona_1\nshow kirm\nscreen\nwait 2.5\nscreen\n"
			+ "click 960 200\nwait 0.1\nget E2_seleccion_piedra.dobroHablandoAntesNieblaContinuacion\nscreen\nwait 0.5\n"
			+ "clickon trombon\nwait 0.5\nscreen\nclick 960 200\nwait 0.1\nscreen\nshow trombon\n"
			+ "clickon zona_0\nwait 14\nclickon xilo\nwait 1\nscreen\nwait 3\n"
			+ "clickon Tocon\nwait 3.5\nclick 960 200\nwait 0.1\nscreen\nwait 21\n" + Puzle + "wait 16\nclickon coro\nwait 1\nscreen\n", "--seed 1");
		EnOrden(s, "Suena voz_trombon_corta", "Suena voz_xilofono_media", "\"It's been a while since the last one STOP\"",
			"Suena voz_dobro_media", "cuerda: activo=True", "collider BoxCollider: enabled=False", "hablar=True", "zona_1:", "enabled=False", "anguloDeGiro=54.945",
			"\"Drrrling, drrrling! Drrrrungliunggg... Prdringl-drrruull!\"", "Suena voz_xilofono_larga", "\"He has a good mouth for playing",
			"Suena voz_trombon_larga", "\"I suppose you're in the middle of your rite of passage", "corta", "trombon: activo=True", "enabled=True", "hablar=False",
			"Suena voz_xilofono_larga", "\"You seem to have a <color=red>fog problem</color> STOP",
			"Suena voz_trombon_media", "Suena voz_xilofono_larga", "\"This <color=red>fog</color> doesn't like",
			"Cambio final audio", "Suena voz_pacmans_media", "\"Do you think those shiny \\npurple lights are spirits?\"");
		// a click cuts the line that plays: its text leaves the screen at once
		Assert.DoesNotContain("He has a good mouth", Entre(s, "dobroHablandoAntesNieblaContinuacion = False", "Suena voz_trombon_larga"));
		Assert.DoesNotContain("I suppose", Entre(s, "corta\n", "trombon: activo"));
	}

	/// <summary>The output between the first desde and the next hasta.</summary>
	static string Entre(string s, string desde, string hasta)
	{
		int i = s.IndexOf(desde, StringComparison.Ordinal);
		Assert.True(i >= 0, "falta: " + desde);
		int j = s.IndexOf(hasta, i, StringComparison.Ordinal);
		return j < 0 ? s.Substring(i) : s.Substring(i, j - i);
	}

	[Fact]
	public void E5_en_el_tocon_la_primera_vez_el_tutorial_y_despues_el_modo_director()
	{
		string s = Jugar.Correr(4, Intro + Espiritu + Tocon + "wait 2.5\nshow kirm\nget Control_personaje.modo_cinematica\nwait 1.5\nget Control_personaje.modo_cinematica\n"
			+ "wait 20\nshow kirm\nshow tambor\nshow musica_ambiente_espiritu\n"
			// off the stump in the real world the stones lose the tempo; back on it, no tutorial
			+ "click 960 300 right\nwait 0.5\nclickon puntoDeInicio\nwait 3\nclick 960 300 right\nwait 0.5\nshow zona_2\nscreen\nwait 2\nclickon Tocon\nwait 4\nshow kirm\n");
		EnOrden(Jugar.Tras(s, "Tocon: activo"), "kirm: activo=True tag=Player pos=(6.7, 0.0, -0.3)", "anguloDeGiro=-122.599", "modo_cinematica = False",
			"voz_trombon_media", "modo_cinematica = True", "voz_xilofono_larga", "voz_dobro_corta", "voz_pacmans_media", "voz_trombon_media", "voz_xilofono_media", "voz_dobro_corta", "voz_pacmans_media",
			"voz_pacmans_corta", "voz_dobro_corta", "voz_trombon_corta", "voz_xilofono_corta", "Suena tambor en tambor",
			"director_ritmo=True", "agente: enabled=False", "clip=tambor sonando=True mute=False volumen=0.7", "clip=ambiente_espiritu sonando=True mute=False volumen=0 ",
			"Suena whoosh_out", "Suena hoku_4 en vozHoku", "zona_2:", "enabled=False", "\"Seem to have lost the tempo", "kirm:", "director_ritmo=True", "agente: enabled=False");
		Assert.DoesNotContain("voz_", Jugar.Tras(s, "Suena hoku_4"));
	}

	[Fact]
	public void E6_los_toques_ciclan_las_pistas_y_con_todas_bien_llega_el_final()
	{
		string pistas = "show coro_0\nshow coro_1\nshow coro_2\n";
		string s = Jugar.Correr(4, Intro + Espiritu + Tocon + "wait 22\n" + Toques("coro", 4, pistas) + "get E2_Control_musica.contador_coro\n"
			+ Toques("coro", 3) + Toques("cuerda", 2) + Toques("trombon", 1) + Toques("xilo", 1)
			+ "show coro_fx\nshow niebla_real_1\nwait 3.5\nshow camara_espiritu\nshow kirm\nshow bgmFinalCoro\nshow bgmFinalDobro\nshow bgmFinalXilo\nshow bgmFinalTrombon\n"
			+ "wait 10\nscreen\nshow tiggers_final\nwait 6\nshow camara_espiritu\nshow destino_0\n", "--seed 1");
		string mudos = "";
		foreach (string l in s.Split('\n')) if (l.Contains("clip=musica_coro_")) mudos += l.Contains("mute=True") ? "1" : "0";
		Assert.Equal("101" + "011" + "110" + "111", mudos);
		EnOrden(s, "contador_coro = 0", "coro =True", "cuerda =True", "trombon =True", "xilo =True", "Cambio final audio", "Suena finalcoro en bgmFinalCoro",
			"coro_fx: activo=True", "gravityModifier=0.01", "camara_espiritu: activo=True tag=MainCamera pos=(3.0, 2.5, -5.0) rumbo=38.7", "bailar=\"trigger\"",
			"volumen=0.55", "volumen=0.7", "volumen=0.7", "volumen=0.95", "\"You're a natural-born conductor!\"", "tiggers_final: activo=True",
			"camara_espiritu: activo=True tag=MainCamera pos=(0.0, 12.0, -12.0)", "destino_0:", "enabled=False");
	}

	[Fact]
	public void E7_cada_zona_de_camara_muestra_solo_su_camara()
	{
		string s = Jugar.Correr(4, Intro + "clickon t1\nwait 5\nshow camara_zona_centro\nshow camara_zona_1\nclickon t2\nwait 7\nshow camara_zona_1\nshow camara_zona_2\nshow camara_zona_0\n");
		EnOrden(s, "camara_zona_centro: activo=False", "camara_zona_1: activo=True", "camara_zona_1: activo=False", "camara_zona_2: activo=True", "camara_zona_0: activo=False");
	}

	[Fact]
	public void E8_los_botones_del_final_llevan_al_nivel_1()
	{
		string s = Jugar.Correr(4, Intro + Espiritu + Tocon + "wait 22\n" + Puzle + "wait 16\nclickon fin2_boton\nwait 3.5\nget Control_personaje.modo_cinematica\nget Control_personaje.agente_velocidad\nwait 2\nscreen\nwait 6\n", "--seed 1");
		EnOrden(s, "Cambio final audio", "modo_cinematica = True", "agente_velocidad = 2", "\"THE FOG IS GONE", "Cargando nivel 1", "Nivel cargado: 1");
	}

	[Fact]
	public void O6_la_estrella_se_hunde_y_el_teletransporte_lleva_al_nivel_1()
	{
		string datos = Directory.CreateTempSubdirectory("datos-").FullName;
		string s = Jugar.Correr(4, Intro + "click 114 994\nwait 0.1\nshow estrella\nwait 0.3\nshow estrella\nshow teletransporter\nshow kirm\nwait 3\n", "", datos);
		EnOrden(s, "estrella: activo=True tag=Untagged pos=(0.8, 0.9,", "Suena teletransporte en teletransporter", "estrella: activo=True tag=Untagged pos=(-1.1, -0.0,",
			"teletransporter: activo=True", "teletransporte=\"trigger\"", "Cargando nivel 1", "Nivel cargado: 1");
		Assert.DoesNotContain("THE FOG IS GONE", s);
		Assert.Contains("<espiritu_2>\n        <terminada>true", File.ReadAllText(Path.Combine(datos, "saveGames.xml")).Replace("\r", ""));
	}

	[Fact]
	public void O7_LoadLevel_funde_muestra_el_texto_guarda_y_carga()
	{
		string datos = Directory.CreateTempSubdirectory("datos-").FullName;
		File.WriteAllText(Path.Combine(datos, "saveGames.xml"), "<saveGames><slot1><hoguera><terminada>true</terminada></hoguera></slot1></saveGames>");
		string cine = "get Control_personaje.modo_cinematica\n";
		string s = Jugar.Correr(4, Intro + "send kirm LoadLevel 1\nwait 1\nscreen\n" + cine + "wait 1\nscreen\n" + cine + "wait 3\n" + cine + "wait 1.2\n" + cine + "wait 1\n", "", datos);
		Assert.Contains("Box (0, 0, 1920, 1080) \"\"", Entre(s, "Suena ambiente_pantano", "modo_cinematica"));
		Assert.DoesNotContain("THE FOG", Entre(s, "Suena ambiente_pantano", "modo_cinematica"));
		// the text comes with the black at about 1.7 s and holds the controls for 4 s; then the load
		EnOrden(s, "modo_cinematica = False", "\"THE FOG IS GONE\\n\\nAND SO YOU ARE", "modo_cinematica = True", "modo_cinematica = True", "modo_cinematica = False",
			"Cargando nivel 1", "Nivel cargado: 1");
		string xml = File.ReadAllText(Path.Combine(datos, "saveGames.xml")).Replace("\r", "");
		Assert.Contains("<hoguera>\n      <terminada>true", xml);
		Assert.Contains("<espiritu_2>\n        <terminada>true", xml);
	}
}
