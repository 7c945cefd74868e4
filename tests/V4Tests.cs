// Level 2 (V4): the intro, the covers, the monkey's throws, death and
// restart, distraction, the cage, the guide star and the level end.
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test plays level 2 from a command script and checks the printed objects, sounds, texts and,
/// where given, the save file.
/// </summary>
public class V4Tests
{
	/// <summary>The splash click, the monkey's throw at the intro mark (its clip's event) and the
	/// rest of the intro, up to the moment control comes back.</summary>
	const string Intro = "click 960 540\nwait 2.5\nsend mono disparador lanzar\nwait 22\n";

	/// <summary>
	/// Reads the first rumbo after the object's block as unsigned digits, parsed with the invariant
	/// culture so the dot is always the decimal separator.
	/// </summary>
	static float Rumbo(string s, string objeto)
	{
		return float.Parse(Regex.Match(Jugar.Tras(s, objeto + ": activo"), @"rumbo=([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void el_splash_arranca_la_intro_el_mono_lanza_a_la_marca_y_vuelve_el_control()
	{
		// The splash click starts the intro, and the monkey's throw is sent by hand. Hoku's two
		// texts and voices come in order, and control returns about 22 s after the throw.
		string s = Jugar.Correr(2, "screen\nclick 960 540\nwait 2\nshow kirm_admiracion\nwait 0.5\nshow mono\nsend mono disparador lanzar\n"
			+ "wait 3\nget V4_Cinematicas_Textos.texto_estrella\nshow suri\nwait 7.5\nshow camara\nwait 7.5\nget V4_Cinematicas_Textos.texto_estrella\n"
			+ "get Control_personaje.modo_cinematica\nwait 4.5\nget Control_personaje.modo_cinematica\nshow camara\nshow kirm\n");
		Assert.Contains("Texture (0, 0, 1920, 1080) \"splash16_9\"", s);
		Assert.Contains("Suena selva_derecha en ambienteDerecho", s);
		Assert.Contains("lanzar=True", Jugar.Tras(s, "mono: activo"));
		Assert.Contains("texto_estrella = \"That monkey is blocking the way!", s);
		Assert.Contains("Suena hoku_bloquea en vozHoku", s);
		Assert.Contains("particulas: emit=True", s);
		Assert.Matches("Speed=0 susto=True", s);
		Assert.Contains("camara: activo=True tag=MainCamera pos=(0.0, 4.0, 8.0)", s);
		Assert.Contains("Suena grito en mono", s);
		Assert.Contains("texto_estrella = \"Behind that monkey is the jungle exit!", s);
		Assert.Contains("Suena hoku_salida en vozHoku", s);
		Assert.Contains("modo_cinematica = True", s);
		// fin starts at the first modo_cinematica read. From there the mode must turn False, the
		// camera must sit at (0, 16, -20) with fov 56, and kirm must stand at (-2, 0, -5.5).
		string fin = Jugar.Tras(s, "modo_cinematica");
		Assert.Contains("modo_cinematica = False", fin);
		Assert.Contains("pos=(0.0, 16.0, -20.0)", fin);
		Assert.Contains("fov=56", fin);
		Assert.Contains("kirm: activo=True tag=Player pos=(-2.0, 0.0, -5.5)", fin);
	}

	[Fact]
	public void las_coberturas_llevan_a_cada_heroe_lo_agachan_mueven_la_camara_y_la_ocupada_se_niega()
	{
		// A left click sends kirm to a cover and a right click sends suri, so suri ends at cover
		// 6. The last left click on cover 6, which is taken, must be refused with Hoku's voice and
		// text.
		string s = Jugar.Correr(2, Intro + "clickon cobertura_1\nclickon cobertura_3 right\nwait 3\n"
			+ "clickon cobertura_4\nclickon cobertura_6 right\nwait 2\nget v4_Control_coberturas.cobertura_activa_suri\n"
			+ "show kirm\nshow C_Kirm_4\nwait 3\nshow camara\nshow cobertura_7\nshow cobertura_1\nclickon cobertura_6\nscreen\n");
		Assert.Contains("cobertura_activa_suri = 6", s);
		string kirm = Jugar.Tras(s, "kirm: activo");
		// Kirm crouches left at cover 4, at (-6, 0, 6.5), facing between 85 and 105 degrees.
		Assert.Contains("pos=(-6.0, 0.0, 6.5)", kirm);
		Assert.Contains("cubrirse_izq=True", kirm);
		Assert.InRange(Rumbo(s, "kirm"), 85, 105);
		Assert.Contains("C_Kirm_4: activo=False", s);
		Assert.Contains("camara: activo=True tag=MainCamera pos=(0.0, 16.0, -8.0)", s);
		// Once the heroes have moved up, cover 7 is enabled and cover 1 is disabled, and the
		// camera has moved to z -8.
		Assert.Contains("enabled=True", Jugar.Tras(s, "cobertura_7: activo"));
		Assert.Contains("enabled=False", Jugar.Tras(s, "cobertura_1: activo"));
		Assert.Contains("Suena hoku_sitio en vozHoku", s);
		Assert.Contains("\"There is room only for one of you!\"", s);
	}

	[Fact]
	public void la_roca_para_el_coco_del_agachado_el_heroe_al_descubierto_muere_con_el_otro_y_el_nivel_vuelve_sin_intro()
	{
		// The monkey is readied while kirm runs to cover 4, and its target is read 0.6 s into the
		// run. The throw comes 2.4 s later, once he is crouched. Then suri is sent to cover 5 and
		// is hit while still running.
		string s = Jugar.Correr(2, Intro + "clickon cobertura_1\nclickon cobertura_2 right\nwait 3\nsend mono disparador preparado\n"
			+ "clickon cobertura_4\nwait 0.6\nget V4_lanzacoco.target\nwait 2.4\nsend mono disparador lanzar\nwait 2\nshow coco\nshow kirm\n"
			+ "send mono disparador preparado\nclickon cobertura_5 right\nwait 0.6\nget v4_Control_coberturas.cobertura_activa_suri\n"
			+ "get V4_lanzacoco.target\nsend mono disparador lanzar\nwait 2.5\nshow suri\nshow coco_desactivado\n"
			+ "wait 2.5\nshow camara_mono_cabron\nget estadisticas.V4_intro\nwait 2.5\nclick 960 540\nwait 0.1\nshow kirm\nwait 3\n"
			+ "get Control_personaje.modo_cinematica\nclick 700 300\nwait 1\nshow kirm\n");
		// Aimed at kirm while he ran, thrown once he crouched at cover 4: its rock stops the coconut.
		string agachado = s.Substring(0, s.IndexOf("cobertura_activa_suri"));
		// agachado holds only the output from before the first suri cover read, so these checks
		// see kirm's throw and not suri's later hit.
		Assert.Contains("V4_lanzacoco.target = target_kirm", agachado);
		// The coconut stays in the air at (-5.1, 1.6, 8.6) with zero velocity and gravity off,
		// held by the rock in front of kirm.
		Assert.Contains("coco: activo=True tag=Untagged pos=(-5.1, 1.6, 8.6)", agachado);
		Assert.Contains("velocidad=(0.0, 0.0, 0.0) gravedad=False", agachado);
		Assert.DoesNotContain("muerte", Jugar.Tras(agachado, "kirm: activo"));
		Assert.DoesNotContain("Suena cocazo", agachado);
		// Suri, out of cover, is hit; the spent coconut falls to the floor.
		Assert.Contains("cobertura_activa_suri = -1", s);
		Assert.Contains("V4_lanzacoco.target = target_suri", s);
		Assert.Contains("Suena cocazo", s);
		Assert.Matches(@"coco_desactivado: activo=True tag=Untagged pos=\([-\d.]+, 0\.2, [-\d.]+\)", s);
		Assert.Contains("muerte=\"trigger\"", Jugar.Tras(s, "suri: activo"));
		Assert.Contains("Suena risa en mono", s);
		Assert.Contains("camara_mono_cabron: activo=True", s);
		// The death clears the V4_intro statistic, so the reloaded level skips the intro: kirm
		// walks in from x -8 towards (-2, 0, -5.5) at speed 5, and cinematic mode is off.
		Assert.Contains("V4_intro = False", s);
		// despues is everything after the level 2 reload, so it cannot match output from the first
		// run.
		string despues = Jugar.Tras(s, "Nivel cargado: 2");
		Assert.Contains("Suena selva_derecha en ambienteDerecho", despues);
		Assert.Contains("kirm: activo=True tag=Player pos=(-8.", despues);
		Assert.Contains("destino=(-2.0, 0.0, -5.5) velocidad=5", despues);
		Assert.Contains("modo_cinematica = False", despues);
		// After the short start a click on the floor walks kirm again, as after the intro.
		Assert.Contains("destino=(-5.4, 0.0, -5.7)", Jugar.Tras(s, "kirm: activo"));
	}

	[Fact]
	public void kirm_distrae_al_mono_preparado_le_lanza_al_punto_y_vuelve_a_su_cobertura()
	{
		// With the monkey readied, a left click on it sends kirm to the distraction point, and the
		// throw then goes to distraer_0. Once the monkey is no longer ready, kirm returns to his
		// cover. A right click then sends suri.
		string s = Jugar.Correr(2, Intro + "send mono disparador preparado\nclickon mono\nwait 1.5\nshow kirm\nwait 3.5\n"
			+ "send mono disparador lanzar\nget V4_lanzacoco.target\nsend mono disparador nopreparado\nwait 2\nshow kirm\n"
			+ "send mono disparador preparado\nclickon mono right\nwait 2\nshow suri\n");
		Assert.Contains("kirm: activo=True tag=Player pos=(-5.9, 0.0, -4.7)", s);
		// Each hero faces the monkey at the distraction point.
		Assert.InRange(Rumbo(s.Substring(0, s.IndexOf("V4_lanzacoco.target")), "kirm"), 10, 15);
		Assert.InRange(Rumbo(s, "suri"), 352, 358);
		Assert.Contains("distraer_izquierda=True", s);
		Assert.Contains("V4_lanzacoco.target = distraer_0", s);
		string vuelta = Jugar.Tras(s, "kirm: activo");
		Assert.Contains("destino=(-2.0, 0.0, -5.5)", vuelta);
		Assert.Contains("cubrirse_der=True", vuelta);
		Assert.Contains("distraer_izquierda=False", vuelta);
		// Neither hero is hit during the distraction.
		Assert.DoesNotContain("Suena cocazo", s);
	}

	[Fact]
	public void suri_en_la_jaula_cambia_la_camara_rie_el_mono_y_se_carga_el_nivel_1()
	{
		// Both heroes move up through covers 4/6 and 7/8, then suri goes to cover 9. She is caged,
		// the palm falls, the monkey laughs, the camera moves to (6, 5, 13) and level 1 loads.
		string s = Jugar.Correr(2, Intro + "clickon cobertura_4\nclickon cobertura_6 right\nwait 3.5\n"
			+ "clickon cobertura_7\nclickon cobertura_8 right\nwait 3.5\nclickon cobertura_9 right\nwait 2\n"
			+ "show suri\nshow suri_enjaulado\nwait 2.5\nshow camara\nwait 8\n");
		Assert.Contains("suri: activo=False", s);
		Assert.Contains("suri_enjaulado: activo=True", s);
		Assert.Contains("Animacion palmera_cae en palmera", s);
		Assert.Contains("Suena risa en mono", s);
		Assert.Contains("camara: activo=True tag=MainCamera pos=(6.0, 5.0, 13.0)", s);
		Assert.Contains("Nivel cargado: 1", s);
	}

	[Fact]
	public void la_estrella_hunde_las_dos_estrellas_guarda_y_carga_el_nivel_1_sin_texto()
	{
		// A fresh temporary data folder means saveGames.xml holds only what this run saved.
		string datos = Directory.CreateTempSubdirectory("datos-").FullName;
		// The click at (114, 994) is the same point the level 3 guide star test uses; 1.7 s later
		// both stars have sunk and both teleporters are shown.
		string s = Jugar.Correr(2, Intro + "click 114 994\nwait 1.7\nshow Estrella_Guia\nshow Estrella_Guia_suri\n"
			+ "show teletransporter_kirm\nshow teletransporter_suri\nwait 0.5\n", datos: datos);
		// The pattern takes both 0.0 and -0.0 as the printed height of a sunk star.
		Assert.Matches(@"Estrella_Guia: activo=True tag=Untagged pos=\([-\d.]+, -?0\.0,", s);
		Assert.Matches(@"Estrella_Guia_suri: activo=True tag=Untagged pos=\([-\d.]+, -?0\.0,", s);
		Assert.Contains("teletransporter_kirm: activo=True", s);
		Assert.Contains("teletransporter_suri: activo=True", s);
		Assert.Contains("Suena teletransporte en teletransporter_kirm", s);
		Assert.Contains("Nivel cargado: 1", s);
		Assert.Matches("<valor_4>\\s*<terminada>true", File.ReadAllText(Path.Combine(datos, "saveGames.xml")));
	}

	[Fact]
	public void LoadLevel_en_kirm_funde_muestra_el_texto_del_nivel_2_guarda_y_carga_el_nivel_1()
	{
		string datos = Directory.CreateTempSubdirectory("datos-").FullName;
		// LoadLevel is sent straight to kirm without playing the level. The screen dumps at 1 s
		// and 2 s must show a full-screen box and level 2's end text before level 1 loads.
		string s = Jugar.Correr(2, "send kirm LoadLevel 1\nwait 1\nscreen\nwait 1\nscreen\nwait 5\n", datos: datos);
		Assert.Contains("Box (0, 0, 1920, 1080)", s);
		Assert.Contains("\"YOU 'LL HAVE A CHANCE TO SAVE YOUR\\nPOWER ANIMAL", s);
		Assert.Contains("Nivel cargado: 1", s);
		Assert.Matches("<valor_4>\\s*<terminada>true", File.ReadAllText(Path.Combine(datos, "saveGames.xml")));
	}
}
