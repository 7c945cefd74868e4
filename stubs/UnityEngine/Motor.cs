// Stand-in for the engine (UnityEngine): the frame loop, messages, coroutines, level loading and
// the host's surface (Host) that the player and the tests drive it through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Motor
	{
		internal class Invocacion { public MonoBehaviour dueno; public string metodo; public float cuando; }

		internal static List<GameObject> objetos = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destrucciones = new List<KeyValuePair<Object, float>>();
		internal static List<Invocacion> invocaciones = new List<Invocacion>();
		internal static HashSet<Behaviour> despierto = new HashSet<Behaviour>();
		internal static HashSet<MonoBehaviour> iniciado = new HashSet<MonoBehaviour>();
		internal static List<Component> porDespertar = new List<Component>();
		internal static bool construyendo;
		internal static int nivelPedido = -1;
		internal static Action<int> constructor;
		internal static Action<string> alRegistrar;
		internal static int cuadro;
		internal static List<AsyncOperation> cargas = new List<AsyncOperation>();

		internal static void CargaPendiente(AsyncOperation op) { cargas.Add(op); }

		static Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Metodo(Type t, string nombre, int parametros)
		{
			string clave = t.FullName + ":" + nombre + ":" + parametros;
			if (cache.TryGetValue(clave, out MethodInfo m)) return m;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == nombre && x.GetParameters().Length == parametros);
			cache[clave] = m;
			return m;
		}

		internal static object Llamar(Component c, string nombre, params object[] args)
		{
			MethodInfo m = Metodo(c.GetType(), nombre, args.Length);
			if (m == null) return null;
			object r;
			try { r = m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			if (r is IEnumerator e2 && c is MonoBehaviour mb) Iniciar(mb, e2, null);
			return r;
		}

		static object Convertir(object valor, Type destino)
		{
			if (valor == null || destino.IsInstanceOfType(valor)) return valor;
			try { return Convert.ChangeType(valor, destino, System.Globalization.CultureInfo.InvariantCulture); } catch { return valor; }
		}

		internal static void Mensaje(GameObject go, string nombre, object valor, bool conValor, SendMessageOptions opciones)
		{
			if (!go) return;
			bool recibido = false;
			foreach (Component c in go.componentes.ToArray())
			{
				if (c.destruido || !(c is MonoBehaviour)) continue;
				MethodInfo m = Metodo(c.GetType(), nombre, 1);
				object[] args;
				if (m != null) args = new[] { Convertir(valor, m.GetParameters()[0].ParameterType) };
				else if ((m = Metodo(c.GetType(), nombre, 0)) != null) args = new object[0];
				else continue;
				recibido = true;
				object r;
				try { r = m.Invoke(c, args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); continue; }
				if (r is IEnumerator e2) Iniciar((MonoBehaviour)c, e2, nombre);
			}
			if (!recibido && opciones == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + nombre + " has no receiver!");
		}

		internal static Coroutine Iniciar(MonoBehaviour mb, IEnumerator rutina, string nombre)
		{
			Coroutine c = new Coroutine { rutina = rutina, nombre = nombre, dueno = mb };
			if (!mb.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); c.terminada = true; return c; }
			mb.rutinas.Add(c);
			c.reanudada = cuadro;
			Avanzar(c);
			return c;
		}

		static bool Listo(object espera)
		{
			switch (espera)
			{
				case null: return true;
				case WaitForSeconds w: return Time.time >= w.segundos;
				case Coroutine c: return c.terminada;
				// Waiting on a request stops the whole frame loop until the request ends or 30
				// seconds pass, and then lets the coroutine go on even if the request is still
				// running, whereas in Unity frames keep running while a request is in flight.
				case WWW w: return w.Esperar();
				case AsyncOperation a: return a.isDone;
				default: return true;
			}
		}

		static void Avanzar(Coroutine c)
		{
			if (c.terminada) return;
			if (c.espera != null && !Listo(c.espera)) return;
			c.espera = null;
			bool sigue;
			try { sigue = c.rutina.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); sigue = false; }
			if (!sigue)
			{
				// As the engine does, the coroutine waiting on this one goes on in the same frame.
				c.terminada = true;
				Coroutine p = c.esperando;
				c.esperando = null;
				if (p != null && !p.terminada && p.espera == c) { p.reanudada = cuadro; Avanzar(p); }
				return;
			}
			object y = c.rutina.Current;
			if (y is WaitForSeconds w) c.espera = new WaitForSeconds(Time.time + w.segundos);
			else if (y is IEnumerator anidada) c.espera = Iniciar(c.dueno, anidada, null);
			else if (y is Coroutine || y is WWW || y is AsyncOperation) c.espera = y;
			else c.espera = new object();
			if (c.espera is Coroutine hija && !hija.terminada) hija.esperando = c;
		}

		internal static void ComponenteNuevo(Component c)
		{
			if (c.gameObject.esPrefab) return;
			if (construyendo) { porDespertar.Add(c); return; }
			if (c.gameObject.activeInHierarchy) Despertar(c);
		}

		static void Despertar(Component c)
		{
			if (c is Behaviour b && !despierto.Contains(b) && !c.destruido)
			{
				despierto.Add(b);
				if (c is MonoBehaviour)
				{
					Llamar(c, "Awake");
					if (b.enabled) Llamar(c, "OnEnable");
				}
				else if (c is AudioSource s && s.playOnAwake && s.clip != null) s.Play();
			}
		}

		internal static void CambioActivo(GameObject go, bool ahora)
		{
			foreach (Component c in go.componentes.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				if (ahora)
				{
					if (!despierto.Contains(mb)) Despertar(mb);
					else if (mb.enabled) Llamar(mb, "OnEnable");
				}
				else
				{
					if (despierto.Contains(mb) && mb.enabled) Llamar(mb, "OnDisable");
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform h in go.transform.hijos.ToArray())
				if (h.gameObject.activeSelf) CambioActivo(h.gameObject, ahora);
		}

		internal static IEnumerable<MonoBehaviour> Activos()
		{
			foreach (GameObject go in objetos.ToArray())
			{
				if (go.destruido || !go.activeInHierarchy) continue;
				foreach (Component c in go.componentes.ToArray())
					if (c is MonoBehaviour mb && !mb.destruido && mb.enabled && despierto.Contains(mb) && go.activeInHierarchy) yield return mb;
			}
		}

		internal static T[] Todos<T>() where T : Component
		{
			List<T> lista = new List<T>();
			foreach (GameObject go in objetos)
				if (!go.destruido && go.activeInHierarchy)
					foreach (Component c in go.componentes) if (c is T t && !c.destruido) lista.Add(t);
			return lista.ToArray();
		}

		static void Cada(string mensaje)
		{
			foreach (MonoBehaviour mb in Activos())
				if (iniciado.Contains(mb)) Llamar(mb, mensaje);
		}

		internal static void Cuadro()
		{
			cuadro++;
			Time.Avanzar();
			Input.AntesDelCuadro();
			foreach (MonoBehaviour mb in Activos())
				if (!iniciado.Contains(mb)) { iniciado.Add(mb); Llamar(mb, "Start"); }
			// FixedUpdate and the physics step run exactly once per frame here, unlike Unity,
			// which runs them zero or more times per frame to keep pace with fixedDeltaTime.
			Cada("FixedUpdate");
			Fisica.Paso();
			Fisica.EventosRaton();
			Cada("Update");
			foreach (Invocacion i in invocaciones.ToArray())
			{
				if (Time.time < i.cuando) continue;
				invocaciones.Remove(i);
				if (i.dueno && i.dueno.gameObject.activeInHierarchy) Llamar(i.dueno, i.metodo);
			}
			foreach (MonoBehaviour mb in objetos.ToArray().Where(g => !g.destruido && g.activeInHierarchy).SelectMany(g => g.componentes.OfType<MonoBehaviour>()).ToArray())
			{
				foreach (Coroutine c in mb.rutinas.ToArray()) if (c.reanudada != cuadro) Avanzar(c);
				mb.rutinas.RemoveAll(c => c.terminada);
			}
			foreach (Animator a in Todos<Animator>()) a.Paso();
			Cada("LateUpdate");
			GUI.Pasada(Activos().Where(m => iniciado.Contains(m)).ToList());
			foreach (AudioSource s in Todos<AudioSource>()) s.Paso();
			Destrucciones();
			// A background load switches the level after a fixed count of frames from the request,
			// with nothing loaded in the meantime, while in Unity it finishes when the level has
			// actually loaded.
			foreach (AsyncOperation op in cargas.ToArray())
				if (cuadro + 1 >= op.cuadroFin) { cargas.Remove(op); nivelPedido = op.nivel; }
			if (nivelPedido >= 0) { int n = nivelPedido; nivelPedido = -1; Cargar(n); }
		}

		static void Destrucciones()
		{
			foreach (var d in destrucciones.ToArray())
			{
				if (Time.time < d.Value) continue;
				destrucciones.Remove(d);
				DestruirYa(d.Key);
			}
		}

		internal static void DestruirYa(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				foreach (Transform h in go.transform.hijos.ToArray()) DestruirYa(h.gameObject);
				foreach (Component c in go.componentes.ToArray()) DestruirYa(c);
				go.destruido = true;
				if (go.transform.parent != null) go.transform.parent.hijos.Remove(go.transform);
				objetos.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (despierto.Contains(mb) && mb.enabled && mb.gameObject.activeInHierarchy) Llamar(mb, "OnDisable");
					if (despierto.Contains(mb)) Llamar(mb, "OnDestroy");
					mb.StopAllCoroutines();
					invocaciones.RemoveAll(i => i.dueno == mb);
				}
				c.destruido = true;
				if (!(c is Transform)) c.gameObject.componentes.Remove(c);
			}
			else o.destruido = true;
		}

		internal static void Cargar(int nivel)
		{
			foreach (GameObject go in objetos.ToArray())
				if (go.transform.parent == null && !go.persistente) DestruirYa(go);
			destrucciones.Clear();
			Application.nivel = nivel;
			Application.nombreNivel = "nivel_" + nivel;
			Time.AlCargar();
			Log("Nivel cargado: " + nivel);
			construyendo = true;
			try { constructor?.Invoke(nivel); }
			finally { construyendo = false; }
			List<Component> lista = porDespertar.ToList();
			porDespertar.Clear();
			foreach (Component c in lista) if (c.gameObject.activeInHierarchy) Despertar(c);
		}

		internal static void Log(string texto)
		{
			alRegistrar?.Invoke(texto);
		}
	}

	/// <summary>What the host (the player and the tests) drives the engine stand-in through.</summary>
	public static class Host
	{
		/// <summary>The seconds of game time that each frame advances (before Time.timeScale).</summary>
		public const float Paso = 0.02f;

		public static void Reiniciar()
		{
			foreach (GameObject go in Motor.objetos.ToArray()) Motor.DestruirYa(go);
			Motor.objetos.Clear(); Motor.destrucciones.Clear(); Motor.invocaciones.Clear();
			Motor.despierto.Clear(); Motor.iniciado.Clear(); Motor.porDespertar.Clear();
			Motor.nivelPedido = -1; Motor.cargas.Clear(); Motor.cuadro = 0;
			Time.Reiniciar(); Input.Reiniciar(); GUI.Reiniciar(); Fisica.Reiniciar();
			AudioListener.volume = 1; AudioListener.pause = false; QualitySettings.currentLevel = QualityLevel.Fantastic;
			Application.salir = false; Screen.showCursor = true;
		}

		/// <summary>The code that builds a level's scene; LoadLevel calls it with the build index.</summary>
		public static Action<int> ConstructorDeNivel { get { return Motor.constructor; } set { Motor.constructor = value; } }
		public static void CargarNivel(int nivel) { Motor.Cargar(nivel); }
		/// <summary>The loaded level's scene name (Application.loadedLevelName), set by the level builder.</summary>
		public static string NombreDeNivel { get { return Application.nombreNivel; } set { Application.nombreNivel = value; } }

		public static void Cuadro() { Motor.Cuadro(); }
		public static void Esperar(float segundos) { int n = Math.Max(1, Mathf.RoundToInt(segundos / Paso)); for (int i = 0; i < n && !Application.salir; i++) Motor.Cuadro(); }

		public static void Tecla(string nombre) { Input.teclasPulsadas.Add(nombre.ToLowerInvariant()); }
		public static void PulsarRaton(int boton) { Input.PulsarBoton(boton); }
		public static void SoltarRaton(int boton) { Input.SoltarBoton(boton); }
		public static void MoverRaton(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void Escribir(string texto) { GUI.tecleado += texto; }

		public static event Action<string> AlRegistrar { add { Motor.alRegistrar += value; } remove { Motor.alRegistrar -= value; } }
		public static IReadOnlyList<GUI.Control> UltimaPasada { get { return GUI.ultima; } }
		public static bool Salio { get { return Application.salir; } }

		public static void Pantalla(int ancho, int alto) { Screen.width = ancho; Screen.height = alto; }
		public static string Datos { get { return Application.persistentDataPath; } set { Application.persistentDataPath = value; } }
		public static void Semilla(int semilla) { Random.seed = semilla; }
		/// <summary>An object kept outside the scene, as a prefab asset is: found by no search, woken only in its copies.</summary>
		public static GameObject Prefab(string nombre)
		{
			GameObject go = new GameObject(nombre);
			Motor.objetos.Remove(go);
			go.esPrefab = true;
			return go;
		}
		/// <summary>Any object by name, active or not (GameObject.Find sees only the active ones).</summary>
		public static GameObject Buscar(string nombre) { return Motor.objetos.FirstOrDefault(o => !o.destruido && o.name == nombre); }
	}
}
