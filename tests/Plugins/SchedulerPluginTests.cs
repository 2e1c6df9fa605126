using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RendaDex.Media.Localization;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server.PluginManager.Categories;
using RendaDex.Media.Server.PluginManager.PluginDefine;
using Xunit;
using static RendaDex.Tests.Plugins.WebApplicationFixture;

namespace RendaDex.Tests.Plugins
{
    [Collection(WebApplicationFixture.Name)]
    public class SchedulerPluginTests
    {
        private readonly WebApplicationFixture fixture;

        public SchedulerPluginTests(WebApplicationFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SchedulerRunsThePerDayTasksSendsTheBatchAfterAJobTimeAndItsMenuStopsStartsAndFlushes()
        {
            var type = Type.GetType("RendaDex.Media.Server.DeamonPlugin.Scheduler.DeamonSchedulerPlugin, RendaDex.Media.Server.DeamonPlugin.Scheduler");
            var plugin = (IDaemonPlugin)Activator.CreateInstance(type, true);
            plugin.PluginCore = fixture.PluginCore;
            // The console's window is made on this thread, as the server makes it on its window's
            // thread, so that the plug-in's threads hand their lines to this one.
            var handle = plugin.Console.Handle;
            var menu = ((IMenuable)plugin).Menu.DropDownItems;
            fixture.Web.Tasks.AddRange(new[] { "Daily\tid=5\tperDay", "Weekly\tid=6\tperWeek" });
            var configuration = ConfigurationHelper<SchedulerConfiguration>.Current;
            var shipped = new { configuration.Jobs, configuration.ScanInterval };
            // Passes a second apart, some seconds after a job's time: a pass sends the batch and the
            // pass after it does not send it again (at the shipped 30 seconds, once in the minute).
            configuration.Jobs = new List<string> { (DateTime.Now.TimeOfDay - TimeSpan.FromSeconds(50)).ToString() };
            configuration.ScanInterval = 1;
            int seen = fixture.Web.Requests.Length;
            try
            {
                plugin.Start();
                WaitFor(() => fixture.Since(seen, "gettasks").Length >= 4);

                menu[0].PerformClick();
                Assert.Equal(LocalizationManager.Get("Start") + "(&A)", menu[0].Text);
                Assert.Contains("Weekly\tid=6\tperWeek", plugin.Console.Text);
                Assert.Contains(LocalizationManager.Get("execute task") + " Daily\tid=5\tperDay executed Daily", plugin.Console.Text);
                var passes = fixture.Web.Requests.Skip(seen).Select(request => request.Parameters["action"]).Where(action => action != "execute");
                Assert.StartsWith("screenstate_bat gettasks gettasks screenstate_bat gettasks", string.Join(" ", passes));
                Assert.Equal(new[] { "5" }, fixture.Since(seen, "execute").Select(request => request.Parameters["id"]).Distinct());
                menu[1].PerformClick();
                Assert.Equal("", plugin.Console.Text);
                seen = fixture.Web.Requests.Length;
                Thread.Sleep(1500);
                Assert.Empty(fixture.Since(seen, "gettasks"));

                menu[0].PerformClick();
                Assert.Equal(LocalizationManager.Get("Stop") + "(&A)", menu[0].Text);
                WaitFor(() => fixture.Since(seen, "gettasks").Length > 0);
            }
            finally
            {
                plugin.Stop();
                plugin.Console.Dispose();
                fixture.Web.Tasks.Clear();
                configuration.Jobs = shipped.Jobs;
                configuration.ScanInterval = shipped.ScanInterval;
            }
        }
    }
}
