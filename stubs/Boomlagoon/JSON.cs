// Stand-in for Boomlagoon's JSON reader: the members the game calls, with the parsing handed to
// System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONValue
    {
        private readonly JsonElement _element;

        internal JSONValue(JsonElement element)
        {
            _element = element;
        }

        public JSONObject Obj
        {
            get { return _element.ValueKind == JsonValueKind.Object ? new JSONObject(_element) : null; }
        }

        public JSONArray Array
        {
            get { return _element.ValueKind == JsonValueKind.Array ? new JSONArray(_element) : null; }
        }

        public bool Boolean
        {
            get { return _element.ValueKind == JsonValueKind.True; }
        }

        /// <summary>
        /// A string's own text; any other value as it is written in the JSON.
        /// </summary>
        public override string ToString()
        {
            return _element.ValueKind == JsonValueKind.String ? _element.GetString() : _element.GetRawText();
        }
    }

    public class JSONObject
    {
        private readonly JsonElement _element;

        internal JSONObject(JsonElement element)
        {
            _element = element;
        }

        /// <summary>
        /// Null when the key is missing.
        /// </summary>
        public JSONValue GetValue(string key)
        {
            JsonElement value;
            return _element.TryGetProperty(key, out value) ? new JSONValue(value) : null;
        }

        public string GetString(string key)
        {
            var value = GetValue(key);
            return value == null ? null : value.ToString();
        }

        public JSONArray GetArray(string key)
        {
            var value = GetValue(key);
            return value == null ? null : value.Array;
        }
    }

    public class JSONArray : IEnumerable<JSONValue>
    {
        private readonly JsonElement _element;

        internal JSONArray(JsonElement element)
        {
            _element = element;
        }

        /// <summary>
        /// Null when the text is not a JSON array.
        /// </summary>
        public static JSONArray Parse(string text)
        {
            try
            {
                var root = JsonDocument.Parse(text).RootElement;
                return root.ValueKind == JsonValueKind.Array ? new JSONArray(root) : null;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public int Length
        {
            get { return _element.GetArrayLength(); }
        }

        public JSONValue this[int index]
        {
            get { return new JSONValue(_element[index]); }
        }

        public IEnumerator<JSONValue> GetEnumerator()
        {
            return _element.EnumerateArray().Select(e => new JSONValue(e)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
