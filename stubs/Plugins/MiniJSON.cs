// Stand-in for Facebook.MiniJSON: Json.Deserialize handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>Parses JSON into Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null; null for bad JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            // Parse uses default options, so trailing commas or nesting deeper than 64 levels give
            // null here, while MiniJSON's own parser accepts both.
            try
            {
                using JsonDocument doc = JsonDocument.Parse(json);
                return Convert(doc.RootElement);
            }
            catch (JsonException) { return null; }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) l.Add(Convert(x));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long n) ? (object)n : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
