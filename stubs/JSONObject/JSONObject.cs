// Stand-in for JSONObject (the Unity JSON builder): an object of string and int fields written as compact JSON.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
    public enum Type { OBJECT }

    static readonly JsonSerializerOptions Escaping =
        new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    // Field names with their values already written as JSON, in the order they were added.
    readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

    public JSONObject() { }

    public JSONObject(Type type) { }

    public void AddField(string name, string val)
    {
        fields.Add(new KeyValuePair<string, string>(name, Quote(val)));
    }

    public void AddField(string name, int val)
    {
        fields.Add(new KeyValuePair<string, string>(name, val.ToString(CultureInfo.InvariantCulture)));
    }

    static string Quote(string s)
    {
        return JsonSerializer.Serialize(s, Escaping); // null is written as null
    }

    /// <summary>Compact JSON text, e.g. {"dId":"abc","score":12}.</summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder("{");
        for (int i = 0; i < fields.Count; i++)
        {
            if (i > 0) sb.Append(',');
            sb.Append(Quote(fields[i].Key ?? "")).Append(':').Append(fields[i].Value);
        }
        return sb.Append('}').ToString();
    }
}
