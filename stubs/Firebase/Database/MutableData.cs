// Stand-in for the Firebase SDK's Firebase.Database.MutableData and TransactionResult: the value a
// transaction handler reads and changes (a copy of the node), and what the handler decides.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class MutableData
    {
        readonly DataTree tree;
        readonly string[] path;

        internal MutableData(DataTree tree, string[] path, string key)
        {
            this.tree = tree;
            this.path = path;
            Key = key;
        }

        internal JToken Node
        {
            get { return tree.Get(path); }
        }

        public string Key { get; private set; }

        /// <summary>As DataSnapshot.Value; setting it replaces the node (null removes it).</summary>
        public object Value
        {
            get { return DataTree.ToValue(Node); }
            set { tree.Set(path, DataTree.FromValue(value)); }
        }

        public long ChildrenCount
        {
            get { return Node is JObject obj ? obj.Count : 0; }
        }

        public IEnumerable<MutableData> Children
        {
            get
            {
                JObject obj = Node as JObject;
                if (obj == null) return new MutableData[0];
                return obj.Properties().Select(p => p.Name).OrderBy(k => k, Comparer<string>.Create(DataTree.CompareKeys)).Select(Child).ToList();
            }
        }

        public MutableData Child(string path)
        {
            string[] parts = DataTree.Split(path);
            return new MutableData(tree, this.path.Concat(parts).ToArray(), parts.Length == 0 ? Key : parts[parts.Length - 1]);
        }
    }

    public class TransactionResult
    {
        internal bool success;
        internal MutableData data;

        TransactionResult()
        {
        }

        public static TransactionResult Success(MutableData resultData)
        {
            return new TransactionResult { success = true, data = resultData };
        }

        public static TransactionResult Abort()
        {
            return new TransactionResult();
        }
    }
}
