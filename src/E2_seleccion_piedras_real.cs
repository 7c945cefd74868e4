using UnityEngine;

/// <summary>
/// State of the stone hotspot line that E2_control_dialogos cuts on a click: whether its
/// coroutine is running and the hotspot that runs it (sent "cortarDialogo").
/// </summary>
public class E2_seleccion_piedras_real {

	public static bool corrutinaEnEjecucion = false;
	public static GameObject hotSpotSeleccionado;
}
