namespace RendaDex.Media.Server.PluginManager.PluginDefine
{
    /// <summary>
    /// The main form sets LogPath, the folder of the plug-in's log files.
    /// </summary>
    public interface ILogable
    {
        string LogPath { get; set; }

        void FlushLog();
    }
}
