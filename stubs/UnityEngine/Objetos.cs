// Stand-in for the engine (UnityEngine): objects, game objects, components and behaviours.
// Written from the game's calls; the host (player, tests) drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destruido;
		[NonSerialized] internal bool persistente;
		[NonSerialized] string nombre;

		public virtual string name { get { return nombre; } set { nombre = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destruido; }
		public static bool operator ==(Object a, Object b)
		{
			bool anulo = ReferenceEquals(a, null) || a.destruido, bnulo = ReferenceEquals(b, null) || b.destruido;
			if (anulo || bnulo) return anulo && bnulo;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && !this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			Motor.destrucciones.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.persistente = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clonador.Clonar(original, position, rotation); }

	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> componentes = new List<Component>();
		[NonSerialized] internal bool activo = true;
		[NonSerialized] internal bool esPrefab;
		[NonSerialized] Transform _transform;
		/// <summary>
		/// Any string may be set as the tag here, while Unity throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any number is kept as the layer here, while Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.Enlazar(this);
			componentes.Add(_transform);
			Motor.objetos.Add(this);
		}
		internal GameObject(string name, bool sinRegistro)
		{
			this.name = name;
		}
		internal void PonerTransform(Transform t) { _transform = t; }

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activo; } }
		public bool activeInHierarchy { get { return activo && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool valor)
		{
			if (activo == valor) return;
			bool antes = activeInHierarchy;
			activo = valor;
			bool ahora = activeInHierarchy;
			if (antes != ahora) Motor.CambioActivo(this, ahora);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type t)
		{
			foreach (Component c in componentes) if (!c.destruido && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string tipo)
		{
			foreach (Component c in componentes) if (!c.destruido && c.GetType().Name == tipo) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			return componentes.Where(c => !c.destruido && c is T).Cast<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0 == typeof(Collider) ? typeof(BoxCollider) : r.m_Type0);
			Component c = (Component)Activator.CreateInstance(t);
			c.Enlazar(this);
			componentes.Add(c);
			Motor.ComponenteNuevo(c);
			return c;
		}

		public void SendMessage(string methodName) { Motor.Mensaje(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Motor.Mensaje(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Motor.Mensaje(this, methodName, value, true, options); }


		public static GameObject Find(string nombre)
		{
			if (nombre.Contains("/"))
			{
				string[] partes = nombre.Trim('/').Split('/');
				foreach (GameObject raiz in Motor.objetos.ToArray())
				{
					if (raiz.transform.parent != null || raiz.name != partes[0] || !raiz.activeInHierarchy) continue;
					Transform t = raiz.transform.Find(string.Join("/", partes.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Motor.objetos.ToArray())
				if (go && go.name == nombre && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// An undefined tag just gives null here, while Unity throws for a tag that is not defined
		/// in the project.
		/// </summary>
		public static GameObject FindWithTag(string t)
		{
			foreach (GameObject go in Motor.objetos.ToArray())
				if (go && go.tag == t && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] GameObject _gameObject;
		internal void Enlazar(GameObject go) { _gameObject = go; }

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public Collider collider { get { return _gameObject.collider; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public AudioSource audio { get { return _gameObject.audio; } }
		public Camera camera { get { return _gameObject.camera; } }
		public Light light { get { return _gameObject.light; } }
		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
		public Animation animation { get { return _gameObject.animation; } }
		public ParticleEmitter particleEmitter { get { return _gameObject.particleEmitter; } }
		public ParticleSystem particleSystem { get { return _gameObject.particleSystem; } }

		public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return _gameObject.GetComponent(t); }
		public Component GetComponent(string t) { return _gameObject.GetComponent(t); }
		public T[] GetComponents<T>() where T : class { return _gameObject.GetComponents<T>(); }

		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && Motor.despierto.Contains(this))
					Motor.Llamar(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		[NonSerialized] internal IEnumerator rutina;
		[NonSerialized] internal string nombre;
		[NonSerialized] internal bool terminada;
		[NonSerialized] internal object espera;
		[NonSerialized] internal MonoBehaviour dueno;
		/// <summary>The coroutine that waits on this one, resumed as soon as this one ends.</summary>
		[NonSerialized] internal Coroutine esperando;
		[NonSerialized] internal int reanudada = -1;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float segundos;
		public WaitForSeconds(float seconds) { segundos = seconds; }
	}


	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal List<Coroutine> rutinas = new List<Coroutine>();


		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Motor.Iniciar(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }
		Coroutine StartCoroutine(string methodName, object value, bool conValor)
		{
			MethodInfo m = Motor.Metodo(GetType(), methodName, conValor ? 1 : 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = m.Invoke(this, conValor ? new[] { value } : new object[0]);
			return r is IEnumerator e ? Motor.Iniciar(this, e, methodName) : null;
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in rutinas) if (c.nombre == methodName) c.terminada = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in rutinas) c.terminada = true; }

		public void Invoke(string methodName, float time) { Motor.invocaciones.Add(new Motor.Invocacion { dueno = this, metodo = methodName, cuando = Time.time + time }); }
	}
}
