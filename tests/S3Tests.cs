// Level 5 (S3): sticks and gongs, camera zones, the trailer keys.
using Xunit;

public class S3Tests
{
	/// <summary>
	/// Returns the text from the first desde up to the next hasta, or to the end if there is none.
	/// The search starts past desde's length so the marker itself is skipped; for example, Entre(s,
	/// "luz_area:", "luz_punto3:") isolates the area light's block.
	/// </summary>
	static string Entre(string s, string desde, string hasta)
	{
		string t = Jugar.Tras(s, desde);
		int i = t.IndexOf(hasta, desde.Length, System.StringComparison.Ordinal);
		return i < 0 ? t : t.Substring(0, i);
	}

	[Fact]
	public void kirm_coge_un_palo_y_golpea_el_gong_que_mueve_su_columna()
	{
		// The pick-up clip's events are sent to kirm by hand: the kick, the grab and later the
		// drop, in that order.
		string s = Jugar.Correr(5, "clickon stick_gong2\nsend kirm disparador coger_stick_gong_patada\n"
			+ "send kirm disparador coger_stick_gong_cogido\nshow stick_gong2\nshow stick_kirm\nget S3_gong.stickCogido\n"
			+ "clickon trigger_camara_gongs\nwait 4\nget Camera.main\n"
			+ "clickon cara_gong1\nwait 5\nshow kirm\nshow columna1\nclickon cara_gong1\nwait 0.3\n"
			+ "show gongs/gong1/ondas\nwait 0.2\nshow gongs/gong1/ondas\nwait 0.6\nshow gongs/gong1/ondas\n"
			+ "send kirm disparador coger_stick_gong_soltar\nclickon cara_gong1\nwait 0.6\n"
			+ "clickon salto1_0\nwait 3\nshow gongs/gong1/marca_gong1\nshow columna1\nshow stick_gong2\nshow stick_kirm\nget S3_gong.stickCogido\n");
		Assert.Contains("Animacion patada_stick en stick_gong2", s);
		// palos[1] is the output after the pick-up and palos[2] the output after the drop; within
		// each, the text before "stick_kirm:" belongs to the floor stick and the rest to the stick
		// in kirm's hand.
		string[] palos = s.Split("stick_gong2: activo");
		Assert.Contains("renderer: enabled=False", palos[1].Split("stick_kirm:")[0]);
		Assert.Contains("renderer: enabled=True", palos[1].Split("stick_kirm:")[1]);
		Assert.Contains("S3_gong.stickCogido = True", palos[1]);
		// The gong is clicked from the gongs camera, shown since the floor click made in the main view.
		Assert.Contains("Camera.main = camara_gongs", s);
		// Isolates kirm's block after his walk to gong 1, so position, strike trigger and turn
		// angle are all read from the arrival.
		string llegada = Entre(s, "\nkirm: activo", "columna1:");
		Assert.Contains("pos=(3.0, 0.0, 6.5)", llegada);
		Assert.Contains("S3_GolpearGong=\"trigger\"", llegada);
		Assert.Contains("anguloDeGiro=67.9", llegada);
		Assert.Contains("columna1: activo=True tag=Untagged pos=(3.0, 4.0, 12.0)", s);
		// The second strike: sound and waves 0.4 s after the click, waves for 0.5 s.
		string[] ondas = s.Substring(s.IndexOf("columna1: activo")).Split("ondas: activo");
		Assert.Equal(4, ondas.Length);
		Assert.DoesNotContain("Suena", ondas[0]);
		Assert.Contains("emit=False", ondas[1]);
		Assert.Contains("Suena golpe_gong1 en gong1", ondas[1]);
		Assert.Contains("emit=True", ondas[2]);
		Assert.Contains("emit=False", ondas[3]);
		// With the stick dropped on the mark, a click on the gong no longer strikes it.
		Assert.DoesNotContain("Suena", ondas[3]);
		// After the drop, the mark's trigger is off, and column 1 has come down from y 4 to y 2.
		Assert.Contains("trigger=False", Entre(s, "marca_gong1: activo", "columna1:"));
		Assert.Contains("columna1: activo=True tag=Untagged pos=(3.0, 2.0, 12.0)", Jugar.Tras(s, "marca_gong1: activo"));
		// Dropped: back where the first stick lay, shown, and the hand empty.
		Assert.Contains("=True tag=Untagged pos=(-2.4, 0.1, 3.0)", palos[2]);
		Assert.Contains("renderer: enabled=True", palos[2].Split("stick_kirm:")[0]);
		Assert.Contains("renderer: enabled=False", palos[2].Split("stick_kirm:")[1]);
		Assert.Contains("S3_gong.stickCogido = False", palos[2]);
	}

	[Fact]
	public void cada_zona_muestra_su_camara_y_al_salir_vuelve_la_principal()
	{
		// Kirm is sent into the snake zone and then into the exit zone; Camera.main is read 2.5 s,
		// 1.6 s and 3.6 s into those moves.
		string s = Jugar.Correr(5, "clickon trigger_camara_serpiente_1\nwait 2.5\nget Camera.main\n"
			+ "clickon trigger_camara_salida\nwait 1.6\nget Camera.main\nwait 2\nget Camera.main\nshow camara_serpiente_1\n");
		// c[1] is the snake camera; c[2] is still the main camera 1.6 s into the exit move; c[3]
		// is the exit camera 2 s later.
		string[] c = s.Split("Camera.main = ");
		Assert.StartsWith("camara_serpiente_1", c[1]);
		Assert.StartsWith("Main Camera", c[2]);
		Assert.StartsWith("camara_salida", c[3]);
		Assert.Contains("camara_serpiente_1: activo=False", s);
	}

	[Fact]
	public void teclas_del_trailer_luces_saltos_y_giros()
	{
		string s = Jugar.Correr(5, "key 3\nkey 9\nshow kirm\nkey 4\nkey 0\nshow kirm\nkey 1\nwait 0.1\nshow kirm\n"
			+ "get Control_personaje.desactivarRaton\nkey 2\nwait 0.1\nshow kirm\nkey 5\nkey 9\n"
			+ "show luz_area\nshow luz_punto3\nshow luz_punto4\nshow luz_punto1\n");
		// k[1] follows keys 3 and 9 (a 90° turn), k[2] follows keys 4 and 0 (180°), k[3] follows
		// key 1 (kirm at x 4, agent and mouse off), and k[4] follows key 2 (agent back on).
		string[] k = s.Split("kirm: activo");
		Assert.Contains("anguloDeGiro=90 turn=True", k[1]);
		Assert.Contains("anguloDeGiro=180 turn=True", k[2]);
		Assert.Contains("pos=(4.0, 0.0, 0.0)", k[3]);
		Assert.Contains("agente: enabled=False", k[3]);
		Assert.Contains("desactivarRaton = True", k[3]);
		Assert.Contains("agente: enabled=True", k[4]);
		Assert.Contains("intensidad=0.99", Entre(s, "luz_area:", "luz_punto3:"));
		Assert.Contains("intensidad=0.99", Jugar.Tras(s, "luz_punto3:"));
		Assert.Contains("intensidad=1.01", Jugar.Tras(s, "luz_punto4:"));
		// The trailing newline tells an intensity of exactly 1 apart from 1.01.
		Assert.Contains("intensidad=1\n", Jugar.Tras(s, "luz_punto1:"));
	}
}
