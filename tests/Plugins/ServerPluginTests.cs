using System.Linq;
using System.Windows.Forms;
using RendaDex.Media.Localization;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server;
using RendaDex.Tests.Server;
using Xunit;

namespace RendaDex.Tests.Plugins
{
    [Collection(WebApplicationFixture.Name)]
    public class ServerPluginTests
    {
        [Fact]
        public void TheServerStartsTheDaemonPluginsInTheirTabsAndShowsTheSchedulersMenu()
        {
            string[] consoles = null, menus = null;
            ServerTests.RunServer((main, form) =>
            {
                if (!(form is RegisterForm)) return;
                var pages = main.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>();
                consoles = new[] { "Reboot", "Send Retry", "Scheduler" }
                    .Select(caption => pages.Single(page => page.Text == LocalizationManager.Get(caption)).Controls[0].Text).ToArray();
                menus = main.Controls.OfType<MenuStrip>().Single().Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
                form.Close();
            });

            Assert.Contains(LocalizationManager.Get("Timing reboot has been launched. Scan interval:") + ConfigurationHelper<RebootConfiguration>.Current.Interval + LocalizationManager.Get("seconds"), consoles[0]);
            Assert.Contains(LocalizationManager.Get("Send retry the task program has been launched. Scan interval:") + ConfigurationHelper<SendRetryConfiguration>.Current.Interval + LocalizationManager.Get("seconds"), consoles[1]);
            Assert.Contains(LocalizationManager.Get("start scheduler"), consoles[2]);
            Assert.Contains(LocalizationManager.Get("Scheduler") + "(&B)", menus);
        }
    }
}
