using System.Windows.Forms;
using RendaDex.Media.Server.PluginManager.Config;

namespace RendaDex.Media.Server.PluginManager.Utilities
{
    /// <summary>
    /// What the server hands every plug-in.
    /// </summary>
    public class PluginCore
    {
        public ServerSetting Server { get; set; }

        public Form MainForm { get; set; }
    }
}
