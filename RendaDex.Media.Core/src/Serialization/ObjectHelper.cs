namespace RendaDex.Media.Serialization
{
    /// <summary>
    /// Serializes the objects that travel inside messages (LED models, pictures) as JSON text.
    /// </summary>
    public static class ObjectHelper
    {
        public static string SerializeObject(object model)
        {
            return JsonHelper.SerializeObject(model, false);
        }

        public static T DeserializeObject<T>(string text)
        {
            return JsonHelper.DeserializeObject<T>(text);
        }
    }
}
