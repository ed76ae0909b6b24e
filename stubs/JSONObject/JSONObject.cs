// Stand-in for the JSONObject asset (the asset is not here): JSON text read with System.Text.Json; a field is looked up
// by name and read as a string, a number or a list.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	readonly JsonElement element;

	public JSONObject(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json)) element = document.RootElement.Clone();
	}

	JSONObject(JsonElement element) { this.element = element; }

	Type type
	{
		get
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.String: return Type.STRING;
				case JsonValueKind.Number: return Type.NUMBER;
				case JsonValueKind.Object: return Type.OBJECT;
				case JsonValueKind.Array: return Type.ARRAY;
				case JsonValueKind.True:
				case JsonValueKind.False: return Type.BOOL;
				default: return Type.NULL;
			}
		}
	}

	// Null when this is not an object or has no such field.
	public JSONObject GetField(string name)
	{
		return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out JsonElement field) ? new JSONObject(field) : null;
	}

	public bool hasFieldOfType(string name, Type type)
	{
		JSONObject field = GetField(name);
		return field != null && field.type == type;
	}

	public string str { get { return element.ValueKind == JsonValueKind.String ? element.GetString() : null; } }

	public float n { get { return f; } }

	// Null when this is not an array.
	public List<JSONObject> list { get { return element.ValueKind == JsonValueKind.Array ? element.EnumerateArray().Select(item => new JSONObject(item)).ToList() : null; } }

	public float f { get { return element.ValueKind == JsonValueKind.Number ? element.GetSingle() : 0f; } }
}
