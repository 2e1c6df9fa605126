using RendaDex.Media.Server.PluginManager.Utilities;

namespace RendaDex.Media.Server.PluginManager.PluginDefine
{
    /// <summary>
    /// Every plug-in the main form finds gets the shared PluginCore.
    /// </summary>
    public interface IPlugin
    {
        string Name { get; }

        PluginCore PluginCore { get; set; }
    }
}
