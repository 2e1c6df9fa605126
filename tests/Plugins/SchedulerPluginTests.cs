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
        public void SchedulerRunsThePerDayTasksAndAJustPassedJobOnceAndItsMenuStopsStartsAndFlushes()
        {
            var type = Type.GetType("RendaDex.Media.Server.DeamonPlugin.Scheduler.DeamonSchedulerPlugin, RendaDex.Media.Server.DeamonPlugin.Scheduler");
            var plugin = (IDaemonPlugin)Activator.CreateInstance(type, true);
            plugin.PluginCore = fixture.PluginCore;
            var menu = ((IMenuable)plugin).Menu.DropDownItems;
            fixture.Web.Tasks.AddRange(new[] { "Daily\tid=5\tperDay", "Weekly\tid=6\tperWeek" });
            var configuration = ConfigurationHelper<SchedulerConfiguration>.Current;
            var shipped = new { configuration.Jobs, configuration.ScanInterval };
            // Passes a second apart from 58.5 seconds after the job: the first is within the
            // job's minute and the second too, but follows the first.
            configuration.Jobs = new List<string> { (DateTime.Now.TimeOfDay - TimeSpan.FromSeconds(57.5)).ToString() };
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
                Assert.Single(fixture.Since(seen, "screenstate_bat"));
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
                fixture.Web.Tasks.Clear();
                configuration.Jobs = shipped.Jobs;
                configuration.ScanInterval = shipped.ScanInterval;
            }
        }
    }
}
