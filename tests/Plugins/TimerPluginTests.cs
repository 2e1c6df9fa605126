using System;
using System.IO;
using System.Linq;
using Media.Server.DeamonPlugin.Reboot;
using Media.Server.DeamonPlugin.SendRetry;
using RendaDex.Media.Localization;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server.PluginManager.Config;
using RendaDex.Media.Server.PluginManager.Utilities;
using Xunit;
using static RendaDex.Tests.Plugins.WebApplicationFixture;

namespace RendaDex.Tests.Plugins
{
    /// <summary>
    /// The reboot and send-retry plug-ins, started directly; each run is the one their timer makes.
    /// </summary>
    [Collection(WebApplicationFixture.Name)]
    public class TimerPluginTests
    {
        private readonly WebApplicationFixture fixture;

        public TimerPluginTests(WebApplicationFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RebootAsksForItsWindowAndSavesLastRunTimeOnlyAfterTheRequestSucceeds()
        {
            var configuration = ConfigurationHelper<RebootConfiguration>.Current;
            var last = DateTime.Now.AddMinutes(-3);
            configuration.LastRunTime = last.ToString("yyyy-MM-dd HH:mm:ss");
            var plugin = new DeamonRebootPlugin { PluginCore = fixture.PluginCore };
            plugin.Start();
            int seen = fixture.Web.Requests.Length;
            var minute = DateTime.Now.ToString("yyyy-MM-dd HH:mm:00");

            RunTimer(plugin);

            var request = fixture.Since(seen, "reboot").Single();
            Assert.Equal(last.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:00"), request.Parameters["begin"]);
            var end = request.Parameters["end"];
            Assert.Contains(end, new[] { minute, DateTime.Now.ToString("yyyy-MM-dd HH:mm:00") });
            Assert.Equal(end, configuration.LastRunTime);
            Assert.Contains(end, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RebootConfiguration.xml")));

            // Nothing listens on the web application's port: the run fails and LastRunTime stays.
            configuration.LastRunTime = last.ToString("yyyy-MM-dd HH:mm:ss");
            plugin.PluginCore = new PluginCore { Server = new ServerSetting { WebProtocol = "http", WebIP4Server = "127.0.0.1", WebPort = 1, WebPage = "/" } };
            RunTimer(plugin);
            plugin.Stop();
            Assert.Equal(last.ToString("yyyy-MM-dd HH:mm:ss"), configuration.LastRunTime);
        }

        [Fact]
        public void SendRetrySendsItsQueryEachRun()
        {
            var plugin = new SendRetryPlugin { PluginCore = fixture.PluginCore };
            plugin.Start();
            int seen = fixture.Web.Requests.Length;

            RunTimer(plugin);
            RunTimer(plugin);
            plugin.Stop();

            var requests = fixture.Since(seen, "sendretry");
            Assert.Equal(2, requests.Length);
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
                ConfigurationHelper<RebootConfiguration>.Current.Enable = true;
                ConfigurationHelper<SendRetryConfiguration>.Current.Enable = true;
            }

            Assert.Contains(LocalizationManager.Get("Please enable Reboot Plugin."), reboot.Console.Text);
            Assert.Null(Field(reboot, "timer"));
            Assert.Contains(LocalizationManager.Get("Please enable SendRetry Plugin."), sendRetry.Console.Text);
            Assert.Null(Field(sendRetry, "timer"));
        }
    }
}
