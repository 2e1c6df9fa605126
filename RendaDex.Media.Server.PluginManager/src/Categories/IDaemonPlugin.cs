using RendaDex.Media.Server.PluginManager.PluginDefine;

namespace RendaDex.Media.Server.PluginManager.Categories
{
    /// <summary>
    /// Started by the main form once it has its tab, stopped when the main form closes.
    /// </summary>
    public interface IDaemonPlugin : IPlugin, ILogable, IOutputable
    {
        void Start();

        void Stop();
    }
}
