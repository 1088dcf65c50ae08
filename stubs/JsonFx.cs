// Stand-in for the JsonFx library (JsonFx.Json, not served by NuGet):
// hands on to System.Text.Json with public fields included.
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, value.GetType(), options);
        }
    }

    public class JsonReader
    {
        public static T Deserialize<T>(string text)
        {
            if (string.IsNullOrEmpty(text)) return default(T);
            return JsonSerializer.Deserialize<T>(text, JsonWriter.options);
        }
    }
}
