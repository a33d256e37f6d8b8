// Stands in for Unity's engine: JsonUtility, on Newtonsoft.Json with Unity's field rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Null string and class fields are written as JSON null here, while Unity's serializer
        /// writes an empty string or a default-built instance for them.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Auto,
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            StringWriter sw = new StringWriter();
            using (JsonTextWriter w = new JsonTextWriter(sw) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None, Indentation = 4 })
            {
                JsonSerializer.Create(settings).Serialize(w, obj);
            }
            return sw.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            object obj = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
            Populate(json, obj);
            return obj;
        }

        // Keys missing from the text keep the values the object has.
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json))
            {
                Populate(json, objectToOverwrite);
            }
        }

        // Like the engine, the whole text is checked first: bad text throws before any field is written.
        static void Populate(string json, object obj)
        {
            try
            {
                JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
                JToken.ReadFrom(reader);
                while (reader.Read())
                {
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            JsonConvert.PopulateObject(json, obj, settings);
        }

        // Fields only: public or [SerializeField], of serializable types; nested objects are filled in
        // place, arrays and lists replaced.
        sealed class UnityFieldResolver : DefaultContractResolver
        {
            static readonly ObjectNameConverter names = new ObjectNameConverter();
            static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                HashSet<string> names = new HashSet<string>();
                for (Type t = objectType; t != null && t != typeof(object) && !engineBases.Contains(t); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                            && Cloner.IsSerializableType(f.FieldType) && names.Add(f.Name))
                        {
                            members.Add(f);
                        }
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                Type t = p.PropertyType;
                if (t.IsArray || typeof(System.Collections.IList).IsAssignableFrom(t))
                {
                    p.ObjectCreationHandling = ObjectCreationHandling.Replace;
                    Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    p.ItemConverter = typeof(Object).IsAssignableFrom(item) ? names : null;
                }
                else if (typeof(Object).IsAssignableFrom(t))
                {
                    p.Converter = names;
                }
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && !objectType.IsAbstract)
                {
                    c.DefaultCreator = () => Activator.CreateInstance(objectType, true);
                }
                return c;
            }
        }

        // UnityEngine.Object fields are written as the referenced object's name, read back as a blank
        // named placeholder.
        sealed class ObjectNameConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            /// <summary>
            /// Writes the referenced object's name as a plain string, whereas Unity writes such a
            /// reference as an object holding its instanceID.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Object o = value as Object;
                writer.WriteValue(o == null ? null : o.name);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // Reading gives a new placeholder carrying only the name, not the object that was
                // referenced, unlike Unity, which resolves the stored instanceID back to the
                // existing object.
                string n = reader.TokenType == JsonToken.Null ? null : Convert.ToString(reader.Value);
                return string.IsNullOrEmpty(n) ? null : Runtime.Placeholder(objectType, n);
            }
        }
    }
}
