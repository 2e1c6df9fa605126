/*
 * Sends a periodic HTTP GET to the host server's web page, passing a minute-aligned begin/end time
 * window. A System.Threading.Timer drives StartInner, which calls Reboot on each tick. After each
 * successful request, the window end is saved as LastRunTime, and the next tick's window is built
 * from it. Status and errors are written to a read-only text box that the host shows through
 * Console.
 */
using System;
using System.Windows.Forms;
using RendaDex.Media.Constant;
using RendaDex.Media.Localization;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server.PluginManager;
using RendaDex.Media.Server.PluginManager.Categories;
using RendaDex.Media.Server.PluginManager.PluginDefine;
using RendaDex.Media.Server.PluginManager.Utilities;
using NLog;

namespace Media.Server.DeamonPlugin.Reboot
{
    public class DeamonRebootPlugin : IDaemonPlugin
    {
        private System.Threading.Timer timer;
        static ILogger nlog = LogManager.GetCurrentClassLogger();
        private TextBox textBox = new TextBox();

        public DeamonRebootPlugin()
        {
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Vertical;
        }

        public string Caption { get { return LocalizationManager.Get("Reboot"); } }

        public string LogPath { get; set; }

        public string Name { get { return "Reboot"; } }

        public Control Console { get { return textBox; } }

        public PluginCore PluginCore { get; set; }

        public void FlushLog()
        {
            this.textBox.Clear();
        }

        public void Start()
        {
            // Start logs this message and returns when disabled, and leaves any existing timer
            // untouched.
            if (!ConfigurationHelper<RebootConfiguration>.Current.Enable)
            {
                Output(LocalizationManager.Get("Please enable Reboot Plugin."));
                return;
            }
            Output(LocalizationManager.Get("Timing reboot has been launched. Scan interval:") + ConfigurationHelper<RebootConfiguration>.Current.Interval + LocalizationManager.Get("seconds"));
            // The first Start waits five minutes before the first tick. A later Start reuses the
            // timer and fires it at once.
            if (timer == null)
                timer = new System.Threading.Timer(new System.Threading.TimerCallback(StartInner), null, 5 * 60 * 1000, ConfigurationHelper<RebootConfiguration>.Current.Interval * 1000); //default delay 5 min
            else
                timer.Change(0, ConfigurationHelper<RebootConfiguration>.Current.Interval * 1000);
        }

        public void Stop()
        {
            Output(LocalizationManager.Get("Stopping..."));
            if (timer != null)
                timer.Change(System.Threading.Timeout.Infinite, ConfigurationHelper<RebootConfiguration>.Current.Interval * 1000);
        }

        private void Output(string message)
        {
            this.textBox.SafeAppendLogLine(message, 100);
        }

        private string Reboot()
        {
            string result = string.Empty;
            DateTime beginTime;
            // If LastRunTime is missing or unparsable, beginTime stays DateTime.MinValue, which the
            // check below always treats as too old.
            DateTime.TryParse(ConfigurationHelper<RebootConfiguration>.Current.LastRunTime, out beginTime);
            DateTime endTime = DateTime.Now;
            // A saved time older than two intervals is discarded. For example, with Interval 300
            // and LastRunTime 20 minutes ago, 1200 s exceeds 600 s, so the window starts 300 s
            // before now.
            if (beginTime.AddSeconds(2 * ConfigurationHelper<RebootConfiguration>.Current.Interval) < endTime)
            {
                //暂时不支持手动设置日期，只能往回偏移到上次自动执行的开始时间
                beginTime = endTime.AddSeconds(-ConfigurationHelper<RebootConfiguration>.Current.Interval);
            }

            // Moves to the next whole minute even when already aligned: 10:04:37 and 10:04:00 both
            // become 10:05:00.
            beginTime = beginTime.AddMinutes(1).AddSeconds(-beginTime.Second); //往后取整1分钟
            // Drops seconds, e.g. 10:12:19 becomes 10:12:00, so the window is at most the current
            // minute.
            endTime = endTime.AddSeconds(-endTime.Second);//截取到分钟
            var begin = beginTime.ToString("yyyy-MM-dd HH:mm:ss");
            var end = endTime.ToString("yyyy-MM-dd HH:mm:ss");
            this.Output("Running begin=" + begin + " end=" + end);
            string strURL = "{0}://{1}:{2}{3}?{4}&time={5}";
            strURL = string.Format(strURL, PluginCore.Server.WebProtocol, PluginCore.Server.WebIP4Server, PluginCore.Server.WebPort, PluginCore.Server.WebPage, ConfigurationHelper<RebootConfiguration>.Current.QueryString + "&begin=" + begin + "&end=" + end, ConfigurationHelper<RebootConfiguration>.Current.Interval);
            try
            {
                result = new RendaDex.Media.NetWork.HttpClient().Get(strURL).ResponseText;
                // Saving end only after a successful GET keeps a failed tick's window start for
                // the next tick, unless that start becomes too old.
                ConfigurationHelper<RebootConfiguration>.Current.LastRunTime = end;
                ConfigurationHelper<RebootConfiguration>.Current.Save();
            }
            catch (Exception err)
            {
                Output(err.Message);
            }
            return result;
        }

        private void StartInner(object state)
        {
            Reboot();
        }
    }
}
