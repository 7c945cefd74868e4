// Level 4 (E2): the foggy swamp, the spirit world and the singing stones, built as its scene holds
// them. Seen from the centre camera at (0,12,-12): kirm starts at (0,0,-8) and walks to the start
// point (0,0,-3); the four stones stand in a row at z=5 (coro, cuerda, trombon, xilo, one set per
// world); the fog zones lie behind them at z=10 with their destinations at z=14; the stump sits
// apart at (7,0,0) so that no fog walk crosses it; the camera zones and the end buttons lie at the
// sides. Helper triggers that are never clicked are on layer 2 (Ignore Raycast), so clicks reach
// what lies behind them. Public fields are wired by name: each field takes the object that the
// table below gives that name (GameObject, Transform or a component of it), then the few fields
// named alike in different scripts are set by hand.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Escenas
{
	static partial void NivelE2()
	{
		Dictionary<string, GameObject> n = new Dictionary<string, GameObject>();
		GameObject O(string nombre, Vector3 pos, GameObject padre = null)
		{
			GameObject g = Objeto(nombre, pos, padre != null ? padre.transform : null);
			n[nombre] = g;
			return g;
		}
		// A trigger lying on the floor; unless clickable it ignores the mouse ray.
		GameObject Zona(string nombre, Vector3 pos, Vector3 medida, GameObject padre = null, bool raton = false, bool activo = true)
		{
			GameObject g = O(nombre, pos, padre);
			BoxCollider c = Caja(g, medida, true);
			c.center = new Vector3(0, medida.y / 2, 0);
			c.enabled = activo;
			if (!raton) g.layer = 2;
			return g;
		}
		GameObject Voz(string nombre, string clip, float segundos, bool loop = false, GameObject padre = null)
		{
			GameObject g = O(nombre, Vector3.zero, padre);
			Sonido(g, clip, segundos, loop);
			return g;
		}
		GameObject Cam(string nombre, Vector3 pos, Vector3 mira)
		{
			GameObject g = O(nombre, pos);
			g.transform.LookAt(mira);
			g.AddComponent<Camera>();
			return g;
		}
		GameObject Particulas(string nombre, Vector3 pos, GameObject padre = null, bool activo = true)
		{
			GameObject g = O(nombre, pos, padre);
			g.AddComponent<ParticleSystem>();
			g.SetActive(activo);
			return g;
		}
		void Alias(string nombre, string de) { n[nombre] = n[de]; }

		// The overlay and the level's main camera: camara_intro starts low behind kirm and pans to
		// the centre camera's pose at the end of the intro; it is the real world's camera.
		Camera principal = Comun();
		O("reestablece", Vector3.zero).AddComponent<E2_reestablece_staticas>();
		GameObject camIntro = principal.gameObject;
		camIntro.name = "camara_intro";
		n["camara_intro"] = camIntro;
		camIntro.transform.position = new Vector3(0, 8, -20);
		camIntro.transform.LookAt(new Vector3(0, 0, -4));
		camIntro.AddComponent<movimiento_camara_paneado>().enabled = false;
		Alias("camara_real", "camara_intro");
		Vector3 centro = new Vector3(0, 12, -12);
		Cam("camara_centro", centro, Vector3.zero);
		Cam("camara_centro_esp", centro, Vector3.zero);
		GameObject camEsp = Cam("camara_espiritu", centro, Vector3.zero);
		camEsp.AddComponent<AudioListener>().enabled = false;
		camEsp.AddComponent<GrayscaleEffect>().enabled = false;
		Alias("camara_especial", "camara_espiritu");
		Alias("camaraEspiritu", "camara_espiritu");
		O("camara_baile", new Vector3(3, 2.5f, -5)).transform.LookAt(new Vector3(7, 1, 0));
		Alias("camaraBaile", "camara_baile");

		// The stones: one set per world, the spirit set hidden until the first switch.
		GameObject normal = O("piedras_mundo_normal", Vector3.zero), espiritu = O("piedras_mundo_espiritu", Vector3.zero);
		Alias("piedrasMundoNormal", "piedras_mundo_normal");
		Alias("piedrasMundoSpiritu", "piedras_mundo_espiritu");
		string[] piedras = { "coro", "cuerda", "trombon", "xilo" };
		for (int i = 0; i < 4; i++)
			foreach (GameObject mundo in new[] { normal, espiritu })
			{
				GameObject p = O(piedras[i] + (mundo == normal ? "_real" : ""), new Vector3(-4.5f + 3 * i, 0, 5), mundo);
				Caja(p, new Vector3(1.2f, 2, 1.2f)).center = Vector3.up;
				p.AddComponent<E2_piedras_animation>();
				p.AddComponent<E2_seleccion_piedra>();
			}
		espiritu.SetActive(false);
		foreach (string p in piedras)
		{
			string a = p == "cuerda" ? "dobro" : p == "xilo" ? "xilofono" : p;
			n[p + "_look"] = n[a + "_esp"] = n[p];
			n[a] = n[p];
			string m = p == "cuerda" ? "dobro" : p;
			n[m + "Real"] = n[m + "Normal"] = n[p + "_real"];
		}

		// The stump: clicked, stood on (its trigger is also the music puzzle's) and its helpers.
		GameObject tocon = O("Tocon", new Vector3(7, 0, 0));
		Caja(tocon, new Vector3(2, 0.6f, 2), true).center = new Vector3(0, 0.3f, 0);
		Zona("tocon_posicion", new Vector3(7, 0, 0), new Vector3(0.6f, 0.2f, 0.6f), tocon, false, false);
		Zona("tocon_orientacion", new Vector3(0, 0, 5), new Vector3(0.4f, 0.4f, 0.4f), null, false, false);
		n["tocon"] = tocon;
		Alias("posicion", "tocon_posicion");
		Alias("toconPosicion", "tocon_posicion");
		Alias("orientacion", "tocon_orientacion");
		Alias("toconOrientacion", "tocon_orientacion");
		foreach (string p in piedras)
			for (int i = 0; i < 3; i++)
			{
				AudioSource pista = Voz(p + "_" + i, "musica_" + p + "_" + i, 8, true, tocon).GetComponent<AudioSource>();
				pista.mute = pista.playOnAwake = true;
			}
		Voz("tambor", "tambor", 8, true, tocon);
		Voz("musica_ambiente", "ambiente_pantano", 30, true);
		Alias("fxSoundAmbiente", "musica_ambiente");
		Voz("musica_ambiente_espiritu", "ambiente_espiritu", 30, true).GetComponent<AudioSource>().playOnAwake = true;
		foreach (string f in new[] { "", "Coro", "Dobro", "Xilo", "Trombon" })
			Voz("bgmFinal" + f, "final" + f.ToLower(), 20, true).GetComponent<AudioSource>().volume = 0;

		// Fog paths: kirm's start point and intro trigger, the zones (clicked) and their ends.
		Zona("zona_intro", new Vector3(0, 0, -6), new Vector3(3, 1, 1));
		Zona("puntoDeInicio", new Vector3(0, 0, -3), new Vector3(1.5f, 1, 1.5f));
		Zona("puntoDeInicio2", new Vector3(0, 0, -3), new Vector3(1.5f, 1, 1.5f));
		Alias("punto_inicio", "puntoDeInicio");
		Alias("punto_inicio2", "puntoDeInicio2");
		for (int i = 0; i < 3; i++)
		{
			float x = i == 0 ? 0 : i == 1 ? -8 : 8;
			Zona("zona_" + i, new Vector3(x, 0, 10), new Vector3(3, 0.5f, 2), null, true, false).AddComponent<E2_seleccionCaminoNiebla>();
			Zona("destino_" + i, new Vector3(x * 9 / 8, 0, 14), new Vector3(1.5f, 1, 1.5f), null, false, false);
		}
		Zona("destino_fin", new Vector3(0, 0, 17), new Vector3(1.5f, 1, 1.5f), null, false, false);

		// Camera zones (in "tiggers", off for the dance) and their cameras.
		GameObject tiggers = O("tiggers", Vector3.zero);
		string[] camaras = { "centro", "t0", "t1", "t2", "t3", "t4" };
		Vector3[] dondeCam = { new Vector3(0, 0, -10), new Vector3(-12, 0, -3), new Vector3(12, 0, -3), new Vector3(-6, 0, -7), new Vector3(6, 0, -7), new Vector3(0, 0, 22) };
		for (int i = 0; i < 6; i++)
		{
			Zona(camaras[i], dondeCam[i], new Vector3(3, 1, 3), tiggers).AddComponent<E2_Control_camaras>();
			n[i == 0 ? "camaraCentro" : "camara" + (i - 1)] = Cam("camara_zona_" + (i == 0 ? "centro" : "" + (i - 1)), dondeCam[i] + new Vector3(0, 6, -8), dondeCam[i]);
		}

		// The end buttons, shown after the final scene: walking into one ends the level.
		GameObject finales = O("tiggers_final", Vector3.zero);
		Vector3[] dondeFin = { new Vector3(-14, 0, 6), new Vector3(14, 0, 6), new Vector3(0, 0, 20) };
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Zona("fin" + (i + 1) + "_boton", dondeFin[i], new Vector3(2, 1, 2), finales, true);
			O("fin" + (i + 1) + "_destino", dondeFin[i], b);
			b.AddComponent<E2_botones_final>();
		}
		finales.SetActive(false);

		// Voices (short, medium, long per stone), Hoku's voice and the subtitles.
		string[] voces = { "Trombon", "Xilofono", "Dobro", "Pacmans" }, largos = { "Corta", "Media", "Larga" };
		foreach (string v in voces)
			for (int j = 0; j < 3; j++)
			{
				Voz("voz" + v + largos[j], "voz_" + v.ToLower() + "_" + largos[j].ToLower(), 1 + j);
				if (v == "Pacmans") Alias("vozCoro" + largos[j], "voz" + v + largos[j]);
			}
		GameObject hoku = O("vozHoku", Vector3.zero);
		hoku.AddComponent<E2_vozHoku>().voces = new[] { Clip("hoku_1", 2), Clip("hoku_2", 2), Clip("hoku_3", 2), Clip("hoku_4", 2) };
		foreach (string t in new[] { "coro", "cuerda", "trombon", "xilo", "kirm", "estrella" })
			O(t + "_guitext", Vector3.zero).AddComponent<E2_Cinematicas_Textos>();
		Alias("coroGuiText", "coro_guitext");
		Alias("dobroGuiText", "cuerda_guitext");
		Alias("trombonGuiText", "trombon_guitext");
		Alias("xiloGuiText", "xilo_guitext");

		// The world's looks: fog, flash light, whooshes, water, effects and floors per world, the
		// wisps of the final scene and the stones' notes.
		GameObject niebla = O("niebla", Vector3.zero);
		foreach (string f in new[] { "niebla_real_1", "niebla_real_2", "niebla_real_fondo" }) Particulas(f, new Vector3(0, 0, 10), niebla);
		O("luz_cambio", new Vector3(0, 5, 0)).AddComponent<Light>().gameObject.SetActive(false);
		Voz("whooshIn", "whoosh_in", 1);
		Voz("whooshOut", "whoosh_out", 1);
		O("agua", new Vector3(-10, 0, 8)).AddComponent<ParticleEmitter>().gameObject.AddComponent<E2_Control_agua>();
		GameObject fx = O("fx", Vector3.zero);
		Particulas("fx_real", Vector3.zero, fx);
		Particulas("fx_espiritu", Vector3.zero, fx);
		O("suelo_real", Vector3.zero, fx).AddComponent<MeshRenderer>();
		O("suelo_esp", Vector3.zero, fx).AddComponent<MeshRenderer>();
		fx.AddComponent<E2_fx>();
		Particulas("fuegoFatuos", new Vector3(0, 2, 8), null, false);
		foreach (string p in piedras) Particulas(p + "_fx", n[p].transform.position + Vector3.up * 2.5f, null, false);

		// kirm, his star and the teleporter.
		GameObject kirm = Kirm(new Vector3(0, 0, -8));
		n["kirm"] = n["kirm_control"] = n["target"] = kirm;
		n["kirm_lookat"] = kirm.transform.Find("kirm_lookat").gameObject;
		kirm.AddComponent<FadeInLevelLoader>();
		kirm.AddComponent<entrada_salida_espiritu_kirm>();
		E2_kirm_perdido perdido = kirm.AddComponent<E2_kirm_perdido>();
		perdido.splash16_9 = new Texture2D(1, 1) { name = "splash16_9" };
		perdido.splash16_10 = new Texture2D(1, 1) { name = "splash16_10" };
		perdido.splash4_3 = new Texture2D(1, 1) { name = "splash4_3" };
		Voz("teletransporter", "teletransporte", 3, false, kirm).transform.position = kirm.transform.position;
		GameObject estrella = O("estrella", kirm.transform.position + new Vector3(1, 1.5f, 0), kirm);
		O("bola", estrella.transform.position, estrella).AddComponent<MeshRenderer>();
		Estrella_Guia guia = estrella.AddComponent<Estrella_Guia>();
		guia.normalMaterial = new Material { name = "estrella_normal" };
		guia.hablandoMaterial = new Material { name = "estrella_hablando" };

		O("cinematicas", Vector3.zero).AddComponent<E2_Cinematicas_corrutinas>();
		O("control_dialogos", Vector3.zero).AddComponent<E2_control_dialogos>();
		tocon.AddComponent<E2_irATocon>();
		tocon.AddComponent<E2_Control_musica>();

		foreach (GameObject g in new List<GameObject>(n.Values))
			foreach (MonoBehaviour c in g.GetComponents<MonoBehaviour>())
				CablearE2(c, n);
		// Fields named alike that mean other objects here.
		entrada_salida_espiritu_kirm cambio = kirm.GetComponent<entrada_salida_espiritu_kirm>();
		cambio.trombon = n["trombon_real"];
		cambio.xilofono = n["xilo_real"];
		cambio.dobro = n["cuerda_real"];
		cambio.coro = n["coro_real"];
		foreach (string c in camaras) n[c].GetComponent<E2_Control_camaras>().quetrigger = n[c];
		for (int i = 1; i <= 3; i++) n["fin" + i + "_boton"].GetComponent<E2_botones_final>().destino = n["fin" + i + "_destino"].transform;
		foreach (string p in piedras) n[p + "_guitext"].GetComponent<E2_Cinematicas_Textos>().ancla = n[p].transform;
		n["kirm_guitext"].GetComponent<E2_Cinematicas_Textos>().ancla = kirm.transform;
	}

	/// <summary>Sets each empty public field of a level-4 script to the object named like it.</summary>
	static void CablearE2(MonoBehaviour c, Dictionary<string, GameObject> n)
	{
		if (c.GetType().Assembly != typeof(E2_kirm_perdido).Assembly) return;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (!n.TryGetValue(f.Name, out GameObject go) || !(f.GetValue(c) is null)) continue;
			object v = f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(Transform) ? go.transform
				: typeof(Component).IsAssignableFrom(f.FieldType) ? go.GetComponent(f.FieldType) : null;
			if (v != null) f.SetValue(c, v);
		}
	}
}
