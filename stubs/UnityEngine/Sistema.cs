// Stand-in for the engine (UnityEngine): time, input fed by the host, the application and its levels,
// resources, the log, the screen, quality settings and this machine's values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float _time, _delta, _escala = 1, _real, _cargado;
		public static float time { get { return _time; } }
		public static float deltaTime { get { return _delta; } }
		/// <summary>
		/// Fixed at Host.Paso and read-only here, whereas Unity lets fixedDeltaTime be set.
		/// </summary>
		public static float fixedDeltaTime { get { return Host.Paso; } }
		public static float timeSinceLevelLoad { get { return _time - _cargado; } }
		public static float timeScale { get { return _escala; } set { _escala = value; } }
		/// <summary>
		/// Every frame counts the same Host.Paso, scaled by timeScale, however much real time
		/// passed, while Unity's deltaTime follows the actual frame time.
		/// </summary>
		internal static void Avanzar() { _delta = Host.Paso * _escala; _time += _delta; _real += Host.Paso; }
		internal static void AlCargar() { _cargado = _time; }
		internal static void Reiniciar() { _time = 0; _delta = 0; _escala = 1; _real = 0; _cargado = 0; }
	}


	public static class Input
	{
		internal static HashSet<string> teclasPulsadas = new HashSet<string>();
		static HashSet<string> teclasCuadro = new HashSet<string>();
		static bool[] abajo = new bool[3], bajado = new bool[3], subido = new bool[3];
		static bool[] bajadoPend = new bool[3], subidoPend = new bool[3];
		public static Vector3 mousePosition;

		internal static void Reiniciar()
		{
			teclasPulsadas.Clear(); teclasCuadro.Clear();
			for (int i = 0; i < 3; i++) abajo[i] = bajado[i] = subido[i] = bajadoPend[i] = subidoPend[i] = false;
			mousePosition = Vector3.zero;
		}
		internal static void PulsarBoton(int b) { abajo[b] = true; bajadoPend[b] = true; }
		internal static void SoltarBoton(int b) { abajo[b] = false; subidoPend[b] = true; }
		internal static void AntesDelCuadro()
		{
			teclasCuadro = new HashSet<string>(teclasPulsadas); teclasPulsadas.Clear();
			for (int i = 0; i < 3; i++) { bajado[i] = bajadoPend[i]; subido[i] = subidoPend[i]; bajadoPend[i] = subidoPend[i] = false; }
		}

		public static bool GetKeyDown(string nombre) { return teclasCuadro.Contains(nombre.ToLowerInvariant()); }

		static int Boton(string nombre)
		{
			// Only Fire1 to Fire3 exist here, tied to mouse buttons 0 to 2, while Unity reads the
			// buttons and keys set in the project's input settings.
			switch (nombre) { case "Fire1": return 0; case "Fire2": return 1; case "Fire3": return 2; }
			throw new ArgumentException("Input Button " + nombre + " is not setup.");
		}
		public static bool GetButtonDown(string nombre) { return bajado[Boton(nombre)]; }
		public static bool GetButtonUp(string nombre) { return subido[Boton(nombre)]; }
		public static bool GetMouseButtonDown(int b) { return bajado[b]; }
		public static bool GetMouseButtonUp(int b) { return subido[b]; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int nivel;
		internal int cuadroFin;
		public bool isDone { get { return Motor.cuadro >= cuadroFin; } }
	}

	public static class Application
	{
		internal static int nivel;
		internal static string nombreNivel = "";
		internal static bool salir;
		/// <summary>Frames an asynchronous load takes before the level is switched.</summary>
		internal const int CuadrosDeCarga = 10;
		public static int loadedLevel { get { return nivel; } }
		public static string loadedLevelName { get { return nombreNivel; } }
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "juego-datos");

		public static void LoadLevel(int n) { Motor.nivelPedido = n; Debug.Log("Cargando nivel " + n); }
		public static AsyncOperation LoadLevelAsync(int n)
		{
			AsyncOperation op = new AsyncOperation { nivel = n, cuadroFin = Motor.cuadro + CuadrosDeCarga };
			Debug.Log("Cargando nivel " + n + " en segundo plano");
			Motor.CargaPendiente(op);
			return op;
		}
		public static void Quit() { salir = true; Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Motor.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Motor.Log("Error: " + message); }
		public static void LogException(Exception e) { Motor.Log("Excepcion: " + e); }
	}

	public static class Resources
	{
		/// <summary>Missing art is blank: a blank placeholder of the type asked for.</summary>
		public static Object Load(string ruta, Type tipo)
		{
			Object o;
			// Any path gives a new blank object of the type asked for, where Unity returns null
			// when nothing is found at the path.
			if (tipo == typeof(GUISkin)) o = new GUISkin(29);
			else if (tipo == typeof(Texture2D) || tipo == typeof(Texture)) o = new Texture2D(1, 1);
			else if (tipo == typeof(AudioClip)) o = new AudioClip(ruta, 1f);
			else if (tipo == typeof(Material)) o = new Material();
			else o = (Object)Activator.CreateInstance(tipo);
			o.name = ruta;
			return o;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Plain fields the host sets here, while Unity's Screen.width and Screen.height are
		/// read-only and report the real window.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
		public static bool showCursor = true;
	}

	public enum CursorMode { Auto, ForceSoftware }

	public static class Cursor
	{
		public static Texture2D actual;
		public static void SetCursor(Texture2D textura, Vector2 punto, CursorMode modo) { actual = textura; }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Fantastic;
		public static void IncreaseLevel() { if (currentLevel < QualityLevel.Fantastic) currentLevel++; }
		public static void DecreaseLevel() { if (currentLevel > QualityLevel.Fastest) currentLevel--; }
	}

	/// <summary>Answers with this machine's values.</summary>
	public static class SystemInfo
	{
		static string Linea(string archivo, string clave)
		{
			try
			{
				foreach (string l in System.IO.File.ReadLines(archivo))
					if (l.StartsWith(clave)) return l.Substring(l.IndexOf(':') + 1).Trim();
			}
			catch { }
			return "";
		}
		public static string deviceModel { get { return Linea("/sys/devices/virtual/dmi/id/product_name", "") is string s && s != "" ? s : RuntimeInfo(); } }
		static string RuntimeInfo() { return System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString(); }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceType { get { return "Desktop"; } }
		public static string deviceUniqueIdentifier { get { return Linea("/etc/machine-id", ""); } }
		public static int graphicsDeviceID { get { return 0; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static string graphicsDeviceVendor { get { return ""; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "NULL 1.0 [stand-in]"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsPixelFillrate { get { return -1; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static bool npotSupport { get { return false; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { string m = Linea("/proc/cpuinfo", "model name"); return m != "" ? m : System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int supportedRenderTargetCount { get { return 0; } }
		public static bool supports3DTextures { get { return false; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsComputeShaders { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsInstancing { get { return false; } }
		public static bool supportsLocationService { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
		public static bool supportsRenderToCubemap { get { return false; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsStencil { get { return false; } }
		public static bool supportsVibration { get { return false; } }
		public static int systemMemorySize
		{
			get { string m = Linea("/proc/meminfo", "MemTotal"); return m != "" && long.TryParse(m.Split(' ')[0], out long kb) ? (int)(kb / 1024) : 0; }
		}
	}
}
