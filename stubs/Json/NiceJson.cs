// Stand-in for NiceJson (JsonObject built key by key, written out as JSON text): written from the callers in src/, on Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NiceJson
{
    public class JsonObject
    {
        private readonly JObject obj = new JObject();

        public void Add(string key, object value)
        {
            obj[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        public string ToJsonString()
        {
            return obj.ToString(Formatting.None);
        }
    }
}
