/*
 * Wraps Json.NET's default serialization between objects and JSON text, and adds a read-only
 * converter that reads values typed as object into nested Dictionary<string, object>, List<object>
 * and primitives instead of JObject and JArray. ToJson and FromJson pass no converters, so the
 * converter applies only where a caller registers it on a serializer.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TALTELIO.Utils
{
    /// <summary>
    /// Json辅助类
    /// </summary>
    public static class JsonHelper
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }
    }

    /// <summary>
    /// 把object类型的Json值读为Dictionary&lt;string, object&gt;、List&lt;object&gt;或基本类型
    /// </summary>
    public class DictionaryObjectConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(object);
        }

        /// <summary>
        /// With writing off, the serializer writes object values its usual way and never calls
        /// WriteJson.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.StartObject)
            {
                var dict = new Dictionary<string, object>();
                // A nested call leaves the reader on its value's last token, so the next Read
                // reaches the next property name or the closing EndObject that ends the loop; a
                // repeated name keeps its last value.
                while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
                {
                    string name = (string)reader.Value;
                    reader.Read();
                    dict[name] = ReadJson(reader, objectType, null, serializer);
                }
                return dict;
            }
            if (reader.TokenType == JsonToken.StartArray)
            {
                var list = new List<object>();
                while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    list.Add(ReadJson(reader, objectType, null, serializer));
                return list;
            }
            return reader.Value;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
