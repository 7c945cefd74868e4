// Stand-in for the engine (UnityEngine): how things look, kept as state the host can print
// (renderers, materials, textures, lights, particles), and the immediate-mode GUI that answers the
// host's scripted clicks and typing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class Texture2D : Texture
	{
		[NonSerialized] Color[] pixeles;
		public Texture2D() : this(1, 1) { }
		public Texture2D(int ancho, int alto) { width = ancho; height = alto; pixeles = new Color[ancho * alto]; }
		public void SetPixel(int x, int y, Color c) { pixeles[y * width + x] = c; }
		/// <summary>
		/// Apply does nothing in this stub, as SetPixel already writes the array; in Unity it
		/// uploads the pixels set with SetPixel to the graphics card, and until then rendering does
		/// not show them.
		/// </summary>
		public void Apply() { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() { }
	}

	public class Renderer : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public Material material = new Material();
	}



	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEmission = 50;
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class ParticleSystem : Component
	{
		public float gravityModifier;
		[NonSerialized] int reproducciones;
		/// <summary>How many times it was played.</summary>
		public int Reproducciones { get { return reproducciones; } }
		/// <summary>
		/// Play here only counts the call and logs the object's name, unlike Unity's
		/// ParticleSystem.Play, which starts emitting particles.
		/// </summary>
		public void Play() { reproducciones++; Debug.Log("Particulas " + name); }
		public struct Particle { public Vector3 position; public Vector3 velocity; }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIContent
	{
		public string text = "";
		public GUIContent() { }
		public GUIContent(string texto) { text = texto; }
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}


	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset padding = new RectOffset();
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), box = new GUIStyle();
		public GUIStyle textArea = new GUIStyle(), textField = new GUIStyle(), horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
		public GUIStyle[] customStyles;
		public GUISkin() : this(0) { }
		/// <summary>A blank skin with that many blank custom styles.</summary>
		public GUISkin(int estilos)
		{
			customStyles = new GUIStyle[estilos];
			for (int i = 0; i < estilos; i++) customStyles[i] = new GUIStyle { name = "estilo" + i, normal = new GUIStyleState { background = new Texture2D(1, 1) { name = "estilo" + i } } };
		}
	}

	public static class GUI
	{
		/// <summary>A control of the last pass, as the host prints it.</summary>
		public class Control
		{
			public string Tipo;
			public Rect Area;
			public string Texto;
			public string Nombre;
			public string Dueno;
			public override string ToString()
			{
				return Tipo + " " + Area + (Texto != null ? " \"" + Texto.Replace("\n", "\\n") + "\"" : "") + (Nombre != null ? " [" + Nombre + "]" : "");
			}
		}

		static GUISkin porDefecto = new GUISkin();
		static GUISkin _skin;
		public static GUISkin skin { get { return _skin ?? porDefecto; } set { _skin = value; } }
		public static int depth;
		public static Color backgroundColor = Color.white;

		internal static List<Control> ultima = new List<Control>();
		static List<Control> actual = new List<Control>();
		internal static string tecleado = "";
		static bool pulsacion;
		static Vector2 raton;
		static string siguienteNombre;
		static string foco;
		static string dueno;
		static Dictionary<MonoBehaviour, int> profundidades = new Dictionary<MonoBehaviour, int>();

		internal static void Reiniciar()
		{
			ultima = new List<Control>(); actual = new List<Control>(); tecleado = ""; foco = null; siguienteNombre = null;
			profundidades.Clear(); _skin = null; depth = 0;
		}

		internal static void Pasada(List<MonoBehaviour> activos)
		{
			actual = new List<Control>();
			pulsacion = Input.GetMouseButtonDown(0);
			raton = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			var conGui = activos.Where(m => Motor.Metodo(m.GetType(), "OnGUI", 0) != null)
				.OrderBy(m => profundidades.TryGetValue(m, out int d) ? d : 0).ToList();
			foreach (MonoBehaviour mb in conGui)
			{
				_skin = null; depth = 0; backgroundColor = Color.white;
				dueno = mb.name + "." + mb.GetType().Name;
				Motor.Llamar(mb, "OnGUI");
				profundidades[mb] = depth;
			}
			if (pulsacion) foco = null;
			tecleado = "";
			ultima = actual;
		}

		static Control Anotar(string tipo, Rect r, string texto)
		{
			Control c = new Control { Tipo = tipo, Area = r, Texto = texto, Nombre = siguienteNombre, Dueno = dueno };
			siguienteNombre = null;
			actual.Add(c);
			return c;
		}

		static bool Pulsado(Rect r)
		{
			if (!pulsacion || !r.Contains(raton)) return false;
			pulsacion = false;
			return true;
		}

		/// <summary>
		/// Every control here only notes itself for the host to print: nothing is drawn and the
		/// style, font size included, is not applied, unlike Unity, which draws with GUI.skin.
		/// </summary>
		public static void Label(Rect r, string texto) { Anotar("Label", r, texto); }
		public static void Box(Rect r, GUIContent c) { Anotar("Box", r, c.text); }
		public static void DrawTexture(Rect r, Texture t) { DrawTexture(r, t, ScaleMode.StretchToFill); }
		public static void DrawTexture(Rect r, Texture t, ScaleMode modo) { Anotar("Texture", r, t == null ? "(none)" : t.name ?? ""); }

		/// <summary>
		/// True in the pass where the left button goes down inside the rectangle, unlike Unity,
		/// where GUI.Button returns true when the mouse is released over it.
		/// </summary>
		public static bool Button(Rect r, string texto) { Anotar("Button", r, texto); return Pulsado(r); }

		public static bool Toggle(Rect r, bool valor, string texto)
		{
			Control c = Anotar("Toggle", r, texto);
			if (Pulsado(r)) valor = !valor;
			c.Texto = texto + (valor ? " [x]" : " [ ]");
			return valor;
		}

		public static float HorizontalSlider(Rect r, float valor, float min, float max)
		{
			Control c = Anotar("Slider", r, null);
			if (Pulsado(r)) valor = min + Mathf.Clamp01((raton.x - r.x) / r.width) * (max - min);
			c.Texto = valor.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
			return valor;
		}

		public static string TextArea(Rect r, string texto, int largo) { return Texto("TextArea", r, texto, largo); }

		static string Texto(string tipo, Rect r, string texto, int largo)
		{
			Control c = Anotar(tipo, r, null);
			string clave = c.Nombre ?? (tipo + r);
			if (Pulsado(r)) foco = clave;
			else if (foco == clave && tecleado.Length > 0)
			{
				texto = (texto ?? "") + tecleado;
				if (largo >= 0 && texto.Length > largo) texto = texto.Substring(0, largo);
			}
			c.Texto = texto;
			return texto;
		}

		public static void SetNextControlName(string nombre) { siguienteNombre = nombre; }
		public static string GetNameOfFocusedControl() { return foco != null && !foco.StartsWith("Text") ? foco : ""; }
	}
}
