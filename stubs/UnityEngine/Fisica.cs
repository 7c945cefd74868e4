// Stand-in for the engine (UnityEngine): box colliders, rays, trigger, collision and mouse messages,
// rigid bodies, the character controller, the navigation agent and cameras.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Unity sizes and turns the box with the object's world scale and rotation. This box stays
		/// aligned with the axes and is scaled by the local scale only.
		/// </summary>
		internal virtual Vector3 Medida { get { return Vector3.Scale(size, transform.localScale); } }
		internal Vector3 Centro { get { return transform.TransformPoint(center); } }
		internal Vector3 Min { get { return Centro - Medida / 2; } }
		internal Vector3 Max { get { return Centro + Medida / 2; } }
		internal bool Vivo { get { return !destruido && _enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(Centro, Medida); } }
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider { }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>
		/// A box stands in for the capsule that Unity's CharacterController uses, and the object's
		/// scale is ignored.
		/// </summary>
		internal override Vector3 Medida { get { return new Vector3(radius * 2, height, radius * 2); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1;

		public void AddRelativeForce(Vector3 f) { velocity += transform.rotation * f / mass * Time.fixedDeltaTime; }

		/// <summary>Where the body stood before this step's move.</summary>
		internal Vector3 antes;

		internal void Paso(float dt)
		{
			antes = transform.position;
			if (isKinematic || dt <= 0) return;
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		static Vector3 _gravity = new Vector3(0, -9.81f, 0);
		/// <summary>A property, as in the engine: a method called on it (Set) changes only a copy.</summary>
		public static Vector3 gravity { get { return _gravity; } set { _gravity = value; } }

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distancia) { return Raycast(ray, out hit, distancia, ~0); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distancia, int mascara)
		{
			hit = new RaycastHit();
			bool alguno = false;
			foreach (Collider c in Motor.Todos<Collider>())
			{
				// Layer 2 is skipped even when the mask names it, whereas Unity leaves it out only
				// through its default mask.
				if (!c.Vivo || c.gameObject.layer == 2 || (mascara & (1 << c.gameObject.layer)) == 0) continue;
				// A ray that starts inside a box hits it here at distance 0, whereas Unity's
				// Raycast does not report colliders that contain its origin.
				if (Fisica.Corta(ray, c.Min, c.Max, out float d) && d <= distancia && (!alguno || d < hit.distance))
				{
					alguno = true;
					hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
				}
			}
			return alguno;
		}
	}

	internal static class Fisica
	{
		static HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();
		static Collider bajoRaton, pulsado;

		internal static void Reiniciar() { contactos.Clear(); bajoRaton = null; pulsado = null; }

		internal static bool Corta(Ray r, Vector3 min, Vector3 max, out float d)
		{
			float tmin = 0, tmax = float.PositiveInfinity;
			d = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(r.direction[i]) < 1e-9f)
				{
					if (r.origin[i] < min[i] || r.origin[i] > max[i]) return false;
					continue;
				}
				float a = (min[i] - r.origin[i]) / r.direction[i], b = (max[i] - r.origin[i]) / r.direction[i];
				if (a > b) { float t = a; a = b; b = t; }
				tmin = Mathf.Max(tmin, a); tmax = Mathf.Min(tmax, b);
				if (tmin > tmax) return false;
			}
			d = tmin;
			return true;
		}

		static bool Solapan(Collider a, Collider b)
		{
			Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
			for (int i = 0; i < 3; i++) if (amax[i] < bmin[i] || bmax[i] < amin[i]) return false;
			return true;
		}

		static bool Movil(Collider c) { return c is CharacterController || c.gameObject.GetComponent<Rigidbody>() != null; }

		internal static void Paso()
		{
			float dt = Time.fixedDeltaTime * Time.timeScale;
			foreach (Rigidbody rb in Motor.Todos<Rigidbody>()) rb.Paso(dt);
			foreach (NavMeshAgent ag in Motor.Todos<NavMeshAgent>()) ag.Paso(dt);
			Collider[] todos = Motor.Todos<Collider>().Where(c => c.Vivo).ToArray();
			HashSet<(Collider, Collider)> ahora = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < todos.Length; i++)
				for (int j = i + 1; j < todos.Length; j++)
				{
					Collider a = todos[i], b = todos[j];
					if (a.gameObject == b.gameObject || !(Movil(a) || Movil(b))) continue;
					if (!a.isTrigger && !b.isTrigger && !(a.attachedRigidbody != null || b.attachedRigidbody != null)) continue;
					if (Solapan(a, b)) ahora.Add((a, b));
				}
			foreach (var par in ahora)
			{
				bool nuevo = !contactos.Contains(par);
				if (par.Item1.isTrigger || par.Item2.isTrigger) Enviar(par, nuevo ? "OnTriggerEnter" : "OnTriggerStay");
				else if (nuevo) EnviarChoque(par);
			}
			foreach (var (a, b) in ahora)
			{
				if (a.isTrigger || b.isTrigger || !a.Vivo || !b.Vivo) continue;
				// Only a body that meets an unmoving collider is stopped, so two rigid bodies pass
				// through each other, unlike in Unity.
				if (a.attachedRigidbody != null && Fijo(b)) Detener(a, b);
				else if (b.attachedRigidbody != null && Fijo(a)) Detener(b, a);
			}
			foreach (var par in contactos)
				if (!ahora.Contains(par) && (par.Item1.isTrigger || par.Item2.isTrigger) && !par.Item1.destruido && !par.Item2.destruido)
					Enviar(par, "OnTriggerExit");
			contactos = ahora;
		}

		/// <summary>A collider that nothing moves: no rigid body or character controller on its object
		/// or above it.</summary>
		static bool Fijo(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<Rigidbody>() != null || t.gameObject.GetComponent<CharacterController>() != null) return false;
			return true;
		}

		/// <summary>
		/// A body that has run into a fixed solid collider this step is stopped where it met it: moved
		/// back along the step until the two boxes only touch, its velocity zeroed. A body that was
		/// already inside goes on.
		/// </summary>
		static void Detener(Collider cuerpo, Collider muro)
		{
			Rigidbody rb = cuerpo.attachedRigidbody;
			Vector3 d = rb.transform.position - rb.antes;
			Vector3 amin = cuerpo.Min, amax = cuerpo.Max, bmin = muro.Min, bmax = muro.Max;
			float f = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] > 0) f = Mathf.Min(f, (amax[i] - bmin[i]) / d[i]);
				else if (d[i] < 0) f = Mathf.Min(f, (bmax[i] - amin[i]) / -d[i]);
			}
			if (f < 0 || f > 1) return;
			rb.transform.position -= d * f;
			rb.velocity = Vector3.zero;
		}

		static void Enviar((Collider, Collider) par, string mensaje)
		{
			A(par.Item1.gameObject, mensaje, par.Item2);
			A(par.Item2.gameObject, mensaje, par.Item1);
		}

		static void EnviarChoque((Collider, Collider) par)
		{
			A(par.Item1.gameObject, "OnCollisionEnter", new Collision { collider = par.Item2 });
			A(par.Item2.gameObject, "OnCollisionEnter", new Collision { collider = par.Item1 });
		}

		static void A(GameObject go, string mensaje, params object[] args)
		{
			if (!go || !go.activeInHierarchy) return;
			// Only enabled scripts get these messages, whereas Unity also sends trigger and
			// collision messages to disabled MonoBehaviours.
			foreach (Component c in go.componentes.ToArray())
				if (c is MonoBehaviour mb && mb.enabled && !mb.destruido) Motor.Llamar(mb, mensaje, args);
		}

		static void B(Collider c, string mensaje) { A(c ? c.gameObject : null, mensaje); }

		internal static void EventosRaton()
		{
			Collider ahora = null;
			Camera cam = Camera.main;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) ahora = hit.collider;
			if (ahora != bajoRaton)
			{
				B(bajoRaton, "OnMouseExit");
				bajoRaton = ahora;
				B(ahora, "OnMouseEnter");
			}
			if (ahora != null) B(ahora, "OnMouseOver");
			if (Input.GetMouseButtonDown(0) && ahora != null) { pulsado = ahora; B(ahora, "OnMouseDown"); }
			if (Input.GetMouseButtonUp(0) && pulsado != null)
			{
				Collider p = pulsado; pulsado = null;
				B(p, "OnMouseUp");
				if (p == ahora) B(p, "OnMouseUpAsButton");
			}
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float angularSpeed = 120;
		public float stoppingDistance;
		public float radius = 0.5f;
		public float height = 2;
		public bool updatePosition = true;
		public bool updateRotation = true;
		Vector3 destino;
		bool conDestino;
		Vector3 vel;

		public Vector3 destination
		{
			get { return conDestino ? destino : transform.position; }
			set { destino = value; conDestino = true; }
		}
		/// <summary>
		/// No navigation mesh is used: the agent heads straight for the destination across the XZ
		/// plane, so SetDestination always succeeds.
		/// </summary>
		public bool SetDestination(Vector3 d) { destination = d; return true; }
		public bool pathPending { get { return false; } }
		public float remainingDistance { get { return conDestino ? Plano(destino - transform.position).magnitude : 0; } }
		public Vector3 desiredVelocity { get { return enabled && remainingDistance > stoppingDistance ? Plano(destino - transform.position).normalized * speed : Vector3.zero; } }
		/// <summary>The speed the agent really moves at; what a script sets here does not steer it.</summary>
		public Vector3 velocity { get { return vel; } set { } }

		static Vector3 Plano(Vector3 v) { return new Vector3(v.x, 0, v.z); }

		internal void Paso(float dt)
		{
			vel = Vector3.zero;
			if (!enabled || !conDestino || dt <= 0) return;
			Vector3 d = Plano(destino - transform.position);
			float m = d.magnitude;
			if (m <= stoppingDistance) return;
			float paso = Mathf.Min(speed * dt, m);
			vel = d / m * (paso / dt);
			if (updatePosition) transform.position += d / m * paso;
			// The agent faces its heading at once and angularSpeed is unused, whereas Unity turns
			// the agent at that rate.
			if (updateRotation) transform.rotation = Quaternion.LookRotation(d);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Motor.objetos)
					if (!go.destruido && go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go.componentes) if (c is Camera cam && cam.enabled && !cam.destruido) return cam;
				return null;
			}
		}
		float Aspecto { get { return (float)Screen.width / Screen.height; } }
		float Tan { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float z = l.z == 0 ? 1e-6f : l.z;
			float nx = l.x / (z * Tan * Aspecto), ny = l.y / (z * Tan);
			return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, l.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			float nx = s.x / Screen.width * 2 - 1, ny = s.y / Screen.height * 2 - 1;
			Vector3 d = new Vector3(nx * Tan * Aspecto, ny * Tan, 1);
			// The ray starts at the camera's position, not on the near clip plane as in Unity.
			return new Ray(transform.position, transform.rotation * d);
		}
	}
}
