// V3 (build index 6), the coconut test scene: kirm and suri with their targets, the launcher with its
// four throwing points in front of them, the coconut kept as a prefab, and a test walker
// (ExampleClass) on the floor in front of the camera.
using UnityEngine;

public static partial class Escenas
{
	static partial void NivelV3()
	{
		Comun();

		// A hero: tagged by its name, an Animator, a solid box, its target at chest height and its
		// exclamation particles (off until a throw aims at it).
		GameObject Heroe(string nombre, float x)
		{
			GameObject h = Objeto(nombre, new Vector3(x, 0, 0));
			h.tag = nombre;
			h.AddComponent<Animator>();
			Caja(h, new Vector3(1, 2, 1)).center = new Vector3(0, 1, 0);
			Objeto(nombre + "_target", new Vector3(x, 1, 0), h.transform).tag = "target_" + nombre;
			Objeto(nombre + "_admiracion", new Vector3(x, 2.5f, 0), h.transform).AddComponent<ParticleEmitter>().emit = false;
			return h;
		}
		GameObject kirm = Heroe("kirm", -1.5f), suri = Heroe("suri", 1.5f);
		kirm.AddComponent<V3_animationEvents_kirm>().kirm_admiracion = kirm.transform.Find("kirm_admiracion");
		suri.AddComponent<V3_animationEvents_suri>().suri_admiracion = suri.transform.Find("suri_admiracion");

		// The coconut: no gravity until it hits something; its two impact effects as direct children.
		GameObject coco = Host.Prefab("V3_coco");
		coco.AddComponent<Rigidbody>().useGravity = false;
		Caja(coco, new Vector3(0.4f, 0.4f, 0.4f));
		foreach (string efecto in new[] { "Hit", "Black_Hit" })
		{
			GameObject e = Host.Prefab(efecto);
			e.transform.parent = coco.transform;
			e.AddComponent<ParticleSystem>();
		}
		coco.AddComponent<V3_coco>();

		// The launcher: four throwing points (renderers, no colliders) 2.5 m in front of the heroes.
		GameObject lanzador = Objeto("lanzacoco", new Vector3(0, 1, 2.5f));
		V3_lanzacoco l = lanzador.AddComponent<V3_lanzacoco>();
		Transform Punto(int i)
		{
			GameObject p = Objeto("lanzacoco_" + i, new Vector3(i - 2.5f, 1, 2.5f), lanzador.transform);
			p.AddComponent<MeshRenderer>();
			return p.transform;
		}
		l.lanzacoco_1 = Punto(1); l.lanzacoco_2 = Punto(2); l.lanzacoco_3 = Punto(3); l.lanzacoco_4 = Punto(4);
		l.kirm = kirm.transform; l.suri = suri.transform;
		l.coco = coco;

		// The test walker, on the floor between the camera and the heroes.
		GameObject caminante = Objeto("caminante", new Vector3(0, 0, -4));
		caminante.AddComponent<NavMeshAgent>();
		caminante.AddComponent<Animator>();
		caminante.AddComponent<ExampleClass>();
	}
}
