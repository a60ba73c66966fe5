// Stand-in for the Firebase SDK's Firebase.Database.FirebaseDatabase: the Realtime Database is a
// JSON tree kept in <data>/firebase-db.json, read at first use and written after each change. The
// database URL that the app names (SetEditorDatabaseUrl) only labels this store.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        const string PushChars = "-0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz";

        static FirebaseDatabase defaultInstance;

        DataTree tree;
        string loadedFrom;
        long lastPushTime;
        long pushCount;

        FirebaseDatabase()
        {
        }

        public static FirebaseDatabase DefaultInstance
        {
            get
            {
                if (defaultInstance == null) defaultInstance = new FirebaseDatabase();
                return defaultInstance;
            }
        }

        public DatabaseReference RootReference
        {
            get { return new DatabaseReference(this, new string[0]); }
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "firebase-db.json"); }
        }

        /// <summary>The tree of the current data folder, read from its file the first time.</summary>
        internal DataTree Tree
        {
            get
            {
                if (tree != null && loadedFrom == FilePath) return tree;
                loadedFrom = FilePath;
                tree = new DataTree(File.Exists(loadedFrom) ? DataTree.Parse(File.ReadAllText(loadedFrom)) : null);
                string url = FirebaseApp.DefaultInstance.databaseUrl;
                Debug.Log("Firebase Database" + (url == null ? "" : " " + url) + " kept in " + loadedFrom);
                return tree;
            }
        }

        internal void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, tree.Root == null ? "null" : tree.Root.ToString(Formatting.Indented));
        }

        /// <summary>A key after every key pushed before: the time in milliseconds, then a count within that millisecond.</summary>
        internal string NextPushKey()
        {
            long now = (long)(DateTime.UtcNow - DateTime.UnixEpoch).TotalMilliseconds;
            if (now > lastPushTime)
            {
                lastPushTime = now;
                pushCount = 0;
            }
            else
            {
                pushCount++;
            }
            return Encode(lastPushTime, 8) + Encode(pushCount, 12);
        }

        static string Encode(long value, int length)
        {
            char[] chars = new char[length];
            for (int i = length - 1; i >= 0; i--)
            {
                chars[i] = PushChars[(int)(value % 64)];
                value /= 64;
            }
            return new string(chars);
        }
    }
}
