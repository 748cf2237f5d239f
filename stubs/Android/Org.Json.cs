// Stand-in for Android's org.json (Xamarin's Org.Json): reads a JSON object with .NET's System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        private readonly JsonElement root;

        public JSONObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                root = document.RootElement.Clone();
            }
        }

        private JsonElement Get(string name)
        {
            JsonElement value;
            if (!root.TryGetProperty(name, out value))
            {
                throw new KeyNotFoundException("No value for " + name);
            }
            return value;
        }

        public string GetString(string name)
        {
            JsonElement value = Get(name);
            return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
        }

        public int GetInt(string name)
        {
            JsonElement value = Get(name);
            return value.ValueKind == JsonValueKind.String ? int.Parse(value.GetString()) : value.GetInt32();
        }
    }
}
