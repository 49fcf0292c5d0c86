// Stand-in for Unity's JsonUtility (Unity's rules: public and [SerializeField] fields of
// [Serializable] types, no dictionaries, ISerializationCallbackReceiver, objects made without a
// parameterless constructor) and PlayerPrefs (kept in the JSON file the setting PLAYERPREFS names,
// written on Save and when the player quits). System.Text.Json does the reading and writing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            using var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            if (json == null) throw new ArgumentNullException(nameof(json));
            if (json.Trim().Length == 0) return default(T);
            using JsonDocument doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object)
                throw new ArgumentException("JSON must represent an object type.");
            return (T)ReadObject(doc.RootElement, typeof(T));
        }

        static void WriteObject(Utf8JsonWriter w, object obj, Type type, int depth)
        {
            if (obj is ISerializationCallbackReceiver r) r.OnBeforeSerialize();
            w.WriteStartObject();
            if (depth <= 10)
                foreach (FieldInfo f in Serialized.Fields(type))
                {
                    if (!Serialized.IsData(f.FieldType)) continue;
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object value, Type type, int depth)
        {
            if (type == typeof(string)) w.WriteStringValue((string)value ?? "");
            else if (type == typeof(bool)) w.WriteBooleanValue((bool)value);
            else if (type == typeof(float)) w.WriteNumberValue((float)value);
            else if (type == typeof(double)) w.WriteNumberValue((double)value);
            else if (type.IsEnum) w.WriteNumberValue(Convert.ToInt64(value));
            else if (type.IsPrimitive) w.WriteNumberValue(Convert.ToDecimal(value));
            else if (type.IsArray || Serialized.IsList(type))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                w.WriteStartArray();
                if (value != null && Serialized.IsData(element))
                    foreach (object item in (IEnumerable)value)
                        WriteValue(w, item, element, depth);
                w.WriteEndArray();
            }
            else WriteObject(w, value ?? Serialized.Create(type), type, depth);
        }

        static object ReadObject(JsonElement e, Type type)
        {
            object obj = Serialized.Create(type);
            foreach (FieldInfo f in Serialized.Fields(type))
            {
                if (!Serialized.IsData(f.FieldType) || !e.TryGetProperty(f.Name, out JsonElement v)) continue;
                if (TryRead(v, f.FieldType, out object value)) f.SetValue(obj, value);
            }
            if (obj is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
            return obj;
        }

        static bool TryRead(JsonElement e, Type type, out object value)
        {
            value = null;
            switch (e.ValueKind)
            {
                case JsonValueKind.String when type == typeof(string):
                    value = e.GetString();
                    return true;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    if (type != typeof(bool)) return false;
                    value = e.GetBoolean();
                    return true;
                case JsonValueKind.Number when type.IsEnum:
                    value = Enum.ToObject(type, e.GetInt64());
                    return true;
                case JsonValueKind.Number when type.IsPrimitive && type != typeof(bool) && type != typeof(char):
                    value = Convert.ChangeType(e.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
                    return true;
                case JsonValueKind.Array when type.IsArray || Serialized.IsList(type):
                    Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    var items = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        if (TryRead(item, element, out object v)) items.Add(v);
                    if (type.IsArray)
                    {
                        Array arr = Array.CreateInstance(element, items.Count);
                        for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                        value = arr;
                    }
                    else
                    {
                        var list = (IList)Activator.CreateInstance(type);
                        foreach (object item in items) list.Add(item);
                        value = list;
                    }
                    return true;
                case JsonValueKind.Object when !type.IsPrimitive && type != typeof(string) && !type.IsArray:
                    value = ReadObject(e, type);
                    return true;
            }
            return false;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p.Length > 0 ? p : "playerprefs.json";

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, JsonElement>();
                if (File.Exists(FilePath))
                {
                    using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        s_Values[p.Name] = p.Value.Clone();
                }
                return s_Values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        }

        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static void Save()
        {
            if (s_Values == null) return;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        /// <summary>Forgets what is held, so the next read loads the file PLAYERPREFS names now.</summary>
        internal static void Reload()
        {
            s_Values = null;
        }
    }
}
