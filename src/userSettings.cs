using UnityEngine;
using System.Collections;

/// <summary>
/// Contents of userSettings.xml: the player's hardware, as playerPrefsXml.StartInstance reads it
/// from SystemInfo. Every value is text and never null, so a new userSettings (sent when the player
/// does not authorise the hardware) posts empty fields.
/// </summary>
public class userSettings {

	public infoHardware hardWareInfo = new infoHardware();

	/// <summary>
	/// One field per SystemInfo value that gamestate.llamarPost sends, with the same name.
	/// </summary>
	public class infoHardware {
		public string deviceModel = string.Empty;
		public string deviceName = string.Empty;
		public string deviceType = string.Empty;
		public string deviceUniqueIdentifier = string.Empty;
		public string graphicsDeviceID = string.Empty;
		public string graphicsDeviceName = string.Empty;
		public string graphicsDeviceVendor = string.Empty;
		public string graphicsDeviceVendorID = string.Empty;
		public string graphicsDeviceVersion = string.Empty;
		public string graphicsMemorySize = string.Empty;
		public string graphicsPixelFillrate = string.Empty;
		public string graphicsShaderLevel = string.Empty;
		public string npotSupport = string.Empty;
		public string operatingSystem = string.Empty;
		public string processorCount = string.Empty;
		public string processorType = string.Empty;
		public string supportedRenderTargetCount = string.Empty;
		public string supports3DTextures = string.Empty;
		public string supportsAccelerometer = string.Empty;
		public string supportsComputeShaders = string.Empty;
		public string supportsGyroscope = string.Empty;
		public string supportsImageEffects = string.Empty;
		public string supportsInstancing = string.Empty;
		public string supportsLocationService = string.Empty;
		public string supportsRenderTextures = string.Empty;
		public string supportsRenderToCubemap = string.Empty;
		public string supportsShadows = string.Empty;
		public string supportsStencil = string.Empty;
		public string supportsVibration = string.Empty;
		public string systemMemorySize = string.Empty;
	}
}
