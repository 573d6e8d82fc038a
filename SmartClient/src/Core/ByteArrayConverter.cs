using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SmartClient.Core
{
    /// <summary>
    /// Writes a byte array as a JSON array of numbers, e.g. [1,2,255], and reads such an array
    /// back. Newtonsoft's default for byte[] is a Base64 string, which the server does not take.
    /// </summary>
    public class ByteArrayConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(byte[]);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            return serializer.Deserialize<List<byte>>(reader).ToArray();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (byte b in (byte[])value)
                writer.WriteValue(b);
            writer.WriteEndArray();
        }
    }
}
