// Level 3 (S2): the mirror stands, the idol, the beams and the
// solved layout, the follow camera, Hoku's star and the level's end.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class S2Tests
{
	/// <summary>The blocks that `show` printed for that object, in order.</summary>
	static string[] Ver(string s, string nombre) =>
		Regex.Split(s, "\n(?! )").Where(b => b.StartsWith(nombre + ": activo")).ToArray();

	static string Posiciones(string s, int soporte) =>
		string.Join(",", Regex.Matches(s, "espejo" + soporte + "_posicion = (\\d)").Select(m => m.Groups[1].Value));

	static float Num(string s, string campo) =>
		float.Parse(Regex.Match(s, campo + "=(-?[\\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

	const string Pos1 = "get S2__Espejos_activos.espejo1_posicion\n", Pos4 = "get S2__Espejos_activos.espejo4_posicion\n";

	[Fact]
	public void kirm_gira_coge_pone_y_cambia_los_espejos_al_volver_a_cada_soporte_y_anda_tras_coger_uno()
	{
		string s = Jugar.Correr(3,
			"clickon soporte_4\nwait 4\n" + Pos4 + "clickon soporte_5 right\nwait 4\nshow espejo_kirm\nget S2__Espejos_activos.espejo5_posicion\n" +
			"clickon soporte_1\nwait 5\nclickon espejo_1\nwait 1.6\nshow espejo_1\n" + Pos1 +
			"clickon soporte_4\nwait 5\nshow kirm\n" + Pos4 + "show espejo_4\nclickon espejo_4\nclickon espejo_4\nwait 0.6\n" + Pos4 +
			"wait 1\nclickon espejo_4 right\nwait 0.2\n" + Pos4 + "show espejo_kirm\nclick 960 300\nwait 2\nshow kirm\n" +
			"clickon soporte_1\nwait 5\nshow espejo_1\nshow espejo_kirm\n");
		string[] mano = Ver(s, "espejo_kirm"), e1 = Ver(s, "espejo_1"), kirm = Ver(s, "kirm");
		// Stand 4 turns on each visit (Fire1 on the stand) and under Fire1 on its mirror: 2, 3, then 1
		// (a second click waits), tilting it, with a sound; Fire2 on the mirror picks it up.
		Assert.Equal("2,3,1,0", Posiciones(s, 4));
		Assert.Contains("rumbo=60 ", kirm[0]);
		Assert.Contains("rot=(10.0,", Ver(s, "espejo_4")[0]);
		Assert.Contains("Suena espejo_sonido_", Jugar.Tras(s, "espejo4_posicion = 3"));
		Assert.Contains("activo=True", mano[1]);
		Assert.Contains("textura=espejo_color_1", mano[1]);
		// The mirror that was under the pointer is gone, and a floor click walks kirm again.
		Assert.Contains("pos=(4.6, 0.0, -2.0)", kirm[1]);
		// Fire2 on stand 5 picks its mirror up; stand 5 is left empty; on the empty stand 1 it is placed.
		Assert.Contains("textura=espejo_color_2", mano[0]);
		Assert.Contains("espejo5_posicion = 0", s);
		Assert.Contains("textura=espejo_color_2", e1[0]);
		Assert.Equal("2", Posiciones(s, 1));
		// Back at stand 1 with a mirror in hand, the two swap.
		Assert.Contains("textura=espejo_color_1", e1[1]);
		Assert.Contains("textura=espejo_color_2", mano[2]);
	}

	[Fact]
	public void en_el_idolo_la_camara_de_detalle_y_las_salidas_se_coge_su_espejo_con_fire2_y_se_vuelve()
	{
		string s = Jugar.Correr(3, "click 1300 300\nwait 1.5\nclickon hotspot_idolo\nwait 6\nclickon espejo_idolo right\nwait 0.5\n" +
			"show kirm\nshow camara_detalle\nshow camara_principal\nshow salida_centro\nshow espejo_kirm\nshow espejo_idolo\n" +
			"clickon salida_centro\nwait 1\nshow camara_detalle\nshow camara_principal\nshow salida_izquierda\nshow marca_idolo\n" +
			"clickon hotspot_idolo\nwait 4\nshow camara_detalle\n");
		string kirm = Ver(s, "kirm")[0];
		float giro = (360 - Num(kirm, "rumbo")) % 360;
		Assert.InRange(Num(kirm, "anguloDeGiro"), (giro > 180 ? giro - 360 : giro) - 0.1f, (giro > 180 ? giro - 360 : giro) + 0.1f);
		Assert.Contains("(principal)", Ver(s, "camara_detalle")[0]);
		Assert.Contains("activo=False", Ver(s, "camara_principal")[0]);
		Assert.Contains("enabled=True", Ver(s, "salida_centro")[0]);
		Assert.Contains("textura=espejo_color_4", Ver(s, "espejo_kirm")[0]);
		Assert.Contains("activo=True", Ver(s, "espejo_kirm")[0]);
		Assert.Contains("activo=False", Ver(s, "espejo_idolo")[0]);
		// Kirm, let go by the pick, walks out through an exit: the main camera comes back and the exits
		// and the spot close.
		Assert.Contains("activo=False", Ver(s, "camara_detalle")[1]);
		Assert.Contains("activo=True", Ver(s, "camara_principal")[1]);
		Assert.Contains("enabled=False", Ver(s, "salida_izquierda")[0]);
		Assert.Contains("enabled=False", Ver(s, "marca_idolo")[0]);
		// A click on the idol opens its spot again: the detail camera shows on the second visit.
		Assert.Contains("(principal)", Ver(s, "camara_detalle")[2]);
	}

	[Fact]
	public void la_solucion_enciende_la_piedra_congela_rayos_y_espejos_y_termina_el_nivel()
	{
		string datos = Directory.CreateTempSubdirectory("datos-").FullName;
		const string Fire2 = "click 960 100 right\nwait 5\n";
		string s = Jugar.Correr(3,
			"clickon hotspot_idolo\n" + Fire2 + "clickon salida_centro\nwait 1\nclickon soporte_2\nwait 2\n" +
			"clickon espejo_2\nwait 1.6\nclickon espejo_2\nwait 1.6\nclickon soporte_5\n" + Fire2 +
			"clickon soporte_1\nwait 3\nclickon espejo_1\nwait 1.6\nclickon soporte_6\n" + Fire2 + "clickon soporte_3\nwait 3.5\n" +
			"show rayo_3_2\nclickon espejo_3\nwait 0.7\nget S2__Cinematicas_corrutinas._cinematica_final_echo\n" +
			"show resplandor_piedra_ojo_izq\nshow resplandor_piedra_ojo_der\nshow resplandor_piedra_boca\nshow resplandor_piedra_frente\n" +
			"show espejo_3\nwait 1\nclickon espejo_3\nwait 0.7\nget S2__Espejos_activos.espejo3_posicion\nshow espejo_3\nshow rayo_3_2\n" +
			"wait 4\nscreen\nwait 5\n", "", datos);
		Assert.Contains("activo=False", Ver(s, "rayo_3_2")[0]);
		Assert.Contains("_cinematica_final_echo = True", s);
		foreach (string parte in new[] { "ojo_izq", "ojo_der", "boca", "frente" })
			Assert.Contains("emit=True", Ver(s, "resplandor_piedra_" + parte)[0]);
		// A turn during the closing scene moves neither the beams nor the mirror.
		Assert.Contains("espejo3_posicion = 3", s);
		Assert.Contains("activo=True", Ver(s, "rayo_3_2")[1]);
		Assert.Equal(Ver(s, "espejo_3")[0], Ver(s, "espejo_3")[1]);
		// Kirm's loader shows level 3's end text, saves the level as finished and loads level 1 once.
		Assert.Contains("THIS IS JUST THE FIRST DOOR.", s);
		Assert.Single(Regex.Matches(s, "Nivel cargado: 1"));
		Assert.Matches("<sabiduria_2>\\s*<terminada>true", File.ReadAllText(Path.Combine(datos, "saveGames.xml")));
	}

	[Fact]
	public void la_camara_sigue_a_kirm()
	{
		string s = Jugar.Correr(3, "click 1300 400\nwait 2\nshow kirm\nshow camara_principal\nget S2__camara.activo\n");
		string pos = Regex.Match(Ver(s, "kirm")[0], "pos=\\([^)]*\\)").Value;
		Assert.NotEqual("pos=(0.0, 0.0, 0.0)", pos);
		Assert.Contains(pos, Ver(s, "camara_principal")[0]);
		Assert.Contains("S2__camara.activo = True", s);
	}

	[Fact]
	public void la_estrella_se_hunde_muestra_el_teletransporte_guarda_y_carga_el_nivel_1()
	{
		string datos = Directory.CreateTempSubdirectory("datos-").FullName;
		string s = Jugar.Correr(3, "wait 0.2\nclick 114 994\nwait 0.4\nshow Estrella_Guia\nshow teletransporter\nwait 3\n", "", datos);
		Assert.StartsWith("-", Regex.Match(Ver(s, "Estrella_Guia")[0], "pos=\\([^,]+, ([^,]+)").Groups[1].Value);
		Assert.Contains("activo=True", Ver(s, "teletransporter")[0]);
		Assert.Contains("Suena teletransporte en teletransporter", s);
		Assert.Contains("Nivel cargado: 1", s);
		Assert.Matches("<sabiduria_2>\\s*<terminada>true", File.ReadAllText(Path.Combine(datos, "saveGames.xml")));
	}
}
