// Stand-in for the iTween library: MoveTo and RotateTo, with a time or a Hash of "position" /
// "rotation", "time" and "easetype"; the move runs over game time as a component on the target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine, easeInOutSine, easeInOutCirc }

	bool mover;
	Vector3 desde, hasta;
	Quaternion rotDesde, rotHasta;
	float duracion, inicio;
	EaseType curva = EaseType.easeInOutSine;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject objetivo, Vector3 posicion, float tiempo) { MoveTo(objetivo, Hash("position", posicion, "time", tiempo)); }
	public static void MoveTo(GameObject objetivo, Hashtable args) { Empezar(objetivo, args, true); }
	public static void RotateTo(GameObject objetivo, Vector3 rotacion, float tiempo) { RotateTo(objetivo, Hash("rotation", rotacion, "time", tiempo)); }
	public static void RotateTo(GameObject objetivo, Hashtable args) { Empezar(objetivo, args, false); }

	static void Empezar(GameObject objetivo, Hashtable args, bool mueve)
	{
		// A new tween of the same kind replaces the one running on that object.
		foreach (iTween t in objetivo.GetComponents<iTween>()) if (t.mover == mueve) Destroy(t);
		iTween nuevo = objetivo.AddComponent<iTween>();
		nuevo.mover = mueve;
		nuevo.duracion = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		nuevo.inicio = Time.time;
		if (args.ContainsKey("easetype")) nuevo.curva = (EaseType)args["easetype"];
		nuevo.desde = objetivo.transform.position;
		nuevo.rotDesde = objetivo.transform.rotation;
		if (mueve) nuevo.hasta = (Vector3)args["position"];
		else nuevo.rotHasta = Quaternion.Euler((Vector3)args["rotation"]);
	}

	float Curva(float t)
	{
		switch (curva)
		{
			case EaseType.linear: return t;
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
			case EaseType.easeInOutCirc:
				return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - Mathf.Pow(-2 * t + 2, 2)) + 1) / 2;
			default: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
		}
	}

	void Update()
	{
		// Timed from the call as WaitForSeconds is, so a wait of the same length sees the move done.
		bool fin = duracion <= 0 || Time.time >= inicio + duracion;
		float t = fin ? 1 : Mathf.Clamp01((Time.time - inicio) / duracion), c = Curva(t);
		if (mover) transform.position = desde + (hasta - desde) * c;
		else transform.rotation = Quaternion.Slerp(rotDesde, rotHasta, c);
		if (fin) Destroy(this);
	}
}
