using System.Windows.Forms;

namespace RendaDex.Media.Server.PluginManager.PluginDefine
{
    /// <summary>
    /// The main form shows Console in a tab headed Caption.
    /// </summary>
    public interface IOutputable
    {
        Control Console { get; }

        string Caption { get; }
    }
}
