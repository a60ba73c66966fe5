// Stand-in for the Facebook SDK's Facebook.MiniJSON.Json, handed on to Newtonsoft.Json: objects come
// back as Dictionary<string, object>, arrays as List<object>, numbers as long or double, and text
// that is not JSON as null, as MiniJSON gives them.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                return ToValue(JsonConvert.DeserializeObject<JToken>(json, Settings));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            // Objects other than strings, numbers, bools, lists and dictionaries are written here
            // as Newtonsoft's JSON of their public members, whereas MiniJSON writes their
            // ToString() as a JSON string.
            return JsonConvert.SerializeObject(obj);
        }

        static object ToValue(JToken token)
        {
            if (token == null) return null;
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties())
                        dict[p.Name] = ToValue(p.Value);
                    return dict;
                case JTokenType.Array:
                    return token.Select(ToValue).ToList();
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.String:
                    return token.Value<string>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                default:
                    return null;
            }
        }
    }
}
