// The player's command interpreter: each command runs on the next frames of fixed game time, and the
// game's log is printed as it happens (a line repeated at once is printed once with its count).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Jugador
{
	readonly TextWriter salida;
	/// <summary>
	/// ultima is the log line still waiting to be printed and repeticiones counts how many times in
	/// a row it arrived; ultima is null when nothing is pending.
	/// </summary>
	string ultima;
	int repeticiones;

	public Jugador(TextWriter salida) { this.salida = salida; }

	/// <summary>
	/// Order matters here. Host is reset and given its screen size, seed and data folder before the
	/// level is built, and Anotar is subscribed before CargarNivel so that lines logged while the
	/// scene builds are caught. One Cuadro then runs the first frame.
	/// </summary>
	public void Empezar(int nivel, int ancho, int alto, int semilla, string datos)
	{
		Host.Reiniciar();
		Host.Pantalla(ancho, alto);
		Host.Semilla(semilla);
		Directory.CreateDirectory(datos);
		Host.Datos = datos;
		Host.AlRegistrar += Anotar;
		Host.ConstructorDeNivel = Escenas.Construir;
		Host.CargarNivel(nivel);
		Host.Cuadro();
	}

	/// <summary>
	/// Collapses runs of one line: "hola" three times and then "adios" prints "hola (x3)" when
	/// "adios" arrives, and "adios" waits for the next different line or a flush.
	/// </summary>
	void Anotar(string texto)
	{
		if (texto == ultima) { repeticiones++; return; }
		Volcar();
		ultima = texto;
		repeticiones = 1;
	}

	/// <summary>
	/// Prints the pending line, adding its count only when above 1, then clears the pending state.
	/// </summary>
	void Volcar()
	{
		if (ultima != null) salida.WriteLine(repeticiones > 1 ? ultima + " (x" + repeticiones + ")" : ultima);
		ultima = null;
		repeticiones = 0;
	}

	/// <summary>
	/// Flushes pending log first, so a command's own output comes after the log lines that preceded
	/// it.
	/// </summary>
	void Decir(string texto) { Volcar(); salida.WriteLine(texto); }

	public void Terminar()
	{
		Volcar();
		if (Host.Salio) salida.WriteLine("Salida pedida por la aplicacion (Application.Quit)");
		salida.Flush();
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same on any machine.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Button 1 only for the word "right" at index i; a missing or other word gives 0.
	/// </summary>
	static int Boton(string[] p, int i) { return p.Length > i && p[i] == "right" ? 1 : 0; }

	/// <summary>
	/// Text after '#' is dropped; words are split on spaces with empty entries removed, so repeated
	/// spaces are harmless.
	/// </summary>
	public void Ejecutar(string linea)
	{
		int almohadilla = linea.IndexOf('#');
		if (almohadilla >= 0) linea = linea.Substring(0, almohadilla);
		linea = linea.Trim();
		if (linea.Length == 0) return;
		string[] p = linea.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A missing argument, bad number or unknown object becomes a "?" line and the session goes
		// on; OutOfMemoryException is not caught.
		try
		{
			switch (p[0])
			{
				case "wait": Host.Esperar(Num(p[1])); break;
				case "key": Host.Tecla(p[1]); Host.Cuadro(); break;
				case "move": Host.MoverRaton(Num(p[1]), Num(p[2])); Host.Cuadro(); break;
				case "click": Clic(new Vector3(Num(p[1]), Num(p[2]), 0), Boton(p, 3)); break;
				case "clickon":
					// The trailing button word is optional and the words between it and the
					// command form the object name: "clickon big door right" clicks "big door"
					// with button 1.
					bool conBoton = p[p.Length - 1] == "left" || p[p.Length - 1] == "right";
					Clic(PuntoDe(Objeto(string.Join(" ", p.Skip(1).Take(p.Length - (conBoton ? 2 : 1))))), conBoton && p[p.Length - 1] == "right" ? 1 : 0);
					break;
				// Keeps the text after "type " with its inner spacing; "type" alone throws and is
				// reported by the catch.
				case "type": Host.Escribir(linea.Substring(5)); Host.Cuadro(); break;
				case "send": Enviar(p); break;
				case "screen": Pantalla(); break;
				case "show": Mostrar(Objeto(string.Join(" ", p.Skip(1)))); break;
				case "get": Decir(p[1] + " = " + Formato(Estatico(p[1]))); break;
				case "load": Host.CargarNivel(int.Parse(p[1])); Host.Cuadro(); break;
				default: Decir("? orden desconocida: " + p[0]); break;
			}
		}
		catch (Exception e) when (!(e is OutOfMemoryException))
		{
			Decir("? " + linea + ": " + e.Message);
		}
		// Flushing after every command keeps its log lines ahead of the next command's output.
		Volcar();
	}

	static GameObject Objeto(string nombre)
	{
		// GameObject.Find is tried first and Host.Buscar only when it returns null.
		GameObject go = GameObject.Find(nombre) ?? Host.Buscar(nombre);
		if (go == null) throw new ArgumentException("no hay objeto " + nombre);
		return go;
	}

	/// <summary>The screen point of an object: its collider's centre, or its position.</summary>
	static Vector3 PuntoDe(GameObject go)
	{
		Camera cam = Camera.main;
		if (cam == null) throw new InvalidOperationException("no hay camara principal");
		Collider c = go.GetComponent<Collider>();
		// The collider's centre is used, so the click lands on its middle rather than on the
		// object's pivot.
		Vector3 punto = c != null ? c.bounds.center : go.transform.position;
		Vector3 s = cam.WorldToScreenPoint(punto);
		return new Vector3(s.x, s.y, 0);
	}

	/// <summary>
	/// Press and release happen on separate frames, so scripts see one frame with the button down
	/// and one with it up.
	/// </summary>
	static void Clic(Vector3 punto, int boton)
	{
		Host.MoverRaton(punto.x, punto.y);
		Host.PulsarRaton(boton);
		Host.Cuadro();
		Host.SoltarRaton(boton);
		Host.Cuadro();
	}

	static void Enviar(string[] p)
	{
		GameObject go = Objeto(p[1]);
		if (p.Length > 3)
		{
			string a = string.Join(" ", p.Skip(3));
			// The argument is tried as int, then float, then bool, then kept as text: "3" gives 3,
			// "2.5" gives 2.5f, "true" gives true, "a b" gives "a b".
			object arg = int.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i
				: float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f
				: bool.TryParse(a, out bool b) ? b : (object)a;
			go.SendMessage(p[2], arg);
		}
		else go.SendMessage(p[2]);
		Host.Cuadro();
	}

	void Pantalla()
	{
		Volcar();
		foreach (GUI.Control c in Host.UltimaPasada) salida.WriteLine("  " + c);
	}

	static object Estatico(string ruta)
	{
		// Splits at the last dot: "gamestate.nivel" gives type "gamestate" and member "nivel".
		// Without a dot, Substring throws and Ejecutar reports it.
		int punto = ruta.LastIndexOf('.');
		string tipo = ruta.Substring(0, punto), campo = ruta.Substring(punto + 1);
		// Takes the first type whose short or full name matches, searched over these three
		// assemblies.
		Type t = new[] { typeof(gamestate).Assembly, typeof(GameObject).Assembly, typeof(Jugador).Assembly }
			.SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.Name == tipo || x.FullName == tipo);
		if (t == null) throw new ArgumentException("no hay tipo " + tipo);
		const BindingFlags f = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		FieldInfo fi = t.GetField(campo, f);
		// Fields are tried before properties, public or not, static only.
		if (fi != null) return fi.GetValue(null);
		PropertyInfo pi = t.GetProperty(campo, f);
		if (pi != null) return pi.GetValue(null);
		throw new ArgumentException("no hay campo estatico " + ruta);
	}

	static string Formato(object v)
	{
		if (v == null) return "null";
		// A destroyed Unity object tests false, so it prints "null".
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		// At most three decimals: 0.5f prints "0.5".
		if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
		// Strings are handled before IEnumerable; otherwise a string would print as a list of its
		// characters.
		if (v is string s) return "\"" + s + "\"";
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Formato)) + "]";
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}

	void Mostrar(GameObject go)
	{
		Volcar();
		Transform t = go.transform;
		// rumbo is the yaw alone, with one decimal.
		salida.WriteLine(go.name + ": activo=" + go.activeSelf + (go.activeInHierarchy != go.activeSelf ? " (oculto por su padre)" : "")
			+ " tag=" + go.tag + " pos=" + t.position + " rumbo=" + t.eulerAngles.y.ToString("0.#", CultureInfo.InvariantCulture)
			+ " rot=" + t.eulerAngles);
		// Transform is left out and disabled behaviours are marked "(off)".
		salida.WriteLine("  componentes: " + string.Join(", ", go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c =>
			c.GetType().Name + (c is Behaviour b && !b.enabled ? "(off)" : ""))));
		foreach (Collider c in go.GetComponents<Collider>())
			salida.WriteLine("  collider " + c.GetType().Name + ": enabled=" + c.enabled + " trigger=" + c.isTrigger);
		Animator an = go.GetComponent<Animator>();
		if (an != null)
			salida.WriteLine("  animator: estado=" + an.Estado + " " + string.Join(" ", an.Parametros.OrderBy(k => k.Key).Select(k => k.Key + "=" + Formato(k.Value))));
		foreach (AudioSource a in go.GetComponents<AudioSource>())
			salida.WriteLine("  sonido: clip=" + (a.clip != null ? a.clip.name : "null") + " sonando=" + a.isPlaying + " mute=" + a.mute + " volumen=" + Formato(a.volume) + " loop=" + a.loop + (a.enabled ? "" : " (off)"));
		Renderer r = go.GetComponent<Renderer>();
		if (r != null)
			salida.WriteLine("  renderer: enabled=" + r.enabled + " textura=" + (r.material.mainTexture != null ? r.material.mainTexture.name : "null") + " color=" + r.material.color);
		ParticleEmitter pe = go.GetComponent<ParticleEmitter>();
		if (pe != null) salida.WriteLine("  particulas: emit=" + pe.emit + " maxEmission=" + Formato(pe.maxEmission));
		ParticleSystem ps = go.GetComponent<ParticleSystem>();
		if (ps != null) salida.WriteLine("  sistema de particulas: reproducido=" + ps.Reproducciones + " gravityModifier=" + Formato(ps.gravityModifier));
		Camera cam = go.GetComponent<Camera>();
		if (cam != null) salida.WriteLine("  camara: enabled=" + cam.enabled + " fov=" + Formato(cam.fieldOfView) + (Camera.main == cam ? " (principal)" : ""));
		AudioListener al = go.GetComponent<AudioListener>();
		if (al != null) salida.WriteLine("  oyente: enabled=" + al.enabled);
		Light l = go.GetComponent<Light>();
		if (l != null) salida.WriteLine("  luz: enabled=" + l.enabled + " intensidad=" + Formato(l.intensity));
		NavMeshAgent ag = go.GetComponent<NavMeshAgent>();
		if (ag != null) salida.WriteLine("  agente: enabled=" + ag.enabled + " destino=" + ag.destination + " velocidad=" + Formato(ag.speed));
		Animation anim = go.GetComponent<Animation>();
		if (anim != null) salida.WriteLine("  animacion: " + (anim.Sonando ?? "parada"));
		Rigidbody rb = go.GetComponent<Rigidbody>();
		if (rb != null) salida.WriteLine("  rigidbody: velocidad=" + rb.velocity + " gravedad=" + rb.useGravity);
	}
}
