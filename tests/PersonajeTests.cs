// C1 and C2 (jobs.md): kirm walked by clicks, his locks, and turn requests reaching the animator.
using UnityEngine;
using Xunit;

public class PersonajeTests
{
	[Fact]
	public void C1_un_clic_en_el_suelo_pone_la_marca_y_lleva_a_kirm_alli()
	{
		string s = Jugar.Correr(1, "click 960 300\nshow marca(Clone)\nwait 4\nshow kirm\n");
		Assert.Contains("marca(Clone): activo=True", s);
		Assert.Contains("kirm: activo=True tag=Player pos=(0.0, 0.0, -4.9)", s);
		Assert.Contains("Speed=0", Jugar.Tras(s, "kirm: activo"));
	}

	[Fact]
	public void C1_la_marca_se_va_a_los_07_segundos()
	{
		string s = Jugar.Correr(1, "click 960 300\nwait 0.8\nshow marca(Clone)\n");
		Assert.Contains("no hay objeto marca(Clone)", s);
	}
}
