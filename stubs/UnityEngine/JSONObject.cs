// Stand-in for the JSONObject library: parses text with System.Text.Json; text that is not JSON (an
// error message) is kept as a string.
using System.Text.Json;

public class JSONObject
{
	/// <summary>The parsed value, or the text itself when it is not JSON.</summary>
	public object valor;

	public JSONObject(string texto)
	{
		try { valor = JsonDocument.Parse(texto ?? "").RootElement.Clone(); }
		catch (JsonException) { valor = texto; }
	}
}
