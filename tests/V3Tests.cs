// The coconut launcher of the V3 scene and its test walker (ExampleClass).
using Xunit;

public class V3Tests
{
	/// <summary>
	/// Prints the four launchers, whose target and colour lines the tests match.
	/// </summary>
	const string Lanzadores = "show lanzacoco_1\nshow lanzacoco_2\nshow lanzacoco_3\nshow lanzacoco_4\n";

	[Fact]
	public void k_lanza_un_coco_a_kirm_que_lo_mata_y_cae_al_suelo_hasta_que_se_quita()
	{
		// After key k, the launcher targets kirm; 9 s later his death trigger has fired and both
		// hit effects have played once.
		string s = Jugar.Correr(6, "key k\n" + Lanzadores + "wait 0.1\nshow kirm_admiracion\nwait 9\nshow kirm\nshow Hit\nshow Black_Hit\n"
			+ "get Physics.gravity\nget V3_animationEvents_kirm.objetivo\nwait 5\nshow V3_coco(Clone)\nwait 7\nshow V3_coco(Clone)\n");
		Assert.Contains("objetivo=  1", s);
		Assert.Contains("color=RGBA(1.000, 0.000, 0.000, 1.000)", s);
		Assert.Contains("particulas: emit=True", Jugar.Tras(s, "kirm_admiracion:"));
		Assert.Contains("animator: estado=Idle muerte=\"trigger\"", Jugar.Tras(s, "kirm: activo"));
		Assert.Contains("reproducido=1", Jugar.Tras(s, "Hit: activo"));
		Assert.Contains("reproducido=1", Jugar.Tras(s, "Black_Hit: activo"));
		// Stopped by kirm, it falls under the weak gravity the hit sets and lies on the floor.
		Assert.Contains("Physics.gravity = (0.0, -0.1, 0.0)", s);
		// The coconut lies at height 0.2 with zero velocity and gravity on, and it is gone 7 s
		// after it was first shown lying there.
		Assert.Matches(@"V3_coco\(Clone\): activo=True tag=Untagged pos=\([-\d.]+, 0\.2, [-\d.]+\)", s);
		Assert.Contains("velocidad=(0.0, 0.0, 0.0) gravedad=True", s);
		Assert.Contains("V3_animationEvents_kirm.objetivo = False", s);
		Assert.Contains("no hay objeto V3_coco(Clone)", s);
	}

	[Fact]
	public void s_prefiere_a_suri_luego_a_kirm_y_sin_objetivo_el_lanzador_se_pone_azul()
	{
		string s = Jugar.Correr(6, "key s\nwait 0.1\nshow suri_admiracion\nwait 9\nshow suri\nshow kirm\n"
			+ "key s\nwait 10\nshow kirm\nkey k\n" + Lanzadores);
		// primero holds the output from before the first kirm target, that is, from the first s
		// press. That press must have aimed at suri and killed only her.
		string primero = s.Substring(0, s.IndexOf("objetivo=  1"));
		Assert.Contains("objetivo=  2", primero);
		Assert.Contains("particulas: emit=True", Jugar.Tras(primero, "suri_admiracion:"));
		Assert.Contains("muerte=\"trigger\"", Jugar.Tras(primero, "suri: activo"));
		Assert.DoesNotContain("muerte", Jugar.Tras(primero, "kirm: activo"));
		// The second s press, with suri dead, aims at kirm. A final k press with nobody left turns
		// the launcher blue, and a target of 0 is never printed.
		Assert.Contains("muerte=\"trigger\"", Jugar.Tras(s, "kirm: activo"));
		Assert.DoesNotContain("objetivo=  0", s);
		Assert.Contains("color=RGBA(0.000, 0.000, 1.000, 1.000)", s);
	}

	[Fact]
	public void el_caminante_va_donde_se_hace_clic_y_su_Velocidad_sigue_a_su_rapidez()
	{
		// The walker moves at 3.5 half a second after the click, then stands at the clicked point
		// with Velocidad 0.
		string s = Jugar.Correr(6, "click 1500 250\nwait 0.5\nshow caminante\nwait 3\nshow caminante\n");
		Assert.Contains("Velocidad=3.5", s);
		Assert.Contains("caminante: activo=True tag=Untagged pos=(7.5, 0.0, -5.7)", s);
		Assert.Contains("Velocidad=0", Jugar.Tras(s, "caminante: activo"));
	}
}

[Collection("motor")]
public class V3EnProcesoTests
{
	/// <summary>
	/// One press of 0 gives 4.9. Two presses of 9 give 5 rather than 5.1, because the interval
	/// stops at 5. From 0.05, one press of 0 gives 0 rather than a negative value.
	/// </summary>
	[Fact]
	public void las_teclas_9_y_0_cambian_el_intervalo_de_lanzamiento_entre_0_y_5()
	{
		Jugador j = new Jugador(new System.IO.StringWriter());
		j.Empezar(6, 1920, 1080, 0, System.IO.Directory.CreateTempSubdirectory("datos-").FullName);
		V3_lanzacoco lanzador = UnityEngine.GameObject.Find("lanzacoco").GetComponent<V3_lanzacoco>();
		j.Ejecutar("key 0");
		Assert.Equal(4.9f, lanzador.VelocidadLanzamiento, 3);
		j.Ejecutar("key 9"); j.Ejecutar("key 9"); j.Ejecutar("wait 0.1");
		Assert.Equal(5f, lanzador.VelocidadLanzamiento);
		lanzador.VelocidadLanzamiento = 0.05f;
		j.Ejecutar("key 0"); j.Ejecutar("wait 0.1");
		Assert.Equal(0f, lanzador.VelocidadLanzamiento);
	}
}
