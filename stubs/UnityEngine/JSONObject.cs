// Stand-in for the JSONObject library: parses text with System.Text.Json; text that is not JSON (an
// error message) is kept as a string.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type;
	public string str;
	public double n;
	public bool b;
	public List<string> keys = new List<string>();
	public List<JSONObject> list = new List<JSONObject>();

	public JSONObject(string texto)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(texto ?? ""))
				Leer(doc.RootElement);
		}
		catch (JsonException)
		{
			type = Type.STRING;
			str = texto;
		}
	}

	JSONObject(JsonElement e) { Leer(e); }

	void Leer(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				foreach (JsonElement x in e.EnumerateArray()) list.Add(new JSONObject(x));
				break;
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); break;
			case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
			default: type = Type.NULL; break;
		}
	}

	public JSONObject this[string clave] { get { int i = keys.IndexOf(clave); return i < 0 ? null : list[i]; } }
	public JSONObject GetField(string clave) { return this[clave]; }
	public bool HasField(string clave) { return keys.Contains(clave); }

	public override string ToString()
	{
		switch (type)
		{
			case Type.STRING: return JsonSerializer.Serialize(str);
			case Type.NUMBER: return n.ToString(System.Globalization.CultureInfo.InvariantCulture);
			case Type.BOOL: return b ? "true" : "false";
			case Type.ARRAY: return "[" + string.Join(",", list) + "]";
			case Type.OBJECT:
				List<string> partes = new List<string>();
				for (int i = 0; i < keys.Count; i++) partes.Add(JsonSerializer.Serialize(keys[i]) + ":" + list[i]);
				return "{" + string.Join(",", partes) + "}";
			default: return "null";
		}
	}
}
