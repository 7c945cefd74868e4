using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Keeps the player's data as XML files in Application.persistentDataPath: userSettings.xml (the
/// hardware) and saveGames.xml (the progress). One shared instance, Instancia.
/// </summary>
public class playerPrefsXml {

	private static playerPrefsXml instancia;

	private const string ficheroHardware = "userSettings.xml";
	private const string ficheroSaveGames = "saveGames.xml";

	public static playerPrefsXml Instancia
	{
		get
		{
			if (instancia == null)
				instancia = new playerPrefsXml();
			return instancia;
		}
	}

	private playerPrefsXml()
	{
	}

	/// <summary>
	/// Makes the files that are missing: userSettings.xml with this machine's hardware and a
	/// saveGames.xml with every level unfinished. Existing files are left as they are.
	/// </summary>
	public void StartInstance()
	{
		string carpeta = Application.persistentDataPath;
		if (!string.IsNullOrEmpty(carpeta) && !Directory.Exists(carpeta))
			Directory.CreateDirectory(carpeta);

		if (!File.Exists(rutaFichero(ficheroHardware)))
			guardarXml(ficheroHardware, datosHardwareSistema());

		if (!File.Exists(rutaFichero(ficheroSaveGames)))
			guardarXml(ficheroSaveGames, new saveGames());
	}

	/// <summary>
	/// The stored hardware. A missing or unreadable file gives this machine's hardware as it is
	/// now.
	/// </summary>
	public userSettings cargarDatosHardwareUsuario(string fichero)
	{
		userSettings datos = cargarXml<userSettings>(fichero);
		if (datos == null)
			datos = datosHardwareSistema();
		if (datos.hardWareInfo == null)
			datos.hardWareInfo = new userSettings.infoHardware();
		return datos;
	}

	/// <summary>
	/// The stored progress. A missing or unreadable file gives a new saveGames, with every level
	/// unfinished.
	/// </summary>
	public saveGames cargarDatosSaveGames(string fichero)
	{
		saveGames datos = cargarXml<saveGames>(fichero);
		if (datos == null)
			datos = new saveGames();
		if (datos.slot1 == null)
			datos.slot1 = new saveGames.slot();
		return datos;
	}

	/// <summary>
	/// Writes one level's node, taken from datos, into the file and keeps every other node as it
	/// was stored. ("slot1", "hoguera", "1") is slot1.hoguera, ("slot1", "espiritu", "2") is
	/// slot1.espiritu.espiritu_2, ("slot1", "sabiduria", "2") is slot1.sabiduria.sabiduria_2 and
	/// ("slot1", "valor", "4") is slot1.valor.valor_4. A node that does not exist writes nothing.
	/// </summary>
	public void guardarDatosSaveGames(string fichero, string slot, string escena, string numero, saveGames datos)
	{
		saveGames guardados = cargarDatosSaveGames(fichero);

		saveGames.escena nodoNuevo = buscarNodo(datos, slot, escena, numero);
		saveGames.escena nodoGuardado = buscarNodo(guardados, slot, escena, numero);

		if (nodoNuevo == null || nodoGuardado == null)
		{
			Debug.Log("playerPrefsXml: no existe el nodo " + slot + "." + escena + "_" + numero);
			return;
		}

		nodoGuardado.terminada = nodoNuevo.terminada != null ? nodoNuevo.terminada : "false";
		nodoGuardado.tiempoEnEscena = nodoNuevo.tiempoEnEscena != null ? nodoNuevo.tiempoEnEscena : "0";

		guardarXml(fichero, guardados);
	}

	/// <summary>
	/// The level node that a slot, scene and number name, or null.
	/// </summary>
	private saveGames.escena buscarNodo(saveGames datos, string slot, string escena, string numero)
	{
		if (datos == null || slot != "slot1" || datos.slot1 == null)
			return null;

		saveGames.slot datosSlot = datos.slot1;
		switch (escena)
		{
			case "hoguera":
				if (numero == "1")
					return datosSlot.hoguera;
				break;
			case "espiritu":
				if (numero == "2" && datosSlot.espiritu != null)
					return datosSlot.espiritu.espiritu_2;
				break;
			case "sabiduria":
				if (numero == "2" && datosSlot.sabiduria != null)
					return datosSlot.sabiduria.sabiduria_2;
				break;
			case "valor":
				if (numero == "4" && datosSlot.valor != null)
					return datosSlot.valor.valor_4;
				break;
		}
		return null;
	}

	/// <summary>
	/// This machine's hardware from SystemInfo, every value as text.
	/// </summary>
	private userSettings datosHardwareSistema()
	{
		userSettings datos = new userSettings();
		userSettings.infoHardware info = datos.hardWareInfo;

		info.deviceModel = texto(SystemInfo.deviceModel);
		info.deviceName = texto(SystemInfo.deviceName);
		info.deviceType = texto(SystemInfo.deviceType);
		info.deviceUniqueIdentifier = texto(SystemInfo.deviceUniqueIdentifier);
		info.graphicsDeviceID = texto(SystemInfo.graphicsDeviceID);
		info.graphicsDeviceName = texto(SystemInfo.graphicsDeviceName);
		info.graphicsDeviceVendor = texto(SystemInfo.graphicsDeviceVendor);
		info.graphicsDeviceVendorID = texto(SystemInfo.graphicsDeviceVendorID);
		info.graphicsDeviceVersion = texto(SystemInfo.graphicsDeviceVersion);
		info.graphicsMemorySize = texto(SystemInfo.graphicsMemorySize);
		info.graphicsPixelFillrate = texto(SystemInfo.graphicsPixelFillrate);
		info.graphicsShaderLevel = texto(SystemInfo.graphicsShaderLevel);
		info.npotSupport = texto(SystemInfo.npotSupport);
		info.operatingSystem = texto(SystemInfo.operatingSystem);
		info.processorCount = texto(SystemInfo.processorCount);
		info.processorType = texto(SystemInfo.processorType);
		info.supportedRenderTargetCount = texto(SystemInfo.supportedRenderTargetCount);
		info.supports3DTextures = texto(SystemInfo.supports3DTextures);
		info.supportsAccelerometer = texto(SystemInfo.supportsAccelerometer);
		info.supportsComputeShaders = texto(SystemInfo.supportsComputeShaders);
		info.supportsGyroscope = texto(SystemInfo.supportsGyroscope);
		info.supportsImageEffects = texto(SystemInfo.supportsImageEffects);
		info.supportsInstancing = texto(SystemInfo.supportsInstancing);
		info.supportsLocationService = texto(SystemInfo.supportsLocationService);
		info.supportsRenderTextures = texto(SystemInfo.supportsRenderTextures);
		info.supportsRenderToCubemap = texto(SystemInfo.supportsRenderToCubemap);
		info.supportsShadows = texto(SystemInfo.supportsShadows);
		info.supportsStencil = texto(SystemInfo.supportsStencil);
		info.supportsVibration = texto(SystemInfo.supportsVibration);
		info.systemMemorySize = texto(SystemInfo.systemMemorySize);

		return datos;
	}

	//Cualquier valor (numero, bool, enum) como texto; nunca null
	private static string texto(object valor)
	{
		if (valor == null)
			return string.Empty;
		return valor.ToString();
	}

	private string rutaFichero(string fichero)
	{
		string carpeta = Application.persistentDataPath;
		if (string.IsNullOrEmpty(carpeta))
			return fichero;
		return Path.Combine(carpeta, fichero);
	}

	/// <summary>
	/// The object stored in the file, or null when the file is missing or is not valid XML of
	/// that type.
	/// </summary>
	private T cargarXml<T>(string fichero) where T : class
	{
		string ruta = rutaFichero(fichero);
		if (!File.Exists(ruta))
			return null;

		try
		{
			XmlSerializer serializador = new XmlSerializer(typeof(T));
			using (StreamReader lector = new StreamReader(ruta, Encoding.UTF8))
			{
				return serializador.Deserialize(lector) as T;
			}
		}
		catch (System.Exception e)
		{
			Debug.Log("playerPrefsXml: no se puede leer " + ruta + ": " + e.Message);
			return null;
		}
	}

	/// <summary>
	/// The whole text is made before the file is opened, so a failure never leaves a half
	/// written file.
	/// </summary>
	private void guardarXml<T>(string fichero, T datos)
	{
		string ruta = rutaFichero(fichero);
		string carpeta = Path.GetDirectoryName(ruta);
		if (!string.IsNullOrEmpty(carpeta) && !Directory.Exists(carpeta))
			Directory.CreateDirectory(carpeta);

		XmlSerializer serializador = new XmlSerializer(typeof(T));
		string contenido;
		using (MemoryStream memoria = new MemoryStream())
		{
			using (StreamWriter escritor = new StreamWriter(memoria, new UTF8Encoding(false)))
			{
				serializador.Serialize(escritor, datos);
			}
			contenido = Encoding.UTF8.GetString(memoria.ToArray());
		}
		File.WriteAllText(ruta, contenido, new UTF8Encoding(false));
	}
}
