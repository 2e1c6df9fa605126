using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RendaDex.Media.Localization
{
    /// <summary>
    /// The text of each key, read once from Localization.xml next to what runs. A key without a
    /// text stands for itself.
    /// </summary>
    public static class LocalizationManager
    {
        private static readonly Dictionary<string, string> texts = XDocument
            .Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Localization.xml"))
            .Root.Elements("string")
            .ToDictionary(element => (string)element.Attribute("key"), element => element.Value);

        public static string Get(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }

        public static string GetIf(bool condition, string trueKey, string falseKey)
        {
            return Get(condition ? trueKey : falseKey);
        }
    }
}
