// Part of the engine stand-in: finds and calls Unity's messages (Awake, Update, OnTriggerEnter2D
// ...) by reflection, private methods included, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (cache.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1 && !candidate.ContainsGenericParameters)
                    {
                        m = candidate;
                        if (candidate.GetParameters().Length == 0) break;
                    }
            }
            cache[(type, name)] = m;
            return m;
        }

        public static object Call(object target, MethodInfo m, object arg)
        {
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Sends a message with no or one argument; false when the method isn't there.</summary>
        public static bool Send(Component target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            object result = Call(target, m, arg);
            if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb)
                EngineLoop.StartCoroutine(mb, routine, name);
            return true;
        }
    }
}
