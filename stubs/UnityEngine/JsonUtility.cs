// Stand-in for Unity's UnityEngine.JsonUtility, done by Newtonsoft.Json with Unity's rules: only the
// fields Unity serializes (public or [SerializeField], no properties), arrays, List<T> and nested
// [Serializable] classes; keys match exactly; keys missing from the JSON keep the initializer
// values; a value of the wrong type is skipped; null strings, arrays and classes are written empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly FieldResolver resolver = new FieldResolver();
        static readonly JsonSerializer reader = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = resolver,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
            Error = (sender, e) => e.ErrorContext.Handled = true
        });
        static readonly JsonSerializer writer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = resolver
        });
        [ThreadStatic] static JsonWriter output;

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (type == null) throw new ArgumentNullException("type");
            if (type.IsAbstract || typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object target = Create(type);
            Populate(json, target);
            return target;
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type type = obj.GetType();
            if (obj is Object && !(obj is MonoBehaviour) && !(obj is ScriptableObject))
                throw new ArgumentException("JsonUtility.ToJson does not support engine types.");
            if (type.IsPrimitive || type.IsEnum || obj is string || obj is IEnumerable) return "{}";
            StringWriter text = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            JsonTextWriter json = new JsonTextWriter(text);
            json.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
            json.Indentation = 4;
            output = json;
            try
            {
                writer.Serialize(json, obj);
            }
            finally
            {
                output = null;
            }
            return text.ToString();
        }

        static void Populate(string json, object target)
        {
            JToken token;
            try
            {
                JsonTextReader text = new JsonTextReader(new StringReader(json));
                text.DateParseHandling = DateParseHandling.None;
                token = JToken.ReadFrom(text);
                while (text.Read())
                    if (text.TokenType != JsonToken.Comment) throw new JsonReaderException("The document root must not be followed by other values.");
            }
            catch (JsonReaderException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            if (!(token is JObject)) throw new ArgumentException("JSON must represent an object type.");
            KeepExactKeys(token, target.GetType());
            using (JsonReader tokens = token.CreateReader())
                reader.Populate(tokens, target);
        }

        // Newtonsoft falls back to a case-insensitive match; Unity doesn't, so other keys go.
        static void KeepExactKeys(JToken token, Type type)
        {
            if (token is JArray array)
            {
                Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
                if (element != null)
                    foreach (JToken item in array) KeepExactKeys(item, element);
                return;
            }
            JsonObjectContract contract = token is JObject ? resolver.ResolveContract(type) as JsonObjectContract : null;
            if (contract == null) return;
            foreach (JProperty p in ((JObject)token).Properties().ToList())
            {
                JsonProperty match = contract.Properties.FirstOrDefault(m => m.PropertyName == p.Name);
                if (match == null) p.Remove();
                else KeepExactKeys(p.Value, match.PropertyType);
            }
        }

        static object Create(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        // What Unity writes for a null field: "", [], or the class with its initial values (10 levels deep at most).
        static object Blank(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsValueType || (output != null && output.Path.Count(c => c == '.') >= 10)) return null;
            return Create(type);
        }

        sealed class FieldResolver : DefaultContractResolver
        {
            public FieldResolver()
            {
                IgnoreSerializableInterface = true;
            }

            /// <summary>
            /// Fields that hold engine objects, alone or in an array or List, are left out of both
            /// reading and writing here; Unity's ToJson writes such a reference as an object
            /// holding its instance ID.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Serializer.Fields(objectType).Where(f => !IsEngineObject(f.FieldType)).Cast<MemberInfo>().ToList();
            }

            static bool IsEngineObject(Type t)
            {
                if (t.IsArray) t = t.GetElementType();
                else if (t.IsGenericType) t = t.GetGenericArguments()[0];
                return typeof(Object).IsAssignableFrom(t);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                p.Ignored = false;
                p.ValueProvider = new NotNull(p.ValueProvider, ((FieldInfo)member).FieldType);
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && !objectType.IsAbstract)
                {
                    contract.DefaultCreator = () => Create(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                return contract;
            }
        }

        sealed class NotNull : IValueProvider
        {
            readonly IValueProvider inner;
            readonly Type type;

            public NotNull(IValueProvider inner, Type type)
            {
                this.inner = inner;
                this.type = type;
            }

            public object GetValue(object target)
            {
                return inner.GetValue(target) ?? Blank(type);
            }

            public void SetValue(object target, object value)
            {
                inner.SetValue(target, value);
            }
        }
    }
}
