// Stands in for the fastJSON library's JSON class: a thin adapter over System.Text.Json (public fields and
// properties, names matched without regard to case).
using System.Text.Json;

namespace fastJSON
{
    public static class JSON
    {
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
        };

        public static string ToJSON(object obj)
        {
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), s_Options);
        }

        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_Options);
        }
    }
}
