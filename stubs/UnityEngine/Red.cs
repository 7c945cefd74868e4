// Stand-in for the engine (UnityEngine): WWWForm and WWW, which post a form for real over HTTP
// (HttpClient honours HTTP_PROXY, so a stand-in server can receive it).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();
		public void AddField(string nombre, string valor) { campos.Add(new KeyValuePair<string, string>(nombre, valor ?? "")); }
	}

	public class WWW
	{
		static readonly HttpClient cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<(string, string)> peticion;

		public WWW(string url, WWWForm form)
		{
			peticion = Pedir(() => cliente.PostAsync(url, new FormUrlEncodedContent(form.campos)));
		}

		static async Task<(string, string)> Pedir(Func<Task<HttpResponseMessage>> enviar)
		{
			try
			{
				using (HttpResponseMessage r = await enviar())
				{
					string cuerpo = await r.Content.ReadAsStringAsync();
					return r.IsSuccessStatusCode ? (cuerpo, null) : (cuerpo, (int)r.StatusCode + " " + r.ReasonPhrase);
				}
			}
			catch (Exception e) { return (null, e.GetBaseException().Message); }
		}

		public bool isDone { get { return peticion.IsCompleted; } }
		/// <summary>A coroutine that yields on a request resumes once it is done: the host waits for it
		/// (up to 30 s), so a run does not depend on how fast the frames go.</summary>
		internal bool Esperar() { peticion.Wait(TimeSpan.FromSeconds(30)); return true; }
		public string text { get { return isDone ? peticion.Result.Item1 ?? "" : ""; } }
		public string error { get { return isDone ? peticion.Result.Item2 : null; } }
	}
}
