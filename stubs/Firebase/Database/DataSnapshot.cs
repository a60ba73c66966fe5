// Stand-in for the Firebase SDK's Firebase.Database.DataSnapshot: a copy of a node taken when it
// was read. Value is what Firebase hands the game: Dictionary<string, object>, List<object>, long,
// double, string or bool; null when nothing is there.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class DataSnapshot
    {
        readonly JToken data;
        readonly List<string> order;

        /// <summary>order: the child keys in a query's order; null for Firebase's key order.</summary>
        internal DataSnapshot(string key, JToken data, List<string> order)
        {
            Key = key;
            this.data = data;
            this.order = order;
        }

        public string Key { get; private set; }

        public object Value
        {
            get { return DataTree.ToValue(data); }
        }

        public bool Exists
        {
            get { return data != null; }
        }

        public long ChildrenCount
        {
            get { return data is JObject obj ? obj.Count : 0; }
        }

        public IEnumerable<DataSnapshot> Children
        {
            get
            {
                JObject obj = data as JObject;
                if (obj == null) return new DataSnapshot[0];
                IEnumerable<string> keys = order != null ? order : obj.Properties().Select(p => p.Name).OrderBy(k => k, Comparer<string>.Create(DataTree.CompareKeys));
                return keys.Select(k => new DataSnapshot(k, obj[k], null)).ToList();
            }
        }

        /// <summary>Never null: a path with nothing there gives a snapshot whose Value is null.</summary>
        public DataSnapshot Child(string path)
        {
            string[] parts = DataTree.Split(path);
            return new DataSnapshot(parts.Length == 0 ? Key : parts[parts.Length - 1], DataTree.Find(data, parts), null);
        }

        public bool HasChild(string path)
        {
            return DataTree.Find(data, DataTree.Split(path)) != null;
        }

        /// <summary>The node as JSON, arrays as Value gives them; null when nothing is there.</summary>
        public string GetRawJsonValue()
        {
            return data == null ? null : JsonConvert.SerializeObject(Value, Formatting.None);
        }
    }
}
