using System.Windows.Forms;

namespace RendaDex.Media.Server.PluginManager.PluginDefine
{
    /// <summary>
    /// The main form puts Menu into its menu bar.
    /// </summary>
    public interface IMenuable
    {
        ToolStripMenuItem Menu { get; }
    }
}
