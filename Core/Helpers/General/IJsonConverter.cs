/*
 * Deserializes JSON text into T and serializes any object back to JSON.
 */
namespace Core.Helpers.General
{
    public interface IJsonConverter
    {
        T Deserialize<T>(string json);
        string Serialize(object value);
    }
}
