// Kirm walked by clicks, his locks, and turn requests reaching the animator.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs a command script on level 1 through Jugar.Correr and searches the printed text it
/// returns.
/// </summary>
public class PersonajeTests
{
	[Fact]
	public void un_clic_en_el_suelo_pone_la_marca_que_se_va_y_lleva_a_kirm_alli()
	{
		// The mark is shown right after the click and is gone 0.8 s later; 3 s after that, kirm
		// has reached the clicked point.
		string s = Jugar.Correr(1, "click 960 300\nshow marca(Clone)\nwait 0.8\nshow marca(Clone)\nwait 3\nshow kirm\n");
		Assert.Contains("marca(Clone): activo=True", s);
		Assert.Contains("no hay objeto marca(Clone)", s);
		Assert.Contains("kirm: activo=True tag=Player pos=(0.0, 0.0, -4.9)", s);
		// Speed=0 is searched for only after kirm's block, so it shows he stopped on arrival.
		Assert.Contains("Speed=0", Jugar.Tras(s, "kirm: activo"));
	}
}

/// <summary>Runs the player's level 1 scene in this process, to set the requests other scripts set.</summary>
[Collection("motor")]
public class PersonajeEnProcesoTests
{
	/// <summary>
	/// Loads level 1 into this process at 1920×1080, with an empty temporary data folder and a
	/// discarded log, and returns kirm's Animator.
	/// </summary>
	static Animator Empezar()
	{
		new Jugador(new System.IO.StringWriter()).Empezar(1, 1920, 1080, 0, System.IO.Directory.CreateTempSubdirectory("datos-").FullName);
		return GameObject.Find("kirm").GetComponent<Animator>();
	}

	[Fact]
	public void las_banderas_de_bloqueo_sujetan_a_kirm()
	{
		Empezar();
		Jugador j = new Jugador(new System.IO.StringWriter());
		Transform kirm = GameObject.Find("kirm").transform;
		// The flags are static, so the finally block resets them; otherwise they would still hold
		// kirm in later tests of the motor collection.
		try
		{
			Control_personaje.desactivarRaton = true;
			j.Ejecutar("click 960 300"); j.Ejecutar("wait 1");
			Assert.Equal(Vector3.zero, kirm.position);
			Control_personaje.desactivarRaton = false;
			j.Ejecutar("click 960 300"); j.Ejecutar("wait 0.5");
			Control_personaje.pararAgente = true;
			j.Ejecutar("wait 0.1");
			// Sampled 0.1 s after the stop; the position must lie past z -0.5, which shows he
			// walked first, and must be unchanged a second later.
			Vector3 parado = kirm.position;
			j.Ejecutar("wait 1");
			Assert.True(parado.z < -0.5f && parado == kirm.position);
			Control_personaje.desactivarAgente = true;
			j.Ejecutar("click 960 540"); j.Ejecutar("wait 1");
			Assert.Equal(parado, kirm.position);
			Assert.False(kirm.GetComponent<NavMeshAgent>().enabled);
		}
		finally { Control_personaje.desactivarRaton = Control_personaje.pararAgente = Control_personaje.desactivarAgente = false; }
	}

	[Fact]
	public void cada_peticion_de_giro_llega_al_animator_una_vez()
	{
		Animator a = Empezar();
		// A turn request reaches the animator for exactly one frame: turn is set on the first
		// frame and cleared on the next.
		Control_personaje.targetTurn = 90; Control_personaje.doTurn = true;
		Host.Cuadro();
		Assert.True(a.GetBool("turn"));
		Assert.Equal(90, a.GetFloat("anguloDeGiro"));
		Host.Cuadro();
		Assert.False(a.GetBool("turn"));
		Control_personaje.posicionGiroLookAt = new Vector3(-5, 0, 0); Control_personaje.posicionGiroLookAt_bool = true;
		Host.Cuadro();
		Assert.True(a.GetBool("turn"));
		Assert.Equal(-90, a.GetFloat("anguloDeGiro"), 1);
		Control_personaje.giroParadoGrados = 180;
		Host.Cuadro();
		Host.Cuadro();
		Assert.Equal(180, a.GetFloat("anguloDeGiro"));
		// With the animator in Turn, one frame applies the stopped turn: kirm ends at yaw 180, and
		// both the degrees and the look-at flag are cleared.
		a.Estado = "Turn";
		Host.Cuadro();
		Assert.Equal(180, a.transform.eulerAngles.y, 1);
		Assert.Equal(0, Control_personaje.giroParadoGrados);
		Assert.False(Control_personaje.posicionGiroLookAt_bool);
	}
}
