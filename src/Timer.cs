using UnityEngine;
using System.Collections;

/// <summary>
/// Stopwatch over game time. Value is the milliseconds of Time.time since the timer was made or
/// last Reset, so it stands still while Time.timeScale is 0.
/// </summary>
public class Timer {

	private float tiempoInicio;

	public Timer()
	{
		Reset();
	}

	/// <summary>
	/// Rounded to hundredths of a millisecond, so the float noise of Time.time does not make
	/// 25 ms read as 24.99998.
	/// </summary>
	public float Value
	{
		get
		{
			return (float)System.Math.Round((Time.time - tiempoInicio) * 1000.0, 2);
		}
	}

	public void Reset()
	{
		tiempoInicio = Time.time;
	}
}
