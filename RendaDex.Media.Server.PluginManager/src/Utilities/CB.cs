namespace RendaDex.Media.Server.PluginManager.Utilities
{
    /// <summary>
    /// A call without arguments, handed to Control.Invoke.
    /// </summary>
    public delegate void CB();
}
