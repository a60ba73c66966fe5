// Stand-in for Unity's UnityEngine.Resources: TextAssets from src/Resources (copied beside the
// program), prefabs from the host's prefab table, and blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string ext in new[] { ".txt", ".json", ".bytes", ".csv", ".xml" })
                {
                    string file = Path.Combine(Folder, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Prefab(path);
                if (prefab == null) return null;
                if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
                return prefab;
            }
            // Any other type, such as Sprite or Texture2D, gets a blank placeholder made on first
            // request and cached by type and path. So a load here never gives null, unlike Unity,
            // which gives null when no asset is at the path.
            Object asset;
            string key = type.Name + ":" + path;
            if (!assets.TryGetValue(key, out asset))
            {
                asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
                asset.name = Path.GetFileName(path);
                assets[key] = asset;
            }
            return asset;
        }

        /// <summary>The prefab template of that name from the host's table (built once, never in the scene).</summary>
        public static GameObject Prefab(string path)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab)) return prefab;
            Action<GameObject> build = EngineLoop.PrefabTable == null ? null : EngineLoop.PrefabTable(path);
            if (build == null) return null;
            EngineLoop.BeginBuild(true);
            prefab = new GameObject(Path.GetFileName(path));
            build(prefab);
            EngineLoop.EndBuild(true, true);
            prefabs[path] = prefab;
            return prefab;
        }

    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0])
        {
        }

        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); }
        }

        public byte[] bytes
        {
            get { return data; }
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            // Unlike Unity, this calls no Awake or OnEnable on the new instance, and it names the
            // instance after its type where Unity leaves the name empty.
            ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = type.Name;
            return o;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}
