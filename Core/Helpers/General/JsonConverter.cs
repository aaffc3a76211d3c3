/*
 * Wraps System.Text.Json with default options, so property names are matched case-sensitively.
 */
using System.Text.Json;

namespace Core.Helpers.General
{
    public class JsonConverter : IJsonConverter
    {
        public T Deserialize<T>(string json) => JsonSerializer.Deserialize<T>(json);

        public string Serialize(object value) => JsonSerializer.Serialize(value);
    }
}
