// Stand-in for Unity's UnityEngine.Events: persistent calls (what a scene sets in the inspector,
// copied by Instantiate) run first, then the runtime listeners (delegates, not copied).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public string argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] List<Delegate> listeners = new List<Delegate>();

        public void AddPersistentListener(Object target, string methodName, string argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        protected void AddDelegate(Delegate call)
        {
            if (call != null) listeners.Add(call);
        }

        protected void RemoveDelegate(Delegate call)
        {
            // List.Remove drops only the first equal delegate, so one added twice still runs once;
            // Unity's RemoveListener removes every matching entry.
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        /// <summary>Runs the persistent calls, then each runtime listener through run; errors are logged.</summary>
        protected void InvokeAll(bool hasArg, object arg, Action<Delegate> run)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call == null || call.target == null || string.IsNullOrEmpty(call.methodName)) continue;
                // Each call's exception is caught and logged so later calls still run; Unity's
                // Invoke lets the exception escape and skips the calls after it.
                try
                {
                    CallPersistent(call, hasArg, arg);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            foreach (Delegate d in listeners.ToArray())
            {
                try
                {
                    run(d);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static void CallPersistent(PersistentCall call, bool hasArg, object arg)
        {
            MethodInfo none = null, one = null;
            for (Type t = call.target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != call.methodName || m.ContainsGenericParameters) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null) none = m;
                    else if (ps.Length == 1 && one == null) one = m;
                }
            }
            if (call.argument != null && one != null)
            {
                one.Invoke(call.target, new object[] { Convert(call.argument, one.GetParameters()[0].ParameterType) });
            }
            else if (call.argument == null && hasArg && one != null && Accepts(one.GetParameters()[0].ParameterType, arg))
            {
                one.Invoke(call.target, new object[] { arg });
            }
            else if (none != null)
            {
                none.Invoke(call.target, null);
            }
            else if (one != null)
            {
                Type p = one.GetParameters()[0].ParameterType;
                one.Invoke(call.target, new object[] { p == typeof(string) ? "" : p.IsValueType ? Activator.CreateInstance(p) : null });
            }
            else
            {
                Debug.LogError("UnityEvent: " + call.target.GetType().Name + " has no method " + call.methodName);
            }
        }

        static bool Accepts(Type type, object arg)
        {
            return arg == null ? !type.IsValueType : type.IsInstanceOfType(arg);
        }

        static object Convert(string argument, Type type)
        {
            if (type == typeof(string)) return argument;
            if (type.IsEnum) return Enum.Parse(type, argument, true);
            if (type == typeof(bool)) return argument == "1" || argument.Equals("true", StringComparison.OrdinalIgnoreCase);
            return System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveDelegate(call);
        }

        public void Invoke()
        {
            InvokeAll(false, null, d => ((UnityAction)d)());
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveDelegate(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokeAll(true, arg0, d => ((UnityAction<T0>)d)(arg0));
        }
    }
}
