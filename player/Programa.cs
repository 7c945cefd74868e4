// The player: the host example that starts the game. It builds a level's scene in code, as a scene
// file would hold it, and runs it frame by frame on commands read from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Programa
{
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		int nivel = -1, ancho = 1920, alto = 1080, semilla = 0;
		string datos = null;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--screen":
					string[] wh = args[++i].ToLowerInvariant().Split('x');
					ancho = int.Parse(wh[0]); alto = int.Parse(wh[1]);
					break;
				case "--seed": semilla = int.Parse(args[++i]); break;
				case "--data": datos = args[++i]; break;
				default: nivel = int.Parse(args[i]); break;
			}
		}
		if (nivel < 0 || nivel > 6)
		{
			Console.Error.WriteLine("uso: player LEVEL [--screen WxH] [--seed N] [--data DIR]   (LEVEL 0..6)");
			return 2;
		}
		Jugador jugador = new Jugador(Console.Out);
		jugador.Empezar(nivel, ancho, alto, semilla, datos ?? Path.Combine(Path.GetTempPath(), "juego-datos"));
		string linea;
		while (!Host.Salio && (linea = Console.In.ReadLine()) != null)
			jugador.Ejecutar(linea);
		jugador.Terminar();
		return 0;
	}
}
