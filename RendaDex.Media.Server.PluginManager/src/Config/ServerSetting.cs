using System.IO;
using System.Xml.Serialization;

namespace RendaDex.Media.Server.PluginManager.Config
{
    /// <summary>
    /// The web application the plug-ins call and the port of the message service,
    /// read from the server's settings file.
    /// </summary>
    public class ServerSetting
    {
        public string WebProtocol { get; set; }

        public string WebIP4Server { get; set; }

        public int WebPort { get; set; }

        public string WebPage { get; set; }

        public string WebURL { get; set; }

        public int ListenPort { get; set; }

        public static ServerSetting Load(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return (ServerSetting)new XmlSerializer(typeof(ServerSetting)).Deserialize(stream);
            }
        }
    }
}
