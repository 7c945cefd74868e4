// S3, build index 5 (gongs): kirm with the stick events and the jump helper, four sticks, two gongs
// with their marks, waves and sounds under a parent that holds mirar_1, the columns they move, four
// camera zones with their cameras, and the trailer lights.
using UnityEngine;

public static partial class Escenas
{
	static partial void NivelS3()
	{
		Camera principal = Comun();
		GameObject kirm = Kirm(Vector3.zero);

		// The sticks on their rack; the one in kirm's hand starts hidden.
		Transform[] sticks = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject s = Objeto("stick_gong" + (i + 1), new Vector3(-2.4f + 0.6f * i, 0.1f, 3));
			Caja(s, new Vector3(0.2f, 0.2f, 0.8f));
			s.AddComponent<MeshRenderer>();
			s.AddComponent<Animation>().clip = new AnimationClip { name = "patada_stick" };
			s.AddComponent<S3_stick>().kirm = kirm;
			sticks[i] = s.transform;
		}
		GameObject enMano = Objeto("stick_kirm", new Vector3(0.4f, 1, 0), kirm.transform);
		enMano.AddComponent<MeshRenderer>().enabled = false;
		S3_animacion_events_kirm eventos = kirm.AddComponent<S3_animacion_events_kirm>();
		eventos.stick_1 = sticks[0]; eventos.stick_2 = sticks[1]; eventos.stick_3 = sticks[2]; eventos.stick_4 = sticks[3];
		eventos.stick_kirm = enMano.transform;

		// The jump helper's points.
		cinematica_saltos saltos = kirm.AddComponent<cinematica_saltos>();
		saltos.salto1_0 = Objeto("salto1_0", new Vector3(2, 0, 2)).transform;
		saltos.salto1_1 = Objeto("salto1_1", new Vector3(4, 0, 0)).transform;

		// The gongs: each one's sound, clickable face, mark in front (solid until a click asks the walk)
		// and waves, under a parent that holds the point kirm turns to.
		Transform gongs = Objeto("gongs", new Vector3(4.5f, 0, 8)).transform;
		Objeto("mirar_1", new Vector3(4.5f, 0, 9), gongs);
		Transform[] marcas = new Transform[2];
		S3_gong[] caras = new S3_gong[2];
		for (int i = 0; i < 2; i++)
		{
			float x = 3 + 3 * i;
			GameObject gong = Objeto("gong" + (i + 1), new Vector3(x, 0, 8), gongs);
			Sonido(gong, "golpe_gong" + (i + 1), 3);
			GameObject cara = Objeto("cara_gong" + (i + 1), new Vector3(x, 1.5f, 8), gong.transform);
			Caja(cara, new Vector3(1.4f, 1.4f, 0.2f));
			caras[i] = cara.AddComponent<S3_gong>();
			caras[i].kirm = kirm.transform;
			GameObject marca = Objeto("marca_gong" + (i + 1), new Vector3(x, 0, 6.5f), gong.transform);
			Caja(marca, new Vector3(1, 0.1f, 1));
			marca.AddComponent<S3_gong_marca>().kirm = kirm.transform;
			marcas[i] = marca.transform;
			Objeto("ondas", new Vector3(x, 1.5f, 8), gong.transform).AddComponent<ParticleEmitter>().emit = false;
		}

		// The columns the gongs move.
		S3_movimiento_columnas columnas = Objeto("columnas", Vector3.zero).AddComponent<S3_movimiento_columnas>();
		columnas.columna1 = Objeto("columna1", new Vector3(3, 2, 12));
		columnas.columna2 = Objeto("columna2", new Vector3(6, 2, 12));
		Caja(columnas.columna1, new Vector3(1, 4, 1));
		Caja(columnas.columna2, new Vector3(1, 4, 1));

		// Camera zones (Ignore Raycast, so clicks pass through them) and their cameras, also tagged
		// MainCamera: while one shows, clicks go through it.
		GameObject Zona(string nombre, Vector3 centro, Vector3 medida, Vector3 camara)
		{
			GameObject z = Objeto(nombre, centro);
			z.layer = 2;
			Caja(z, medida, true);
			GameObject c = Camara(nombre.Replace("trigger_", ""), camara, centro, true).gameObject;
			c.AddComponent<GrayscaleEffect>().enabled = false;
			c.SetActive(false);
			return c;
		}
		GameObject gongsCam = Zona("trigger_camara_gongs", new Vector3(4.5f, 0, 6.5f), new Vector3(6, 2, 4), new Vector3(4.5f, 5, 0));
		GameObject serp1 = Zona("trigger_camara_serpiente_1", new Vector3(-6, 0, 0), new Vector3(4, 2, 4), new Vector3(-6, 8, -8));
		GameObject serp2 = Zona("trigger_camara_serpiente_2", new Vector3(-6, 0, 7), new Vector3(4, 2, 4), new Vector3(-6, 8, 14));
		GameObject salida = Zona("trigger_camara_salida", new Vector3(2, 0, -6), new Vector3(4, 2, 4), new Vector3(2, 8, -14));
		foreach (string n in new[] { "trigger_camara_gongs", "trigger_camara_serpiente_1", "trigger_camara_serpiente_2", "trigger_camara_salida" })
		{
			S3_control_camaras cc = GameObject.Find(n).AddComponent<S3_control_camaras>();
			cc.camara_main = principal.gameObject;
			cc.camara_gongs = gongsCam; cc.camara_serpiente_1 = serp1; cc.camara_serpiente_2 = serp2; cc.camara_salida = salida;
			cc.trigger_camara_gongs = GameObject.Find("trigger_camara_gongs");
			cc.trigger_camara_serpiente_1 = GameObject.Find("trigger_camara_serpiente_1");
			cc.trigger_camara_serpiente_2 = GameObject.Find("trigger_camara_serpiente_2");
			cc.trigger_salida = GameObject.Find("trigger_camara_salida");
		}
		foreach (S3_gong g in caras)
		{
			g.marca1 = marcas[0]; g.marca2 = marcas[1];
			g.trigger_camara_gongs = GameObject.Find("trigger_camara_gongs");
		}

		// The trailer lights.
		S3_iluminacion_trailer luces = Objeto("iluminacion_trailer", new Vector3(0, 6, 0)).AddComponent<S3_iluminacion_trailer>();
		Transform Luz(string nombre, Vector3 p)
		{
			GameObject l = Objeto(nombre, p, luces.transform);
			l.AddComponent<Light>();
			return l.transform;
		}
		luces.punto1 = Luz("luz_punto1", new Vector3(-6, 4, 0));
		luces.punto2 = Luz("luz_punto2", new Vector3(-6, 4, 7));
		luces.punto3 = Luz("luz_punto3", new Vector3(3, 4, 8));
		luces.punto4 = Luz("luz_punto4", new Vector3(6, 4, 8));
		luces.area = Luz("luz_area", new Vector3(0, 8, 0));
	}
}
