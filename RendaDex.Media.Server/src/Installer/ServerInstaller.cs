/*
 * Installer class picked up by install tooling through RunInstaller(true). Commit adds nothing and
 * simply defers to the base Installer behaviour.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;

using Microsoft.Win32;

namespace RendaDex.Media.Server.Installer
{
    [RunInstaller(true)]
    public partial class ServerInstaller : System.Configuration.Install.Installer
    {
        public ServerInstaller()
        {
            InitializeComponent();
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }
    }
}
