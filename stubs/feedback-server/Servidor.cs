// Stand-in for the game's feedback server. It listens on 127.0.0.1 only and takes the report as a
// proxy receives it (the game's address stays as it is; the game reaches this with
// HTTP_PROXY=http://127.0.0.1:PORT), prints every field it got and answers JSON made from the report.
// Usage: feedback-server [--port N]   (0 or none: a free port; the first line printed names it)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

public static class Servidor
{
	public static void Main(string[] args)
	{
		int puerto = args.Length > 1 && args[0] == "--port" ? int.Parse(args[1]) : 0;
		TcpListener oyente = new TcpListener(IPAddress.Loopback, puerto);
		oyente.Start();
		Console.WriteLine("Escuchando en 127.0.0.1:" + ((IPEndPoint)oyente.LocalEndpoint).Port);
		Console.Out.Flush();
		while (true)
		{
			using (TcpClient cliente = oyente.AcceptTcpClient())
			{
				try { Atender(cliente.GetStream()); }
				catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
			}
			Console.Out.Flush();
		}
	}

	static string Linea(Stream s)
	{
		StringBuilder b = new StringBuilder();
		int c;
		while ((c = s.ReadByte()) >= 0 && c != '\n') if (c != '\r') b.Append((char)c);
		return b.ToString();
	}

	static void Atender(NetworkStream s)
	{
		string peticion = Linea(s);
		int largo = 0;
		for (string h = Linea(s); h.Length > 0; h = Linea(s))
			if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) largo = int.Parse(h.Substring(15).Trim());
		byte[] cuerpo = new byte[largo];
		for (int leido = 0; leido < largo;)
		{
			int n = s.Read(cuerpo, leido, largo - leido);
			if (n <= 0) break;
			leido += n;
		}
		Console.WriteLine("Peticion: " + peticion);
		Dictionary<string, string> campos = new Dictionary<string, string>();
		foreach (string par in Encoding.UTF8.GetString(cuerpo).Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = par.Split('=', 2);
			string clave = WebUtility.UrlDecode(kv[0]), valor = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
			campos[clave] = valor;
			Console.WriteLine(clave + " = " + valor);
		}
		string tipo, nivel;
		campos.TryGetValue("tipoFeedBack", out tipo);
		campos.TryGetValue("nombreNivel", out nivel);
		string json = JsonSerializer.Serialize(new Dictionary<string, object>
		{
			["recibido"] = peticion.StartsWith("POST"),
			["tipoFeedBack"] = tipo,
			["nombreNivel"] = nivel,
			["campos"] = campos.Count,
		});
		byte[] respuesta = Encoding.UTF8.GetBytes(json);
		byte[] cabecera = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: "
			+ respuesta.Length + "\r\nConnection: close\r\n\r\n");
		s.Write(cabecera, 0, cabecera.Length);
		s.Write(respuesta, 0, respuesta.Length);
	}
}
