using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace PELDEBEX.Utils.Json
{
    public static class JsonExtensions
    {
        /// <summary>
        /// The text of the key's value: a string's content, the raw JSON of anything else, "" when missing or null.
        /// </summary>
        public static string GetValueFrom(this string json, string key)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return "";
            }
            using var document = JsonDocument.Parse(json);
            return document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty(key, out var value)
                ? Text(value)
                : "";
        }

        /// <summary>
        /// The texts of an array's items, or of an object's values.
        /// </summary>
        public static IEnumerable<string> AsValuesCollection(this string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return new string[0];
            }
            using var document = JsonDocument.Parse(json);
            var root = document.RootElement;
            return root.ValueKind == JsonValueKind.Array
                ? root.EnumerateArray().Select(Text).ToList()
                : root.EnumerateObject().Select(p => Text(p.Value)).ToList();
        }

        private static string Text(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return "";
                default:
                    return element.GetRawText();
            }
        }
    }
}
