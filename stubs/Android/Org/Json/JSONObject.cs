// Stand-in for org.json (Mono.Android's Org.Json): a JSONObject storing and returning values by name.
using System.Collections.Generic;

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception { public JSONException(string message) : base(message) { } }

    public class JSONObject : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>Stores value under name, replacing an earlier one; a null value removes the name.</summary>
        public JSONObject Put(string name, string value) => Store(name, value);

        JSONObject Store(string name, object value)
        {
            if (name == null) throw new JSONException("Names must be non-null");
            if (value == null) values.Remove(name); else values[name] = value;
            return this;
        }

        /// <summary>The value under name as a string; a missing name throws JSONException.</summary>
        public string GetString(string name) =>
            values.TryGetValue(name, out var value) ? value.ToString() : throw new JSONException("No value for " + name);
    }
}
