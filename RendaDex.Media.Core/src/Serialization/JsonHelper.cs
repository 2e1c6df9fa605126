/*
 * Wraps Newtonsoft.Json: SerializeObject chooses indented or single-line output from a flag, and
 * DeserializeObject parses text into T with default settings.
 */
using Newtonsoft.Json;

namespace RendaDex.Media.Serialization
{
    /// <summary>
    /// JSON序列化，交给Newtonsoft.Json
    /// </summary>
    public static class JsonHelper
    {
        public static string SerializeObject(object model, bool indented)
        {
            return JsonConvert.SerializeObject(model, indented ? Formatting.Indented : Formatting.None);
        }

        public static T DeserializeObject<T>(string jsonText)
        {
            return JsonConvert.DeserializeObject<T>(jsonText);
        }
    }
}
