using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RendaDex.Media.Server.PluginManager.Categories;
using RendaDex.Media.Server.PluginManager.Config;
using RendaDex.Media.Server.PluginManager.PluginDefine;
using RendaDex.Media.Server.PluginManager.Utilities;
using RendaDex.Media.Validate;

namespace RendaDex.Media.Server
{
    /// <summary>
    /// The server's main window: finds the plug-ins (its own and those in the *DeamonPlugin*.dll
    /// files next to the server), gives each a tab and its menu, and starts the daemon plug-ins.
    /// </summary>
    public partial class MainForm : Form
    {
        private readonly List<IPlugin> plugins = new List<IPlugin>();

        private static readonly MessageService service = new MessageService();

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts the TCP message service.
        /// </summary>
        public static void StartService()
        {
            service.Start();
        }

        /// <summary>
        /// Stops the TCP message service.
        /// </summary>
        public static void StopService()
        {
            service.Stop();
        }

        public static void DeleteRegisterFiles()
        {
            File.Delete(ServerValidate.Instance().RegisterFile);
        }

        /// <summary>
        /// Closes the window once no dialog of it is open: under Mono the message loop goes on
        /// when the main window closes inside a modal dialog's loop.
        /// </summary>
        public void CloseMainFrom()
        {
            EventHandler closeWhenNoDialog = null;
            closeWhenNoDialog = (sender, e) =>
            {
                if (!this.IsDisposed && this.OwnedForms.Any(form => form.Modal)) return;
                Application.Idle -= closeWhenNoDialog;
                if (!this.IsDisposed) this.Close();
            };
            Application.Idle += closeWhenNoDialog;
        }

        private static IEnumerable<IPlugin> FindPlugins()
        {
            var assemblies = new List<Assembly> { typeof(MainForm).Assembly };
            assemblies.AddRange(Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*DeamonPlugin*.dll").Select(Assembly.LoadFrom));
            return assemblies.SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.IsClass && !type.IsAbstract && typeof(IPlugin).IsAssignableFrom(type))
                .Select(type => (IPlugin)Activator.CreateInstance(type, true));
        }

        /// <summary>
        /// Runs once the window is shown: until then Mono's Invoke runs a plug-in thread's call on
        /// that thread instead of the window's.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            var pluginCore = new PluginCore
            {
                Server = ServerSetting.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerSetting.xml")),
                MainForm = this
            };
            service.ListenPort = pluginCore.Server.ListenPort;
            service.Plugins = plugins;
            foreach (var plugin in FindPlugins())
            {
                plugins.Add(plugin);
                plugin.PluginCore = pluginCore;
                var logable = plugin as ILogable;
                if (logable != null)
                {
                    logable.LogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                }
                var outputable = plugin as IOutputable;
                if (outputable != null)
                {
                    var page = new TabPage(outputable.Caption);
                    outputable.Console.Dock = DockStyle.Fill;
                    page.Controls.Add(outputable.Console);
                    tabControl.TabPages.Add(page);
                }
                var menuable = plugin as IMenuable;
                if (menuable != null)
                {
                    menuStrip.Items.Add(menuable.Menu);
                }
                var daemon = plugin as IDaemonPlugin;
                if (daemon != null)
                {
                    daemon.Start();
                }
            }
            StartService();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (var daemon in plugins.OfType<IDaemonPlugin>())
            {
                daemon.Stop();
            }
        }
    }
}
