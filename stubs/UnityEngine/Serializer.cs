// Part of the engine stand-in: what Unity's serializer does for scene and prefab objects. The
// scene files can't be written, so a field that the scene or prefab table leaves empty gets what
// the serializer gives: "" for strings, empty arrays and lists, new [Serializable] objects, and a
// blank object (named after the field, under the component's object) for a UnityEngine.Object
// reference; for a game component, the scene's existing instance where there is one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engine = typeof(Object).Assembly;

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
        public static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (fieldCache.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            result = list.ToArray();
            fieldCache[type] = result;
            return result;
        }

        public static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            return IsElement(t);
        }

        static bool IsElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return false;
            if (t.Assembly == engine && t.IsValueType) return true;
            return t.IsSerializable && !typeof(IDictionary).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;
        }

        static bool IsGameComponent(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && t.Assembly != engine;
        }

        /// <summary>
        /// Fills the empty serialized fields of game components built by a scene or prefab. Without
        /// blank objects (a component added at run time) references stay null, as in Unity.
        /// </summary>
        public static void FillDefaults(List<Component> built, bool blankObjects = true)
        {
            Queue<Component> work = new Queue<Component>(built);
            HashSet<Component> seen = new HashSet<Component>();
            while (work.Count > 0)
            {
                Component c = work.Dequeue();
                if (!seen.Add(c) || c.GetType().Assembly == engine) continue;
                foreach (FieldInfo f in Fields(c.GetType()))
                    Fill(c, f, c, work, 0, blankObjects);
            }
        }

        static void Fill(object target, FieldInfo f, Component owner, Queue<Component> work, int depth, bool blankObjects)
        {
            Type t = f.FieldType;
            object value = f.GetValue(target);
            if (value is Object o && o) return;
            if (value != null && !(value is Object))
            {
                if (depth < 7 && !t.IsValueType && !t.IsArray && t != typeof(string) && !(value is IList))
                    foreach (FieldInfo inner in Fields(value.GetType())) Fill(value, inner, owner, work, depth + 1, blankObjects);
                return;
            }
            if (t == typeof(string)) f.SetValue(target, "");
            else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
            else if (typeof(Object).IsAssignableFrom(t)) { if (blankObjects) f.SetValue(target, Blank(t, f.Name, owner, work)); }
            else if (!t.IsValueType && depth < 7)
            {
                object inst = Activator.CreateInstance(t, true);
                f.SetValue(target, inst);
                foreach (FieldInfo inner in Fields(t)) Fill(inst, inner, owner, work, depth + 1, blankObjects);
            }
        }

        static Object Blank(Type t, string fieldName, Component owner, Queue<Component> work)
        {
            if (t.IsAbstract || t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Behaviour)) return null;
            if (IsGameComponent(t))
            {
                Object existing = owner.gameObject.isAsset
                    ? (Object)owner.transform.root.gameObject.GetComponentsInChildren<Component>(true).FirstOrDefault(t.IsInstanceOfType)
                    : EngineLoop.FindObjects(t, true).FirstOrDefault();
                if (existing != null) return existing;
            }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = new GameObject(fieldName);
                go.transform.SetParent(owner.transform, false);
                if (t == typeof(GameObject)) return go;
                // A button or toggle comes with the Image it draws with, as Unity's editor makes one.
                if (typeof(UI.Selectable).IsAssignableFrom(t)) go.AddComponent<UI.Image>();
                // A collider button comes with the collider it is tapped through.
                if (Messages.Find(t, "OnMouseUpAsButton") != null || Messages.Find(t, "OnMouseDown") != null) go.AddComponent<BoxCollider2D>();
                Component c = go.AddComponent(t);
                work.Enqueue(c);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t)) return ScriptableObject.CreateInstance(t);
            Object asset = (Object)Activator.CreateInstance(t, true);
            asset.name = fieldName;
            return asset;
        }
    }
}
