// Runs the player as its players run it: a level, typed commands on standard input, its output back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

static class Jugar
{
	public static string Correr(int nivel, string guion, string opciones = "", string datos = null, IDictionary<string, string> entorno = null)
	{
		datos ??= Directory.CreateTempSubdirectory("datos-").FullName;
		ProcessStartInfo info = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		info.ArgumentList.Add(typeof(Programa).Assembly.Location);
		info.ArgumentList.Add(nivel.ToString());
		foreach (string o in opciones.Split(' ', StringSplitOptions.RemoveEmptyEntries)) info.ArgumentList.Add(o);
		info.ArgumentList.Add("--data");
		info.ArgumentList.Add(datos);
		if (entorno != null) foreach (var e in entorno) info.Environment[e.Key] = e.Value;
		using Process p = Process.Start(info);
		var error = p.StandardError.ReadToEndAsync();
		var salida = p.StandardOutput.ReadToEndAsync();
		p.StandardInput.Write(guion);
		p.StandardInput.Close();
		if (!p.WaitForExit(120000)) { p.Kill(true); throw new TimeoutException("el jugador no termino"); }
		// Control_personaje logs agent.updateRotation every frame; those lines say nothing to a test.
		return Regex.Replace(salida.Result, @"^(True|False)( \(x\d+\))?\n", "", RegexOptions.Multiline) + error.Result;
	}

	/// <summary>The output's lines after the last one that holds the mark.</summary>
	public static string Tras(string salida, string marca)
	{
		int i = salida.LastIndexOf(marca, StringComparison.Ordinal);
		return i < 0 ? "" : salida.Substring(i);
	}
}
