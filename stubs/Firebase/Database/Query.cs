// Stand-in for the Firebase SDK's Firebase.Database.Query: a read of the node at a path, ordered by
// key (the default) or child, then cut to a range (StartAt/EndAt/EqualTo), then to a limit, as Firebase
// applies them. GetValueAsync returns an already completed task, so a ContinueWith runs on the main
// loop.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class Query
    {
        enum Order { Key, Child }

        internal readonly FirebaseDatabase database;
        internal readonly string[] path;
        Order order;
        string[] orderPath;
        bool ordered;
        JValue start;
        JValue end;
        int first;
        int last;

        internal Query(FirebaseDatabase database, string[] path)
        {
            this.database = database;
            this.path = path;
        }

        Query With(Order order, string[] orderPath)
        {
            Query q = (Query)MemberwiseClone();
            q.order = order;
            q.orderPath = orderPath;
            q.ordered = true;
            return q;
        }

        Query Range(JValue start, JValue end)
        {
            Query q = (Query)MemberwiseClone();
            if (start != null) q.start = start;
            if (end != null) q.end = end;
            return q;
        }

        Query Limit(int first, int last)
        {
            Query q = (Query)MemberwiseClone();
            q.first = first;
            q.last = last;
            return q;
        }

        public Query OrderByChild(string path)
        {
            return With(Order.Child, DataTree.Split(path));
        }

        public Query StartAt(string value)
        {
            return Range(new JValue(value), null);
        }

        public Query StartAt(double value)
        {
            return Range(new JValue(value), null);
        }

        public Query EndAt(string value)
        {
            return Range(null, new JValue(value));
        }

        public Query EndAt(double value)
        {
            return Range(null, new JValue(value));
        }

        public Query EqualTo(string value)
        {
            return Range(new JValue(value), new JValue(value));
        }

        public Query EqualTo(double value)
        {
            return Range(new JValue(value), new JValue(value));
        }

        public Query LimitToFirst(int limit)
        {
            return Limit(limit, 0);
        }

        public Query LimitToLast(int limit)
        {
            return Limit(0, limit);
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            return Task.FromResult(Snapshot());
        }

        internal DataSnapshot Snapshot()
        {
            string key = path.Length == 0 ? null : path[path.Length - 1];
            JToken node = database.Tree.Get(path);
            if (!ordered && start == null && end == null && first == 0 && last == 0)
                return new DataSnapshot(key, node == null ? null : node.DeepClone(), null);
            List<JProperty> items = node is JObject obj ? obj.Properties().ToList() : new List<JProperty>();
            items.Sort(Compare);
            if (start != null) items = items.Where(p => CompareToBound(p, start) >= 0).ToList();
            if (end != null) items = items.Where(p => CompareToBound(p, end) <= 0).ToList();
            if (first > 0) items = items.Take(first).ToList();
            if (last > 0) items = items.Skip(items.Count - last).ToList();
            JObject result = new JObject(items.Select(p => new JProperty(p.Name, p.Value.DeepClone())));
            return new DataSnapshot(key, result.HasValues ? result : null, items.Select(p => p.Name).ToList());
        }

        JToken OrderValue(JProperty p)
        {
            return DataTree.Find(p.Value, orderPath);
        }

        int Compare(JProperty a, JProperty b)
        {
            int c = order == Order.Key ? 0 : DataTree.CompareValues(OrderValue(a), OrderValue(b));
            return c != 0 ? c : DataTree.CompareKeys(a.Name, b.Name);
        }

        int CompareToBound(JProperty p, JValue bound)
        {
            if (order == Order.Key) return DataTree.CompareKeys(p.Name, bound.ToString());
            return DataTree.CompareValues(OrderValue(p), bound);
        }
    }
}
