/*
 * Tests the reboot, send-retry and scheduler daemon plug-ins against the shared web fixture, which
 * records each request they make. Each test first notes how many requests were already recorded,
 * then uses fixture.Since to inspect only the later ones, so earlier traffic on the shared fixture
 * is not counted. Plug-in settings live in process-wide ConfigurationHelper instances that the
 * plug-ins read. The disabled-plug-in and scheduler tests therefore put changed values back in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Media.Server.DeamonPlugin.Reboot;
using Media.Server.DeamonPlugin.SendRetry;
using RendaDex.Media.Localization;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server.PluginManager.Categories;
using RendaDex.Media.Server.PluginManager.Config;
using RendaDex.Media.Server.PluginManager.PluginDefine;
using RendaDex.Media.Server.PluginManager.Utilities;
using Xunit;
using static RendaDex.Tests.Plugins.WebApplicationFixture;

namespace RendaDex.Tests.Plugins
{
    /// <summary>
    /// The reboot, send-retry and scheduler plug-ins, started directly; the runs of the first two
    /// are the ones their timer makes.
    /// </summary>
    [Collection(WebApplicationFixture.Name)]
    public class DaemonPluginTests
    {
        private readonly WebApplicationFixture fixture;

        public DaemonPluginTests(WebApplicationFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RebootAsksForItsWindowAndSavesLastRunTimeOnlyAfterTheRequestSucceeds()
        {
            // The plug-in reads this same Current instance when its timer fires, so setting
            // LastRunTime here decides where its window begins.
            var configuration = ConfigurationHelper<RebootConfiguration>.Current;
            // The window begins one minute after the last run, with seconds zeroed. For example, a
            // last run of 10:07:42 gives begin 10:08:00.
            var last = DateTime.Now.AddMinutes(-3);
            configuration.LastRunTime = last.ToString("yyyy-MM-dd HH:mm:ss");
            var plugin = new DeamonRebootPlugin { PluginCore = fixture.PluginCore };
            plugin.Start();
            int seen = fixture.Web.Requests.Length;
            // The window ends at the current minute with seconds zeroed. It is noted before the
            // run, so the check below accepts either side of a minute boundary.
            var minute = DateTime.Now.ToString("yyyy-MM-dd HH:mm:00");

            RunTimer(plugin);

            // Single: one timer run makes exactly one reboot request.
            var request = fixture.Since(seen, "reboot").Single();
            Assert.Equal(last.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:00"), request.Parameters["begin"]);
            var end = request.Parameters["end"];
            Assert.Contains(end, new[] { minute, DateTime.Now.ToString("yyyy-MM-dd HH:mm:00") });
            // LastRunTime takes the window's end, both in memory and in the saved file next to the
            // test binaries.
            Assert.Equal(end, configuration.LastRunTime);
            Assert.Contains(end, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RebootConfiguration.xml")));

            // Nothing listens on port 1: the run fails and LastRunTime stays as it was.
            configuration.LastRunTime = last.ToString("yyyy-MM-dd HH:mm:ss");
            // The next run takes its server address from this new core, so its request fails.
            plugin.PluginCore = new PluginCore { Server = new ServerSetting { WebProtocol = "http", WebIP4Server = "127.0.0.1", WebPort = 1, WebPage = "/" } };
            RunTimer(plugin);
            plugin.Stop();
            // The value is still the seconds-format text set above, which shows that the failed
            // run saved nothing.
            Assert.Equal(last.ToString("yyyy-MM-dd HH:mm:ss"), configuration.LastRunTime);
        }

        [Fact]
        public void SendRetrySendsItsQueryEachRun()
        {
            var plugin = new SendRetryPlugin { PluginCore = fixture.PluginCore };
            plugin.Start();
            int seen = fixture.Web.Requests.Length;

            // Two timer runs should give exactly two requests, one each.
            RunTimer(plugin);
            RunTimer(plugin);
            plugin.Stop();

            var requests = fixture.Since(seen, "sendretry");
            Assert.Equal(2, requests.Length);
            // The time parameter carries the configured Interval as text. For example, an Interval
            // of 60 is sent as "60".
            Assert.All(requests, request => Assert.Equal(ConfigurationHelper<SendRetryConfiguration>.Current.Interval.ToString(), request.Parameters["time"]));
        }

        [Fact]
        public void DisabledPluginsSayItAndSetNoTimer()
        {
            var reboot = new DeamonRebootPlugin();
            var sendRetry = new SendRetryPlugin();
            ConfigurationHelper<RebootConfiguration>.Current.Enable = false;
            ConfigurationHelper<SendRetryConfiguration>.Current.Enable = false;
            try
            {
                reboot.Start();
                sendRetry.Start();
            }
            finally
            {
                // Restored in finally, so a throwing Start does not leave both plug-ins disabled
                // for the tests that follow.
                ConfigurationHelper<RebootConfiguration>.Current.Enable = true;
                ConfigurationHelper<SendRetryConfiguration>.Current.Enable = true;
            }

            Assert.Contains(LocalizationManager.Get("Please enable Reboot Plugin."), reboot.Console.Text);
            // The private timer field is read by reflection; null means Start set up no periodic
            // runs.
            Assert.Null(Field(reboot, "timer"));
            Assert.Contains(LocalizationManager.Get("Please enable SendRetry Plugin."), sendRetry.Console.Text);
            Assert.Null(Field(sendRetry, "timer"));
        }

        [Fact]
        public void SchedulerRunsThePerDayTasksOnceSendsTheBatchAfterAJobTimeAndItsMenuStopsStartsAndFlushes()
        {
            // The scheduler type is loaded by name from its assembly and created even through a
            // non-public constructor (the true argument). It is then used only through
            // IDaemonPlugin and IMenuable.
            var type = Type.GetType("RendaDex.Media.Server.DeamonPlugin.Scheduler.DeamonSchedulerPlugin, RendaDex.Media.Server.DeamonPlugin.Scheduler");
            var plugin = (IDaemonPlugin)Activator.CreateInstance(type, true);
            plugin.PluginCore = fixture.PluginCore;
            // The console's window is made on this thread, as the server makes it on its window's
            // thread, so that the plug-in's threads hand their lines to this one.
            var handle = plugin.Console.Handle;
            // As the assertions below show, the first item toggles stop and start and the second
            // clears the console.
            var menu = ((IMenuable)plugin).Menu.DropDownItems;
            // The fixture serves these as tab-separated task lines. Only the per-day one, id 5, is
            // expected to be executed.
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
                // Four gettasks requests means several one-second passes have run, enough for the
                // batch to have been sent.
                WaitFor(() => fixture.Since(seen, "gettasks").Length >= 4);

                menu[0].PerformClick();
                Assert.Equal(LocalizationManager.Get("Start") + "(&A)", menu[0].Text);
                Assert.Contains("Weekly\tid=6\tperWeek", plugin.Console.Text);
                Assert.Contains(LocalizationManager.Get("execute task") + " Daily\tid=5\tperDay executed Daily", plugin.Console.Text);
                // The actions of all later requests, in order, with execute calls left out.
                var passes = fixture.Web.Requests.Skip(seen).Select(request => request.Parameters["action"]).Where(action => action != "execute");
                // Every pass asks for tasks. The batch request comes with the first pass, not with
                // the second, and again with the third.
                Assert.StartsWith("screenstate_bat gettasks gettasks screenstate_bat gettasks", string.Join(" ", passes));
                // Several passes ran, but the per-day task was executed only once.
                Assert.Equal(new[] { "5" }, fixture.Since(seen, "execute").Select(request => request.Parameters["id"]));
                menu[1].PerformClick();
                Assert.Equal("", plugin.Console.Text);
                seen = fixture.Web.Requests.Length;
                // 1.5 seconds spans more than one one-second pass, so an empty result shows the
                // stop held.
                Thread.Sleep(1500);
                Assert.Empty(fixture.Since(seen, "gettasks"));

                menu[0].PerformClick();
                Assert.Equal(LocalizationManager.Get("Stop") + "(&A)", menu[0].Text);
                // After the restart, the scheduler polls for tasks again.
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
