// Stand-in for JsonFx's JsonFx.Json.JsonReader and JsonWriter: the parsing and writing are handed
// to Newtonsoft.Json (public fields and properties, compact output, strings left as written).
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, settings);
        }
    }

    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
