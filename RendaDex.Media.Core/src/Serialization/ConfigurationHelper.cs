using System;
using System.IO;
using System.Xml.Serialization;

namespace RendaDex.Media.Serialization
{
    /// <summary>
    /// A plug-in's configuration of type T, read once from the file named after T (for example
    /// RebootConfiguration.xml) next to what runs.
    /// </summary>
    public static class ConfigurationHelper<T>
    {
        private static readonly string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(T).Name + ".xml");

        private static readonly Lazy<T> current = new Lazy<T>(() =>
        {
            using (var stream = File.OpenRead(fileName))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        });

        public static T Current
        {
            get { return current.Value; }
        }

        /// <summary>
        /// Writes the configuration back to its file.
        /// </summary>
        public static void Save(T configuration)
        {
            using (var stream = File.Create(fileName))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, configuration);
            }
        }
    }
}
