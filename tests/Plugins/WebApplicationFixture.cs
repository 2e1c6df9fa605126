using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RendaDex.Media.Server.PluginManager.Config;
using RendaDex.Media.Server.PluginManager.Utilities;
using RendaDex.Stubs.WebApplication;
using Xunit;

namespace RendaDex.Tests.Plugins
{
    /// <summary>
    /// Runs the web application stand-in in this process, at the port of the server's settings, for
    /// the tests of its collection (the plug-ins' and the server's, which share the plug-ins'
    /// configurations).
    /// </summary>
    public class WebApplicationFixture : IDisposable
    {
        public const string Name = "Web application";

        public readonly PluginCore PluginCore = new PluginCore { Server = ServerSetting.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerSetting.xml")) };

        public readonly WebApplication Web;

        public WebApplicationFixture()
        {
            Web = new WebApplication(PluginCore.Server.WebPort);
        }

        /// <summary>The requests received since the first <paramref name="skip"/>.</summary>
        public WebApplication.Request[] Since(int skip, string action)
        {
            return Web.Requests.Skip(skip).Where(request => request.Parameters["action"] == action).ToArray();
        }

        /// <summary>Waits for condition, handling meanwhile the lines that other threads hand to a console made on this thread.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            Assert.True(condition(), "timed out");
        }

        public static object Field(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null) return field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>Runs what the plug-in's timer runs, as its thread-pool thread would.</summary>
        public static void RunTimer(object plugin)
        {
            var timer = (System.Threading.Timer)Field(plugin, "timer");
            ((TimerCallback)Field(timer, "callback"))(null);
        }

        public void Dispose()
        {
            Web.Dispose();
        }
    }

    [CollectionDefinition(WebApplicationFixture.Name)]
    public class WebApplicationCollection : ICollectionFixture<WebApplicationFixture>
    {
    }
}
