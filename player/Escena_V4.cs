// Level 2 (V4, valor): kirm and suri cross a clearing toward the jungle exit, going from cover to
// cover while a monkey on the far side throws coconuts at whoever is out of cover. The monkey sits at
// z=22 on a ledge 2.5 m high and throws down from its hand (Lanzacocos); cover 0 is where the intro
// ends (z=-4), phase 1 holds covers 1-3 (z=2), phase 2 covers 4-6 (z=8), phase 3 covers 7-8 (z=14)
// and cover 9 (z=18), where suri's crouch point is the cage. Each cover has a rock (the clickable
// hotspot, with a solid body that stops coconuts), a crouch point behind it (C_Kirm_N, and C_Suri_N
// for 0 and 9), the cover trigger around it (C_N) and a distraction point beside it (distraer_N);
// all the triggers are on layer 2 (Ignore Raycast) so the walks cast onto the floor, and so are the
// heroes and their hit targets.
using UnityEngine;

public static partial class Escenas
{
	/// <summary>An empty object at a point, looking at another: a camera pose or a mark.</summary>
	static GameObject Pose(string nombre, Vector3 posicion, Vector3 mira, Transform padre = null)
	{
		GameObject go = Objeto(nombre, posicion, padre);
		go.transform.LookAt(mira);
		return go;
	}

	/// <summary>A trigger standing on the floor (layer 2), active or hidden.</summary>
	static GameObject Zona(string nombre, Vector3 posicion, Vector3 medida, bool activo = true, Transform padre = null)
	{
		GameObject go = Objeto(nombre, posicion, padre);
		go.layer = 2;
		Caja(go, medida, true).center = new Vector3(0, medida.y / 2, 0);
		go.SetActive(activo);
		return go;
	}

	static ParticleEmitter Particulas(string nombre, GameObject padre)
	{
		ParticleEmitter pe = Objeto(nombre, padre.transform.position + Vector3.up * 2, padre.transform).AddComponent<ParticleEmitter>();
		pe.emit = false;
		return pe;
	}

	/// <summary>A hero's hit target: the box the coconut kills him through.</summary>
	static GameObject Diana(string nombre, GameObject heroe)
	{
		GameObject t = Objeto(nombre, heroe.transform.position + Vector3.up, heroe.transform);
		t.layer = 2;
		Caja(t, new Vector3(0.6f, 1.2f, 0.6f));
		Sonido(t, null, 0);
		V4_Collision_kirm_suri c = t.AddComponent<V4_Collision_kirm_suri>();
		c.sonidosCocazo = new[] { Clip("cocazo1", 0.5f), Clip("cocazo2", 0.5f), Clip("cocazo3", 0.5f) };
		return t;
	}

	static AudioClip[] Clips(string nombre, int n, float segundos)
	{
		AudioClip[] c = new AudioClip[n];
		for (int i = 0; i < n; i++) c[i] = Clip(nombre + (i + 1), segundos);
		return c;
	}

	static partial void NivelV4()
	{
		// The splash, the camera where the level starts and the poses the intro and the phases go to.
		Vector3 inicio = new Vector3(0, 16, -20), miraInicio = new Vector3(0, 0, 3);
		GameObject camara = Comun().gameObject;
		camara.name = "camara";
		camara.transform.position = inicio;
		camara.transform.LookAt(miraInicio);
		GameObject camara_inicio = Pose("camara_inicio", inicio, miraInicio);
		GameObject camara_cinematica2 = Pose("camara_cinematica2", new Vector3(0, 12, 2), miraInicio);
		GameObject camara_mono = Pose("camara_mono", new Vector3(0, 4, 8), new Vector3(0, 4.5f, 22));
		GameObject camara_mono_cabron = Camara("camara_mono_cabron", new Vector3(3, 3, 16), new Vector3(0, 4, 22), true).gameObject;
		GameObject[] camaras_fase = {
			Pose("camara_p1", new Vector3(0, 16, -14), new Vector3(0, 0, 7)),
			Pose("camara_p2", new Vector3(0, 16, -8), new Vector3(0, 0, 13)),
			Pose("camara_p3", new Vector3(0, 16, -3), new Vector3(0, 0, 17)) };
		GameObject camara_jaula = Pose("camara_jaula", new Vector3(6, 5, 13), new Vector3(1.5f, 1, 19));

		// estadisticas is kept across the reload after a death (the heroes' dontDestroy).
		GameObject dontDestroy = GameObject.Find("estadisticas");
		if (dontDestroy == null) Objeto("estadisticas", Vector3.zero).AddComponent<estadisticas>();
		dontDestroy = GameObject.Find("estadisticas");
		Objeto("textos", Vector3.zero).AddComponent<V4_Cinematicas_Textos>();
		Objeto("rutas", Vector3.zero).AddComponent<V4_Control_rutas>();

		// The heroes: kirm walked by Control_personaje, suri by Control_personaje_suri.
		Vector3 inicioKirm = new Vector3(-9, 0, -5.5f), inicioSuri = new Vector3(-10, 0, -8);
		GameObject kirm = Kirm(inicioKirm);
		GameObject suri = Objeto("suri", inicioSuri);
		Objeto("suri_lookat", inicioSuri + new Vector3(0, 1.5f, 0), suri.transform);
		suri.AddComponent<Control_personaje_suri>();
		CharacterController cc = suri.GetComponent<CharacterController>();
		cc.height = 1.6f; cc.center = new Vector3(0, 0.8f, 0);
		GameObject[] heroes = { kirm, suri };
		foreach (GameObject h in heroes)
		{
			h.layer = 2;
			h.AddComponent<FadeInLevelLoader>();
		}
		Transform kirm_lookat = kirm.transform.Find("kirm_lookat"), suri_lookat = suri.transform.Find("suri_lookat");
		GameObject target_kirm = Diana("target_kirm", kirm), target_suri = Diana("target_suri", suri);

		// The monkey, the coconut in its hand, the launcher and the coconut kept as a prefab.
		GameObject mono = Objeto("mono", new Vector3(0, 2.5f, 22));
		mono.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		mono.AddComponent<Animator>();
		Caja(mono, new Vector3(1.5f, 2.5f, 1.5f)).center = new Vector3(0, 1.25f, 0);
		Sonido(mono, null, 0);
		GameObject coco_mono = Objeto("coco_mano", new Vector3(0.5f, 5, 21.5f), mono.transform);
		coco_mono.AddComponent<MeshRenderer>();
		GameObject lanzacocos = Objeto("Lanzacocos", new Vector3(0, 5, 21.2f));
		GameObject coco = Host.Prefab("coco");
		coco.AddComponent<v4_coco2>();
		Caja(coco, new Vector3(0.3f, 0.3f, 0.3f));
		coco.AddComponent<MeshRenderer>();

		// Hoku's voice, the ambience, the palm tree, the caged suri, the stars' teleporters.
		AudioSource vozHoku = Sonido(Objeto("vozHoku", Vector3.zero), "hoku_bloquea", 2f);
		GameObject ambienteIzquierdo = Objeto("ambienteIzquierdo", new Vector3(-20, 0, 0));
		GameObject ambienteDerecho = Objeto("ambienteDerecho", new Vector3(20, 0, 0));
		Sonido(ambienteIzquierdo, "selva_izquierda", 30, true);
		Sonido(ambienteDerecho, "selva_derecha", 30, true);
		GameObject palmera = Objeto("palmera", new Vector3(-3, 0, 21));
		palmera.AddComponent<Animation>().clip = new AnimationClip { name = "palmera_cae" };
		GameObject suri_enjaulado = Objeto("suri_enjaulado", new Vector3(1.5f, 0, 19.5f));

		// Hoku's stars: kirm's sinks fast, suri's slowly from a lower orbit.
		for (int i = 0; i < 2; i++)
		{
			GameObject h = heroes[i];
			GameObject tele = Objeto("teletransporter_" + h.name, h.transform.position, h.transform);
			Sonido(tele, "teletransporte", 2f);
			GameObject estrella = Objeto(i == 0 ? "Estrella_Guia" : "Estrella_Guia_suri", h.transform.position + new Vector3(1, i == 0 ? 1.5f : 0.5f, 0), h.transform);
			Objeto("bola", estrella.transform.position, estrella.transform).AddComponent<MeshRenderer>();
			if (i == 0)
			{
				Estrella_Guia e = estrella.AddComponent<Estrella_Guia>();
				e.target = h.transform; e.teletransporter = tele;
				e.normalMaterial = new Material { name = "estrella_normal" };
				e.hablandoMaterial = new Material { name = "estrella_hablando" };
			}
			else
			{
				Estrella_Guia_suri e = estrella.AddComponent<Estrella_Guia_suri>();
				e.target = h.transform; e.teletransporter = tele;
			}
		}

		GameObject control = Objeto("v4_Control_coberturas", Vector3.zero);
		GameObject cinematicas = Objeto("cinematicas", Vector3.zero);

		// The covers: rock, crouch point behind it, its trigger, the distraction point beside it.
		// Crouch turns and sides follow the kirm table (der 260, izq 100, centro 0).
		Vector3[] sitio = {
			new Vector3(-2, 0, -4), new Vector3(-6, 0, 2), new Vector3(0, 0, 2), new Vector3(6, 0, 2),
			new Vector3(-6, 0, 8), new Vector3(0, 0, 8), new Vector3(6, 0, 8),
			new Vector3(-4, 0, 14), new Vector3(4, 0, 14), new Vector3(-1.5f, 0, 18) };
		float[] rotaciones = { 260, 260, 0, 100, 100, 0, 260, 100, 260, 0 };
		GameObject[] coberturas = new GameObject[10];
		Vector3 agachado = new Vector3(0.2f, 1, 0.2f), atras = new Vector3(0, 0, -1.5f);
		GameObject PuntoCobertura(string nombre, Vector3 p, float rot, bool activo, GameObject distraer)
		{
			GameObject c = Zona(nombre, p, agachado, activo);
			V4_rotacion_posiciones r = c.AddComponent<V4_rotacion_posiciones>();
			r.rotacion = rot; r.punto_distraer = distraer; r.control = control; r.mono = mono;
			r.kirm = kirm; r.kirm_lookat = kirm_lookat; r.suri = suri; r.suri_lookat = suri_lookat;
			return c;
		}
		GameObject PuntoDistraer(string nombre, Vector3 p, bool izquierda)
		{
			GameObject d = Zona(nombre, p, new Vector3(1, 2, 1), false);
			V4_distraer_trigger t = d.AddComponent<V4_distraer_trigger>();
			t.distraerIzquierda = izquierda; t.distraerDerecha = !izquierda; t.mono = mono;
			t.kirm = kirm; t.kirm_lookat = kirm_lookat; t.suri = suri; t.suri_lookat = suri_lookat;
			return d;
		}
		GameObject C_Suri_0 = null, C_Kirm_0 = null;
		for (int n = 0; n < 10; n++)
		{
			Vector3 s = sitio[n];
			GameObject roca = Objeto("cobertura_" + n, s + new Vector3(0, 0.75f, 0));
			Vector3 medidaRoca = n == 0 ? new Vector3(6.5f, 1.5f, 1) : new Vector3(2.5f, 1.5f, 1);
			Caja(roca, medidaRoca);
			// The phases switch the rock's collider off as a hotspot; its body (Ignore Raycast) stays
			// solid and stops the coconuts.
			GameObject cuerpo = Objeto("roca_" + n, roca.transform.position, roca.transform);
			cuerpo.layer = 2;
			Caja(cuerpo, medidaRoca);
			coberturas[n] = roca;
			if (n > 0)
			{
				GameObject zona = Zona("C_" + n, s + new Vector3(0, 0, -1.2f), new Vector3(4, 2, 3));
				zona.AddComponent<V4_Coberturas_triggers>();
			}
			float lado = s.x <= 0 ? -1 : 1;
			GameObject dk = PuntoDistraer("distraer_" + n, s + new Vector3(lado * (n == 0 ? 4.5f : 1.8f), 0, -0.6f), lado < 0);
			GameObject ck = PuntoCobertura("C_Kirm_" + n, s + atras, rotaciones[n], n == 0, dk);
			dk.GetComponent<V4_distraer_trigger>().punto_cobertura = ck;
			V4_Coberturas cob = roca.AddComponent<V4_Coberturas>();
			cob.kirm = kirm.transform; cob.suri = suri.transform; cob.posicion_kirm = ck.transform; cob.posicion_suri = ck.transform;
			cob.cinematicas = cinematicas; cob.coberturas_control = control;
			if (n == 0) C_Kirm_0 = ck;
			if (n == 0 || n == 9)
			{
				Vector3 ps = s + new Vector3(3, 0, -1.5f);
				GameObject ds = PuntoDistraer("distraer_suri_" + n, ps + new Vector3(1.8f, 0, 0.9f), false);
				GameObject cs = PuntoCobertura("C_Suri_" + n, ps, n == 0 ? 100 : 0, n == 0, ds);
				ds.GetComponent<V4_distraer_trigger>().punto_cobertura = cs;
				cob.posicion_suri = cs.transform;
				if (n == 0) C_Suri_0 = cs;
			}
		}

		// The hotspots the phases open and close; three are extra hit boxes of covers 0, 1 and 9.
		Transform Extra(string nombre, int n)
		{
			GameObject e = Objeto(nombre, coberturas[n].transform.position + new Vector3(0, 0, 1), control.transform);
			Caja(e, new Vector3(1, 1.5f, 0.5f));
			return e.transform;
		}
		v4_Control_coberturas cc4 = control.AddComponent<v4_Control_coberturas>();
		cc4.kirm = kirm; cc4.suri = suri; cc4.suri_enjaulado = suri_enjaulado; cc4.mono = mono; cc4.palmera = palmera;
		cc4.camara = camara; cc4.camara_p1 = camaras_fase[0]; cc4.camara_p2 = camaras_fase[1]; cc4.camara_p3 = camaras_fase[2];
		cc4.velocidad_p1 = cc4.velocidad_p2 = cc4.velocidad_p3 = 2f;
		cc4.camara_jaula = camara_jaula; cc4.velocidad_camara_jaula = 2f;
		cc4.Cobertura_0 = coberturas[0].transform; cc4.Cobertura_0_suri = Extra("Cobertura_0_suri", 0);
		cc4.Cobertura_1 = Extra("Cobertura_1", 1); cc4.Cobertura_1_b = coberturas[1].transform;
		cc4.Cobertura_2 = coberturas[2].transform; cc4.Cobertura_3 = coberturas[3].transform;
		cc4.Cobertura_4 = coberturas[4].transform; cc4.Cobertura_5_b = coberturas[5].transform;
		cc4.Cobertura_6 = coberturas[6].transform; cc4.Cobertura_7_c = coberturas[7].transform;
		cc4.Cobertura_8_b = coberturas[8].transform; cc4.Cobertura_9 = coberturas[9].transform;
		cc4.Cobertura_9_b = Extra("Cobertura_9_b", 9);

		// The intro: the heroes' marks, the mark the monkey throws at, the cinematics.
		GameObject destino_kirm = Objeto("inicio_kirm", inicioKirm), destino_suri = Objeto("inicio_suri", inicioSuri);
		destino_kirm.SetActive(false); destino_suri.SetActive(false);
		// The monkey aims at the mark's point: half a metre up, past the end of cover 0's rock, so the
		// coconut reaches the mark before the floor or the rock stops it.
		GameObject objetivo_0_0 = Zona("objetivo_0_0", new Vector3(-6, 0.5f, -5.5f), new Vector3(1, 2, 1));
		objetivo_0_0.AddComponent<V4_Cinematicas_objetivo0_0>();
		objetivo_0_0.collider.enabled = false;
		V4_Cinematicas_corrutinas cin = cinematicas.AddComponent<V4_Cinematicas_corrutinas>();
		cin.camara = camara; cin.camara_cinematica2 = camara_cinematica2; cin.camara_mono = camara_mono;
		cin.camara_inicio = camara_inicio; cin.camara_mono_cabron = camara_mono_cabron;
		cin.kirm = kirm.transform; cin.suri = suri.transform; cin.mono = mono.transform;
		cin.estrella = kirm.transform.Find("Estrella_Guia");
		cin.destino_kirm = destino_kirm.transform; cin.destino_suri = destino_suri.transform;
		cin.destino_kirm_2 = C_Kirm_0.transform; cin.destino_suri_2 = C_Suri_0.transform;
		cin.objetivo_0_0 = objetivo_0_0;
		cin.ambienteIzquierdo = ambienteIzquierdo; cin.ambienteDerecho = ambienteDerecho;
		cin.vozHoku = vozHoku;
		cin.vozHoku1 = Clip("hoku_sitio", 1.5f); cin.vozHoku2 = Clip("hoku_no", 1f); cin.vozHoku3 = Clip("hoku_salida", 3f);
		cin.splash16_9 = new Texture2D { name = "splash16_9" };
		cin.splash16_10 = new Texture2D { name = "splash16_10" };
		cin.splash4_3 = new Texture2D { name = "splash4_3" };

		// The monkey's events and the launcher, wired to the heroes, their targets and the covers.
		V4_Mono_AnimationsEvents me = mono.AddComponent<V4_Mono_AnimationsEvents>();
		me.Lanzacocos = lanzacocos.transform; me.coco_enMano = coco_mono.transform;
		me.kirm = kirm; me.kirm_target = target_kirm; me.suri = suri; me.suri_target = target_suri;
		me.AudioRisa = Clip("risa", 1.5f); me.AudioGrito = Clip("grito", 1f); me.AudioZumbido = Clip("zumbido", 1f);
		me.gritos_lanzacoco = Clips("grito_lanzacoco", 7, 0.5f);
		V4_lanzacoco lc = lanzacocos.AddComponent<V4_lanzacoco>();
		lc.coco_mono = coco_mono; lc.coco_a_clonar = coco; lc.mono = mono; lc.kirm = kirm; lc.suri = suri;
		// Both name their ten covers as fields cobertura_0..9.
		for (int n = 0; n < 10; n++)
		{
			typeof(V4_Mono_AnimationsEvents).GetField("cobertura_" + n).SetValue(me, coberturas[n]);
			typeof(V4_lanzacoco).GetField("cobertura_" + n).SetValue(lc, coberturas[n]);
		}

		// The heroes' events: marks, admiration, stars of the fall, the objects they talk to.
		V4_animationEvents_kirm ek = kirm.AddComponent<V4_animationEvents_kirm>();
		ek.dontDestroy = dontDestroy; ek.cinematicas = cinematicas; ek.mono = mono; ek.suri = suri;
		ek.posicionInicial = C_Kirm_0.transform; ek.posicionInicial_suri = C_Suri_0.transform;
		ek.rotaciones = rotaciones;
		ek.kirm_admiracion = Particulas("kirm_admiracion", kirm).transform;
		ek.kirm_estrellas = Particulas("kirm_estrellas", kirm);
		V4_animationEvents_suri es = suri.AddComponent<V4_animationEvents_suri>();
		es.dontDestroy = dontDestroy; es.cinematicas = cinematicas; es.mono = mono; es.kirm = kirm;
		es.posicionInicial = C_Suri_0.transform; es.posicionInicial_kirm = C_Kirm_0.transform;
		es.rotaciones = rotaciones;
		es.suri_admiracion = Particulas("suri_admiracion", suri).transform;
		foreach (GameObject t in new[] { target_kirm, target_suri })
		{
			V4_Collision_kirm_suri c = t.GetComponent<V4_Collision_kirm_suri>();
			c.kirm = kirm; c.suri = suri;
		}
	}
}
