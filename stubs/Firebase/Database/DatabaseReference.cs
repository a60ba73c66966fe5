// Stand-in for the Firebase SDK's Firebase.Database.DatabaseReference: a path in the local store
// (see FirebaseDatabase). Writes change the tree and the file at once; every task it returns is
// already completed, so a ContinueWith runs on the main loop.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class DatabaseReference : Query
    {
        internal DatabaseReference(FirebaseDatabase database, string[] path) : base(database, path)
        {
        }

        /// <summary>The last part of the path; null for the root.</summary>
        public string Key
        {
            get { return path.Length == 0 ? null : path[path.Length - 1]; }
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(database, DataTree.Join(path, pathString));
        }

        /// <summary>A new child whose key sorts after every key pushed before it.</summary>
        public DatabaseReference Push()
        {
            return Child(database.NextPushKey());
        }

        public Task SetRawJsonValueAsync(string jsonValue)
        {
            return Write(DataTree.Parse(jsonValue));
        }

        public Task RemoveValueAsync()
        {
            return Write(null);
        }

        /// <summary>Each key is a path under this reference ("a/b" or "/a/b"); each value replaces what is there.</summary>
        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            DataTree tree = database.Tree;
            foreach (var pair in update)
                tree.Set(DataTree.Join(path, pair.Key), DataTree.FromValue(pair.Value));
            database.Save();
            return Task.CompletedTask;
        }

        /// <summary>Runs the handler once on the current value; Success writes the value it leaves and
        /// gives the new snapshot, Abort (or a throw) faults the task and writes nothing.</summary>
        public Task<DataSnapshot> RunTransaction(Func<MutableData, TransactionResult> transaction)
        {
            JToken current = database.Tree.Get(path);
            DataTree copy = new DataTree(current == null ? null : current.DeepClone());
            TransactionResult result;
            try
            {
                result = transaction(new MutableData(copy, new string[0], Key));
            }
            catch (Exception e)
            {
                return Task.FromException<DataSnapshot>(e);
            }
            if (result == null || !result.success)
                return Task.FromException<DataSnapshot>(new InvalidOperationException("The transaction was aborted by its handler."));
            Write(result.data.Node == null ? null : result.data.Node.DeepClone());
            return GetValueAsync();
        }

        Task Write(JToken value)
        {
            database.Tree.Set(path, value);
            database.Save();
            return Task.CompletedTask;
        }
    }
}
