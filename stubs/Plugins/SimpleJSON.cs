// Stand-in for SimpleJSON's JSON.Parse and JSONNode: the parsing is handed to Newtonsoft.Json; a
// node reads its children by key and converts to its string value (null when the key is missing).
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return new JSONNode(null);
            using (JsonTextReader reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
                return new JSONNode(JToken.ReadFrom(reader));
        }
    }

    public class JSONNode
    {
        readonly JToken token;

        internal JSONNode(JToken token)
        {
            this.token = token;
        }

        public JSONNode this[string key]
        {
            get
            {
                JObject obj = token as JObject;
                return new JSONNode(obj == null ? null : obj[key]);
            }
        }

        /// <summary>The text of a string, number or bool; null for a missing or null value.</summary>
        public string Value
        {
            get
            {
                if (token == null || token.Type == JTokenType.Null) return null;
                if (token.Type == JTokenType.String) return (string)token;
                return token.ToString(Formatting.None);
            }
        }

        public static implicit operator string(JSONNode node)
        {
            return node == null ? null : node.Value;
        }

        public override string ToString()
        {
            return token == null ? "" : token.ToString(Formatting.None);
        }
    }
}
