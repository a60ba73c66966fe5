// Part of the Firebase Realtime Database stand-in: the JSON tree as Firebase keeps it (objects of
// keys, numbers, strings, booleans; no nulls, no empty objects, arrays stored as objects keyed
// "0", "1", ...), the game's values to and from it, and Firebase's orderings of keys and values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    class DataTree
    {
        public JToken Root;

        public DataTree(JToken root)
        {
            Root = root;
        }

        public static string[] Split(string path)
        {
            return (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] Join(string[] path, string child)
        {
            return path.Concat(Split(child)).ToArray();
        }

        public static JToken Find(JToken node, string[] path)
        {
            foreach (string key in path)
            {
                JObject obj = node as JObject;
                if (obj == null) return null;
                node = obj[key];
            }
            return node;
        }

        public JToken Get(string[] path)
        {
            return Find(Root, path);
        }

        /// <summary>Sets the value at path (null removes it), then drops the objects left empty.</summary>
        public void Set(string[] path, JToken value)
        {
            if (path.Length == 0)
            {
                Root = value;
                return;
            }
            if (!(Root is JObject))
            {
                if (value == null) return;
                Root = new JObject();
            }
            List<JObject> chain = new List<JObject> { (JObject)Root };
            for (int i = 0; i < path.Length - 1; i++)
            {
                JObject next = chain[i][path[i]] as JObject;
                if (next == null)
                {
                    if (value == null) return;
                    next = new JObject();
                    chain[i][path[i]] = next;
                }
                chain.Add(next);
            }
            string key = path[path.Length - 1];
            if (value == null) chain[chain.Count - 1].Remove(key);
            else chain[chain.Count - 1][key] = value;
            for (int i = chain.Count - 1; i > 0; i--)
                if (!chain[i].HasValues) chain[i - 1].Remove(path[i - 1]);
            if (!Root.HasValues) Root = null;
        }

        public static JToken Parse(string json)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            return FromValue(ToValue(JsonConvert.DeserializeObject<JToken>(json, settings)));
        }

        /// <summary>A game value (dictionary, list, number, string, bool, null) as a tree node; null for nothing.</summary>
        public static JToken FromValue(object value)
        {
            if (value == null) return null;
            if (value is string s) return new JValue(s);
            if (value is bool b) return new JValue(b);
            if (value is IDictionary dict)
            {
                JObject obj = new JObject();
                foreach (DictionaryEntry e in dict)
                {
                    JToken t = FromValue(e.Value);
                    if (t != null) obj[Convert.ToString(e.Key, CultureInfo.InvariantCulture)] = t;
                }
                return obj.HasValues ? obj : null;
            }
            if (value is IEnumerable list)
            {
                JObject obj = new JObject();
                int i = 0;
                foreach (object item in list)
                {
                    JToken t = FromValue(item);
                    if (t != null) obj[i.ToString(CultureInfo.InvariantCulture)] = t;
                    i++;
                }
                return obj.HasValues ? obj : null;
            }
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    return new JValue(Convert.ToInt64(value));
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    if (d == Math.Floor(d) && Math.Abs(d) < 9e15) return new JValue((long)d);
                    return new JValue(d);
            }
            throw new ArgumentException("Firebase Database cannot store a value of type " + value.GetType());
        }

        /// <summary>A tree node as Firebase hands it to the game: Dictionary&lt;string, object&gt;, List&lt;object&gt;
        /// (an object whose keys are mostly the indexes 0..n), long, double, string, bool; null for nothing.</summary>
        public static object ToValue(JToken node)
        {
            if (node == null) return null;
            switch (node.Type)
            {
                case JTokenType.Object:
                    JObject obj = (JObject)node;
                    int max = -1;
                    foreach (JProperty p in obj.Properties())
                    {
                        int index;
                        if (!IsIntKey(p.Name, out index) || index < 0)
                        {
                            max = int.MaxValue;
                            break;
                        }
                        max = Math.Max(max, index);
                    }
                    if (max < int.MaxValue && obj.Count * 2 > max + 1)
                    {
                        List<object> items = new List<object>(new object[max + 1]);
                        foreach (JProperty p in obj.Properties())
                            items[int.Parse(p.Name, CultureInfo.InvariantCulture)] = ToValue(p.Value);
                        return items;
                    }
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty p in obj.Properties())
                        dict[p.Name] = ToValue(p.Value);
                    return dict;
                case JTokenType.Array:
                    return node.Select(ToValue).ToList();
                case JTokenType.Integer:
                    return node.Value<long>();
                case JTokenType.Float:
                    return node.Value<double>();
                case JTokenType.String:
                    return node.Value<string>();
                case JTokenType.Boolean:
                    return node.Value<bool>();
                default:
                    return null;
            }
        }

        static bool IsIntKey(string key, out int value)
        {
            return int.TryParse(key, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value)
                && value.ToString(CultureInfo.InvariantCulture) == key;
        }

        /// <summary>Firebase's key order: keys that are 32-bit integers first, by number, then the others as strings.</summary>
        public static int CompareKeys(string a, string b)
        {
            int x, y;
            bool ax = IsIntKey(a, out x);
            bool bx = IsIntKey(b, out y);
            if (ax && bx) return x.CompareTo(y);
            if (ax) return -1;
            if (bx) return 1;
            return string.CompareOrdinal(a, b);
        }

        static int Rank(JToken node)
        {
            if (node == null) return 0;
            switch (node.Type)
            {
                case JTokenType.Boolean: return 1;
                case JTokenType.Integer:
                case JTokenType.Float: return 2;
                case JTokenType.String: return 3;
                default: return 4;
            }
        }

        /// <summary>Firebase's value order: missing, false, true, numbers, strings, objects (equal here, the key decides).</summary>
        public static int CompareValues(JToken a, JToken b)
        {
            int ra = Rank(a);
            int rb = Rank(b);
            if (ra != rb) return ra.CompareTo(rb);
            switch (ra)
            {
                case 1: return a.Value<bool>().CompareTo(b.Value<bool>());
                case 2: return a.Value<double>().CompareTo(b.Value<double>());
                case 3: return string.CompareOrdinal(a.Value<string>(), b.Value<string>());
                default: return 0;
            }
        }
    }
}
