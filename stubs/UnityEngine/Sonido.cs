// Stand-in for the engine (UnityEngine): sound clips of a length, sources that log what they play,
// listeners; animators with parameters and states, and legacy animations.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		float largo;
		public AudioClip() { }
		/// <summary>The host makes clips of a given length in seconds.</summary>
		public AudioClip(string nombre, float segundos) { name = nombre; largo = segundos; }
		public float length { get { return largo; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		float volumen = 1;
		/// <summary>Kept within 0..1, as the engine keeps it.</summary>
		public float volume { get { return volumen; } set { volumen = Mathf.Clamp01(value); } }
		public float pitch = 1;
		public bool playOnAwake;
		[NonSerialized] bool sonando;
		[NonSerialized] float tiempo;

		public bool isPlaying { get { return sonando; } }
		public float time { get { return tiempo; } set { tiempo = value; } }

		public void Play()
		{
			sonando = clip != null;
			tiempo = 0;
			if (clip != null) Debug.Log("Suena " + clip.name + " en " + name + (mute ? " (mudo)" : ""));
		}
		public void Stop() { sonando = false; tiempo = 0; }

		internal void Paso()
		{
			if (!sonando || clip == null || AudioListener.pause) return;
			tiempo += Host.Paso * pitch;
			if (tiempo >= clip.length)
			{
				if (loop && clip.length > 0) tiempo %= clip.length;
				else { sonando = false; tiempo = 0; }
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public enum AvatarTarget { Root, Body, LeftFoot, RightFoot, LeftHand, RightHand }

	public struct MatchTargetWeightMask
	{
		public Vector3 positionXYZWeight;
		public float rotationWeight;
		public MatchTargetWeightMask(Vector3 posicion, float rotacion) { positionXYZWeight = posicion; rotationWeight = rotacion; }
	}

	public struct AnimatorStateInfo
	{
		internal string estado;
		internal float tiempo;
		public bool IsName(string nombre)
		{
			return nombre == estado || nombre == "Base Layer." + estado;
		}
		public float normalizedTime { get { return tiempo; } }
	}

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, object> parametros = new Dictionary<string, object>();
		[NonSerialized] string estado = "Idle";
		[NonSerialized] float tiempoEstado;
		[NonSerialized] Quaternion raiz = Quaternion.identity;
		public float speed = 1;

		public void SetBool(string n, bool v) { parametros[n] = v; }
		public bool GetBool(string n) { return parametros.TryGetValue(n, out object v) && v is bool b && b; }
		public void SetFloat(string n, float v) { parametros[n] = v; }
		public float GetFloat(string n) { return parametros.TryGetValue(n, out object v) && v is float f ? f : 0; }
		public void SetInteger(string n, int v) { parametros[n] = v; }
		public void SetTrigger(string n) { parametros[n] = "trigger"; }
		/// <summary>The parameters as the host prints them.</summary>
		public IReadOnlyDictionary<string, object> Parametros { get { return parametros; } }

		/// <summary>The current state; clips are assets, so the host sets it (default "Idle").</summary>
		public string Estado { get { return estado; } set { estado = value; tiempoEstado = 0; } }
		public void Play(string nombre) { Estado = nombre.StartsWith("Base Layer.") ? nombre.Substring(11) : nombre; }

		/// <summary>
		/// In this stub the layer index is ignored and every layer reports the one current state,
		/// unlike Unity, which returns the state of the layer asked for.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int capa) { return new AnimatorStateInfo { estado = estado, tiempo = tiempoEstado }; }

		/// <summary>
		/// Always zero in this stub, so root motion never moves anything, unlike Unity, which gives
		/// the avatar's position change over the last frame.
		/// </summary>
		public Vector3 deltaPosition { get { return Vector3.zero; } }
		/// <summary>The root's rotation this frame: it turns toward "AngularSpeed" while walking.</summary>
		public Quaternion rootRotation { get { return raiz; } }

		/// <summary>
		/// In this stub the match is applied at once, and the avatar target and the start and end
		/// times are ignored, unlike Unity, which blends toward the target between those normalized
		/// times.
		/// </summary>
		public void MatchTarget(Vector3 posicion, Quaternion rotacion, AvatarTarget objetivo, MatchTargetWeightMask mascara, float inicio, float fin)
		{
			if (mascara.rotationWeight > 0) { transform.rotation = rotacion; raiz = rotacion; }
			if (mascara.positionXYZWeight != Vector3.zero) transform.position = posicion;
		}

		internal void Paso()
		{
			tiempoEstado += Time.deltaTime * speed;
			float giro = GetFloat("Speed") > 0.01f ? GetFloat("AngularSpeed") * Mathf.Min(1f, 5f * Time.deltaTime * speed) : 0;
			raiz = transform.rotation * Quaternion.AngleAxis(giro, Vector3.up);
			foreach (Component c in gameObject.componentes.ToArray())
				if (c is MonoBehaviour mb && mb.enabled && !mb.destruido && Motor.iniciado.Contains(mb)) Motor.Llamar(mb, "OnAnimatorMove");
		}
	}

	public class Animation : Behaviour
	{
		[NonSerialized] string sonando;
		public AnimationClip clip;
		public bool isPlaying { get { return sonando != null; } }
		public bool Play() { sonando = clip != null ? clip.name : name; Debug.Log("Animacion " + sonando + " en " + name); return true; }
		/// <summary>
		/// In this stub it returns true for any name, unlike Unity, which returns false when no
		/// clip of that name can be played.
		/// </summary>
		public bool Play(string n) { sonando = n; Debug.Log("Animacion " + n + " en " + name); return true; }
		public void Stop() { sonando = null; }
		/// <summary>The clip playing, or null.</summary>
		public string Sonando { get { return sonando; } }
	}

	public class AnimationClip : Object { }
}
