// Stand-in for the Unity engine's MiniJSON (UnityEngine.Advertisements.MiniJSON): JSON text to and from
// Dictionary<string, object>, List<object>, string, long, double, bool and null.
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Advertisements.MiniJSON
{
    public static class Json
    {
        // The value the JSON text stands for, or null when it isn't valid JSON.
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try {
                using (var document = JsonDocument.Parse(json))
                    return Convert(document.RootElement);
            }
            catch (JsonException) {
                return null;
            }
        }

        public static string Serialize(object obj) => JsonSerializer.Serialize(obj);

        private static object Convert(JsonElement element)
        {
            switch (element.ValueKind) {
                case JsonValueKind.Object:
                    var dictionary = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject())
                        dictionary[property.Name] = Convert(property.Value);
                    return dictionary;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in element.EnumerateArray())
                        list.Add(Convert(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.TryGetInt64(out var l) ? (object) l : element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
