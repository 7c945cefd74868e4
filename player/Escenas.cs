// The player's scenes: each level's objects built in code as a scene file would hold them, named as
// the game's scripts name them, with their components, box colliders, sound clips of a length and
// public fields wired. Every scene has the overlay, a floor and a main camera with its grey filter.
using UnityEngine;

public static partial class Escenas
{
	static readonly string[] nombres = { "menu", "hoguera", "V4", "S2", "E2", "S3", "V3" };

	public static void Construir(int nivel)
	{
		Host.NombreDeNivel = nombres[nivel];
		switch (nivel)
		{
			case 2: NivelV4(); break;
			case 3: NivelS2(); break;
			case 4: NivelE2(); break;
			case 5: NivelS3(); break;
			case 6: NivelV3(); break;
			default:
				Comun();
				Kirm(Vector3.zero);
				break;
		}
	}

	static partial void NivelV4();
	static partial void NivelS2();
	static partial void NivelE2();
	static partial void NivelS3();
	static partial void NivelV3();

	public static GameObject Objeto(string nombre, Vector3 posicion, Transform padre = null)
	{
		GameObject go = new GameObject(nombre);
		if (padre != null) go.transform.parent = padre;
		go.transform.position = posicion;
		return go;
	}

	public static BoxCollider Caja(GameObject go, Vector3 medida, bool trigger = false)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = medida;
		c.isTrigger = trigger;
		return c;
	}

	public static AudioClip Clip(string nombre, float segundos) { return new AudioClip(nombre, segundos); }

	public static AudioSource Sonido(GameObject go, string clip, float segundos, bool loop = false)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		if (clip != null) a.clip = Clip(clip, segundos);
		a.loop = loop;
		return a;
	}

	/// <summary>A camera at a point, looking at another.</summary>
	public static Camera Camara(string nombre, Vector3 posicion, Vector3 mira, bool principal = false)
	{
		GameObject go = Objeto(nombre, posicion);
		go.transform.LookAt(mira);
		Camera c = go.AddComponent<Camera>();
		go.AddComponent<AudioListener>();
		if (principal) go.tag = "MainCamera";
		return c;
	}

	/// <summary>The overlay, the floor and the main camera with its GrayscaleEffect.</summary>
	public static Camera Comun()
	{
		Objeto("gamestate", Vector3.zero).AddComponent<gamestate>();
		Caja(Objeto("suelo", new Vector3(0, -0.5f, 0)), new Vector3(200, 1, 200));
		Camera cam = Camara("Main Camera", new Vector3(0, 12, -12), Vector3.zero, true);
		cam.gameObject.AddComponent<GrayscaleEffect>();
		return cam;
	}

	/// <summary>kirm, walked by clicks: Control_personaje and its required components, the look-at
	/// points and the destination marker kept as a prefab.</summary>
	public static GameObject Kirm(Vector3 posicion)
	{
		GameObject kirm = Objeto("kirm", posicion);
		kirm.tag = "Player";
		Objeto("lookat", posicion + new Vector3(0, 1.5f, 1), kirm.transform);
		Objeto("kirm_lookat", posicion + new Vector3(0, 1.5f, 0), kirm.transform);
		Control_personaje control = kirm.AddComponent<Control_personaje>();
		control._pasos = kirm.GetComponent<AudioSource>();
		control.cursor_normal = new Texture2D(1, 1) { name = "cursor_normal" };
		control.cursor_interactuar = new Texture2D(1, 1) { name = "cursor_interactuar" };
		GameObject marca = Host.Prefab("marca");
		marca.AddComponent<ParticleSystem>();
		control.particle = marca;
		return kirm;
	}
}
