// Stand-in for the Unity engine (UnityEngine): JsonUtility over public and [SerializeField] fields.
// Written from the game's calls and Unity's public API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions StringOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            var sb = new StringBuilder();
            WriteObject(sb, obj);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            // Unity's FromJson rejects types derived from MonoBehaviour or ScriptableObject with
            // an exception; here any type with a parameterless constructor is created and filled,
            // without a GameObject behind it.
            object obj = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var document = JsonDocument.Parse(json);
            ReadObject(document.RootElement, objectToOverwrite);
        }

        // Unity's serialized fields, base class first.
        static List<FieldInfo> Fields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject)
                && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var own = new List<FieldInfo>();
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        && !typeof(Object).IsAssignableFrom(f.FieldType) && Cloner.Serializable(f.FieldType))
                    {
                        own.Add(f);
                    }
                }
                fields.InsertRange(0, own);
            }
            return fields;
        }

        static void WriteObject(StringBuilder sb, object obj)
        {
            sb.Append('{');
            bool first = true;
            foreach (var f in Fields(obj.GetType()))
            {
                if (!first)
                {
                    sb.Append(',');
                }
                first = false;
                sb.Append(JsonSerializer.Serialize(f.Name)).Append(':');
                WriteValue(sb, f.GetValue(obj), f.FieldType);
            }
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object value, Type type)
        {
            if (type == typeof(string))
            {
                sb.Append(JsonSerializer.Serialize((string)value ?? "", StringOptions));
            }
            else if (type == typeof(bool))
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                string s = type == typeof(float) ? ((float)value).ToString("R", CultureInfo.InvariantCulture)
                    : ((double)value).ToString("R", CultureInfo.InvariantCulture);
                sb.Append(s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) >= 0 ? s : s + ".0");
            }
            else if (type.IsEnum || type.IsPrimitive)
            {
                sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else if (ElementType(type) is Type element)
            {
                sb.Append('[');
                if (value != null)
                {
                    bool first = true;
                    foreach (var item in (IEnumerable)value)
                    {
                        if (!first)
                        {
                            sb.Append(',');
                        }
                        first = false;
                        WriteValue(sb, item, element);
                    }
                }
                sb.Append(']');
            }
            else
            {
                WriteObject(sb, value ?? Activator.CreateInstance(type, true));
            }
        }

        static Type ElementType(Type type) => type.IsArray ? type.GetElementType()
            : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;

        static void ReadObject(JsonElement element, object obj)
        {
            if (element.ValueKind != JsonValueKind.Object)
            {
                throw new ArgumentException("JSON must represent an object type.");
            }
            foreach (var f in Fields(obj.GetType()))
            {
                if (element.TryGetProperty(f.Name, out var value))
                {
                    f.SetValue(obj, ReadValue(value, f.FieldType, f.GetValue(obj)));
                }
            }
        }

        static object ReadValue(JsonElement e, Type type, object existing)
        {
            if (type == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : null;
            }
            if (type == typeof(bool))
            {
                return e.ValueKind == JsonValueKind.True;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, (long)e.GetDouble());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(type == typeof(float) || type == typeof(double) ? e.GetDouble() : Math.Round(e.GetDouble()), type, CultureInfo.InvariantCulture);
            }
            if (ElementType(type) is Type element)
            {
                var items = new List<object>();
                if (e.ValueKind == JsonValueKind.Array)
                {
                    foreach (var item in e.EnumerateArray())
                    {
                        items.Add(ReadValue(item, element, null));
                    }
                }
                IList result = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    if (type.IsArray)
                    {
                        result[i] = items[i];
                    }
                    else
                    {
                        result.Add(items[i]);
                    }
                }
                return result;
            }
            object target = existing ?? Activator.CreateInstance(type, true);
            ReadObject(e, target);
            return target;
        }
    }
}
