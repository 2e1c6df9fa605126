using System.Net.Sockets;
using RendaDex.Media.Server.PluginManager.PluginDefine;

namespace RendaDex.Media.Server.PluginManager.Categories
{
    /// <summary>
    /// The server's message service hands Do each message whose type is Type, with the
    /// socket to answer on.
    /// </summary>
    public interface ITCPPlugin : IPlugin
    {
        int Type { get; }

        string MessageName { get; }

        void Do(Socket accept, byte[] data);
    }
}
