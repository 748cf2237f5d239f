// Stand-in for Android's org.json (Xamarin's Org.Json): reads a JSON object with .NET's System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        private readonly JsonElement root;

        private JSONObject(JsonElement root)
        {
            this.root = root;
        }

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
            // A missing name throws KeyNotFoundException here, where Android's JSONObject throws
            // JSONException.
            if (!root.TryGetProperty(name, out value))
            {
                throw new KeyNotFoundException("No value for " + name);
            }
            return value;
        }

        public bool Has(string name)
        {
            JsonElement value;
            return root.TryGetProperty(name, out value);
        }

        public JSONObject GetJSONObject(string name)
        {
            return new JSONObject(Get(name));
        }

        public JSONArray GetJSONArray(string name)
        {
            return new JSONArray(Get(name));
        }

        public string GetString(string name)
        {
            JsonElement value = Get(name);
            return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
        }

        public int GetInt(string name)
        {
            JsonElement value = Get(name);
            // A fractional number, or a string such as "2.5", throws here, where Android's getInt
            // truncates it to an int.
            return value.ValueKind == JsonValueKind.String ? int.Parse(value.GetString()) : value.GetInt32();
        }
    }

    public class JSONArray : Java.Lang.Object
    {
        private readonly JsonElement array;

        internal JSONArray(JsonElement array)
        {
            this.array = array;
        }

        public override string ToString()
        {
            return array.GetRawText();
        }
    }
}
