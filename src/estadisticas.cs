/*
 * Holds one static flag, V4_intro, starting true and shared across scenes.
 */
using UnityEngine;

public class estadisticas : MonoBehaviour {

	public static bool V4_intro = true;
}
