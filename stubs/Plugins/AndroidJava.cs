// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass: there is no Android
// device here, so each call logs what it would ask of the device and answers empty (an empty
// object, "", 0 or false).
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Ask("new " + className, args);
        }

        protected AndroidJavaObject(string className, bool quiet)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Ask(className + "." + methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Ask(className + "." + methodName, args);
            return Empty<T>(className + "." + methodName + "()");
        }

        public T Get<T>(string fieldName)
        {
            Ask(className + "." + fieldName, null);
            return Empty<T>(className + "." + fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            Ask(className + "." + fieldName, null);
            return Empty<T>(className + "." + fieldName);
        }

        static void Ask(string what, object[] args)
        {
            string list = args == null ? "" : "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a == null ? "null" : a.ToString())) + ")";
            Debug.Log("Android (no device): " + what + list);
        }

        static T Empty<T>(string name)
        {
            // A requested AndroidJavaObject comes back as a new, quiet object named after the
            // call, so later calls on it still log; on a device, Unity hands back the Java object
            // itself.
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name, true);
            if (typeof(T) == typeof(string)) return (T)(object)"";
            return default(T);
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
