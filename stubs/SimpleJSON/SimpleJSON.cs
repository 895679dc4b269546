// Stand-in for SimpleJSON: JSON.Parse and a read-only JSONNode, parsed through System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Parses JSON text; empty or malformed text gives an empty node.</summary>
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return JSONNode.Empty;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(text))
                    return new JSONNode(doc.RootElement.Clone());
            }
            catch (JsonException)
            {
                return JSONNode.Empty;
            }
        }
    }

    /// <summary>
    /// One value of a parsed document. A missing key or index reads as an empty node:
    /// Value "", Count 0, AsInt 0, AsBool false.
    /// </summary>
    public class JSONNode
    {
        internal static readonly JSONNode Empty = new JSONNode(null);
        readonly JsonElement? element;

        internal JSONNode(JsonElement? element) { this.element = element; }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                if (element.HasValue && element.Value.ValueKind == JsonValueKind.Object
                    && key != null && element.Value.TryGetProperty(key, out child))
                    return new JSONNode(child);
                return Empty;
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                if (element.HasValue && element.Value.ValueKind == JsonValueKind.Array
                    && index >= 0 && index < element.Value.GetArrayLength())
                    return new JSONNode(element.Value[index]);
                return Empty;
            }
        }

        /// <summary>Items of an array or fields of an object; 0 for anything else.</summary>
        public int Count
        {
            get
            {
                if (!element.HasValue) return 0;
                JsonElement e = element.Value;
                if (e.ValueKind == JsonValueKind.Array) return e.GetArrayLength();
                if (e.ValueKind == JsonValueKind.Object)
                {
                    int n = 0;
                    foreach (JsonProperty p in e.EnumerateObject()) n++;
                    return n;
                }
                return 0;
            }
        }

        /// <summary>A string's text, a number or bool literal as written; "" for null, objects, arrays and missing nodes.</summary>
        public string Value
        {
            get
            {
                if (!element.HasValue) return "";
                JsonElement e = element.Value;
                switch (e.ValueKind)
                {
                    case JsonValueKind.String: return e.GetString();
                    case JsonValueKind.Number: return e.GetRawText();
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    default: return "";
                }
            }
        }

        public int AsInt
        {
            get
            {
                string v = Value.Trim();
                int i;
                if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
                double d;
                if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                    && d >= int.MinValue && d <= int.MaxValue)
                    return (int)d;
                return 0;
            }
        }

        /// <summary>true for a true literal, the string "true" (any case) or a non-zero number.</summary>
        public bool AsBool
        {
            get
            {
                string v = Value.Trim();
                bool b;
                if (bool.TryParse(v, out b)) return b;
                double d;
                return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d != 0;
            }
        }

        public static implicit operator string(JSONNode node)
        {
            return (object)node == null ? null : node.Value;
        }
    }
}
