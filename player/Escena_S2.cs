// Level 3 (S2): the mirror stands, the idol and the beams on the stone. kirm starts in the middle;
// the stands stand on a ring 7 m around him (stand 5 behind at the left, 1, 2, the idol ahead, 3,
// 4, 6 behind at the right) so that his straight walks between them cross no other spot. Stands 4,
// 5 and 6 start with a mirror (colours 1, 2, 3), the idol holds colour 4; stands 1 to 3 are empty.
// Each spot starts as the code leaves it when kirm walks away: its trigger and its mirror's collider
// off, the stand (or the idol's hotspot) clickable; a click there opens the spot and sends kirm to it.
using UnityEngine;

public static partial class Escenas
{
	static partial void NivelS2()
	{
		Camera principal = Comun();
		GameObject kirm = Kirm(Vector3.zero);
		kirm.AddComponent<S2__AnimationEvensts_kirm>();
		kirm.AddComponent<FadeInLevelLoader>();

		// The main camera hangs from a rig that follows a point at kirm's feet.
		GameObject rig = Objeto("camara_principal", Vector3.zero);
		principal.transform.parent = rig.transform;
		rig.AddComponent<S2__camara>().camara_seguimiento = Objeto("objetivo_camara", Vector3.zero, kirm.transform);

		GameObject espejoKirm = Objeto("espejo_kirm", new Vector3(0, 1.2f, 0.5f), kirm.transform);
		espejoKirm.AddComponent<MeshRenderer>();
		espejoKirm.SetActive(false);

		// Hoku's star orbits kirm; its teleporter shows when it has sunk.
		GameObject estrella = Objeto("Estrella_Guia", new Vector3(1, 1.5f, 0), kirm.transform);
		Objeto("bola", estrella.transform.position, estrella.transform).AddComponent<MeshRenderer>();
		Estrella_Guia guia = estrella.AddComponent<Estrella_Guia>();
		guia.target = kirm.transform;
		guia.normalMaterial = new Material { name = "estrella_normal" };
		guia.hablandoMaterial = new Material { name = "estrella_hablando" };
		guia.teletransporter = Objeto("teletransporter", Vector3.zero, kirm.transform);
		Sonido(guia.teletransporter, "teletransporte", 2);

		Texture2D[] colores = new Texture2D[4];
		for (int i = 0; i < 4; i++) colores[i] = new Texture2D(1, 1) { name = "espejo_color_" + (i + 1) };
		AudioClip[] sonidos = { Clip("espejo_sonido_1", 1), Clip("espejo_sonido_2", 1), Clip("espejo_sonido_3", 1) };

		// A mirror: clickable only while kirm stands at its spot, with its colour texture.
		GameObject Espejo(string nombre, Vector3 pos, Transform padre, Texture2D color, GameObject marca)
		{
			GameObject e = Objeto(nombre, pos, padre);
			Caja(e, new Vector3(1, 1, 0.2f)).enabled = false;
			e.AddComponent<MeshRenderer>().material.mainTexture = color;
			S2__espejos_rotacion r = e.AddComponent<S2__espejos_rotacion>();
			r.kirm = kirm;
			r.espejo_kirm = espejoKirm.transform;
			r.marcaPosicion = marca;
			return e;
		}

		// Stands by number: ring angle (degrees from straight ahead) and the colour of their mirror
		// (0: the stand is empty).
		int[] angulos = { -60, -30, 30, 60, -120, 120 }, colorDe = { 0, 0, 0, 1, 2, 3 };
		GameObject[] espejos = new GameObject[6];
		for (int n = 1; n <= 6; n++)
		{
			float a = angulos[n - 1] * Mathf.Deg2Rad;
			Vector3 p = new Vector3(7 * Mathf.Sin(a), 0, 7 * Mathf.Cos(a));
			GameObject soporte = Objeto("soporte_" + n, p + new Vector3(0, 0.5f, 0));
			Caja(soporte, Vector3.one);
			GameObject marca = Objeto("marca_soporte_" + n, p + new Vector3(0, 1, 0));
			marca.layer = 2;
			Caja(marca, new Vector3(2, 2, 2), true).enabled = false;
			soporte.AddComponent<S2__Espejos_irAPosicion>().posicion = marca.transform;
			int c = colorDe[n - 1];
			GameObject espejo = espejos[n - 1] = Espejo("espejo_" + n, p + new Vector3(0, 1.5f, 0.2f), soporte.transform, colores[c > 0 ? c - 1 : n - 1], marca);
			GameObject brillo = Objeto("resplandor_" + n, espejo.transform.position, espejo.transform);
			brillo.AddComponent<ParticleEmitter>().emit = false;
			espejo.GetComponent<S2__espejos_rotacion>().resplandor = brillo;
			if (c == 0) espejo.SetActive(false);

			S2__Espejos_soportes_posicion s = marca.AddComponent<S2__Espejos_soportes_posicion>();
			s.kirm = kirm;
			s.kirm_lookat = kirm.transform.Find("kirm_lookat");
			s.espejo_kirm = espejoKirm.transform;
			s.lookat = espejo.transform;
			s.soporte = soporte;
			s.rotacionKirm = (angulos[n - 1] + 360) % 360;
			s.audio_ponerEspejo = s.audio_cogerEspejo = s.audio_cambiarEspejo = s.audio_rotarEspejo = Sonido(marca, null, 0);
			s.sonidos_espejos = sonidos;
		}

		S2__Espejos_activos activos = Objeto("espejos_activos", Vector3.zero).AddComponent<S2__Espejos_activos>();
		activos.espejos_soportes = espejos;
		activos.texturas_colores = colores;

		// The idol ahead, its spot in front of it, the detail camera and the three exits, which are
		// clickable only in the detail view.
		GameObject idolo = Objeto("idolo", new Vector3(0, 0, 11));
		GameObject hotspot = Objeto("hotspot_idolo", new Vector3(0, 1, 11), idolo.transform);
		Caja(hotspot, new Vector3(1.5f, 2, 1));
		GameObject cara = Objeto("hotspot_cara_idolo", new Vector3(0, 2.5f, 10.8f), idolo.transform);
		Caja(cara, new Vector3(1, 0.8f, 0.5f)).enabled = false;
		GameObject spot = Objeto("marca_idolo", new Vector3(0, 1, 9));
		spot.layer = 2;
		Caja(spot, new Vector3(2, 2, 2), true).enabled = false;
		hotspot.AddComponent<S2__Espejos_irAPosicion>().posicion = spot.transform;
		S2__Espejos_idolos_posicion ido = spot.AddComponent<S2__Espejos_idolos_posicion>();
		ido.kirm = kirm;
		ido.kirm_lookat = kirm.transform.Find("kirm_lookat");
		ido.espejo_kirm = espejoKirm.transform;
		ido.lookat = Espejo("espejo_idolo", new Vector3(0, 1.5f, 10.3f), idolo.transform, colores[3], spot).transform;
		ido.hotspot_idolo = hotspot;
		ido.hotspot_cara_idolo = cara;
		ido.camara_princial = rig;
		ido.camara_detalle = Camara("camara_detalle", new Vector3(0, 7, 3.5f), new Vector3(0, 0.5f, 9), true).gameObject;
		ido.camara_detalle.SetActive(false);
		GameObject Salida(string nombre, Vector3 pos)
		{
			GameObject s = Objeto(nombre, pos);
			Caja(s, new Vector3(1.6f, 0.1f, 0.6f)).enabled = false;
			return s;
		}
		ido.salidaCentro = Salida("salida_centro", new Vector3(0, 0.05f, 6.3f));
		ido.salidaIzquierda = Salida("salida_izquierda", new Vector3(-2.5f, 0.05f, 9.5f));
		ido.salidaDerecha = Salida("salida_derecha", new Vector3(2.5f, 0.05f, 9.5f));

		// The beams from each stand to the stone, and the stone's glows.
		S2__Rayos_activos rayos = Objeto("rayos", Vector3.zero).AddComponent<S2__Rayos_activos>();
		rayos.piedra = Objeto("piedra", new Vector3(0, 3, 14));
		foreach (string nombre in new[] { "0_0", "0", "1", "2", "3" })
			for (int n = 1; n <= 4; n++)
				typeof(S2__Rayos_activos).GetField("rayo_" + n + "_" + nombre).SetValue(rayos, Objeto("rayo_" + n + "_" + nombre, Vector3.zero, rayos.transform));
		GameObject Brillo(string parte)
		{
			GameObject b = Objeto("resplandor_piedra_" + parte, rayos.piedra.transform.position, rayos.piedra.transform);
			b.AddComponent<ParticleEmitter>().emit = false;
			return b;
		}
		rayos.resplandor_piedra_ojo_izq = Brillo("ojo_izq");
		rayos.resplandor_piedra_ojo_der = Brillo("ojo_der");
		rayos.resplandor_piedra_frente = Brillo("frente");
		rayos.resplandor_piedra_boca = Brillo("boca");

		Objeto("cinematicas", Vector3.zero).AddComponent<S2__Cinematicas_corrutinas>().kirm = kirm;
		Objeto("textos", Vector3.zero).AddComponent<S2__Cinematicas_Textos>();
	}
}
