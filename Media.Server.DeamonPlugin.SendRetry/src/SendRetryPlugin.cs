/*
 * Periodically sends an HTTP GET to the host server's web page as a daemon plugin, and shows its
 * messages in a read-only text box that serves as its console. Start checks the enable flag, then
 * creates or resumes a thread-pool timer whose callback calls Retry. Retry builds the URL from the
 * server settings and the plugin configuration, and it reports request errors to the console. Stop
 * suspends the timer without disposing it, so a later Start can reuse it.
 */
using System;
using System.Threading;
using RendaDex.Media.Constant;
using RendaDex.Media.Localization;
using RendaDex.Media.NetWork;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server.PluginManager;
using RendaDex.Media.Server.PluginManager.Categories;
using RendaDex.Media.Server.PluginManager.PluginDefine;
using RendaDex.Media.Server.PluginManager.Utilities;
using NLog;
using System.Windows.Forms;

namespace Media.Server.DeamonPlugin.SendRetry
{
    public class SendRetryPlugin : IDaemonPlugin
    {
        static ILogger nlog = LogManager.GetCurrentClassLogger();
        private TextBox textBox = new System.Windows.Forms.TextBox();
        /// <summary>
        /// Null until the first enabled Start, then kept and reused by every later Start and Stop.
        /// </summary>
        private System.Threading.Timer timer;

        #region Constructor

        public SendRetryPlugin()
        {
            // Multiline and vertical scrolling let appended messages build up as a scrollable log,
            // and ReadOnly keeps the user from editing them.
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        }

        #endregion Constructor

        #region IPlugin Members

        public string Caption
        {
            get { return LocalizationManager.Get("Send Retry"); }
        }

        public string LogPath
        {
            get;
            set;
        }

        public string Name
        {
            get { return "SendRetry"; }
        }

        public System.Windows.Forms.Control Console
        {
            get { return textBox; }
        }

        public PluginCore PluginCore
        {
            get;
            set;
        }

        public void FlushLog()
        {
            textBox.Clear();
        }

        public void Start()
        {
            // When disabled, Start only prints a notice, so any existing timer keeps whatever
            // state it had.
            if (!ConfigurationHelper<SendRetryConfiguration>.Current.Enable)
            {
                this.Output(LocalizationManager.Get("Please enable SendRetry Plugin."));
                return;
            }

            this.Output(LocalizationManager.Get("Send retry the task program has been launched. Scan interval:") + ConfigurationHelper<SendRetryConfiguration>.Current.Interval + LocalizationManager.Get("seconds"));

            if (timer == null)
            {
                // On first creation the first scan waits 300000 ms, which is five minutes. After
                // that it repeats every Interval seconds converted to milliseconds, so an Interval
                // of 30 gives 30000 ms.
                timer = new System.Threading.Timer(new TimerCallback(this.StartInner), null, 300000, ConfigurationHelper<SendRetryConfiguration>.Current.Interval * 1000);
            }
            else
            {
                // Resuming after Stop fires at once with due time 0 and applies the current
                // Interval.
                timer.Change(0, ConfigurationHelper<SendRetryConfiguration>.Current.Interval * 1000);
            }
        }

        public void Stop()
        {
            this.Output(LocalizationManager.Get("Stopping..."));
            // An Infinite due time halts further callbacks but keeps the timer object for Start to
            // reactivate.
            if (timer != null)
                timer.Change(Timeout.Infinite, ConfigurationHelper<SendRetryConfiguration>.Current.Interval * 1000);
        }

        #endregion IPlugin Members

        #region Private Methods

        private void Output(string message)
        {
            textBox.SafeAppendLogLine(message, 100);
        }

        private string Retry()
        {
            string result = string.Empty;

            // The time parameter carries the configured scan interval in seconds, not a clock
            // time.
            string uri = string.Format("{0}://{1}:{2}{3}?{4}&time={5}", this.PluginCore.Server.WebProtocol,
                                                                        this.PluginCore.Server.WebIP4Server,
                                                                        this.PluginCore.Server.WebPort,
                                                                        this.PluginCore.Server.WebPage,
                                                                        ConfigurationHelper<SendRetryConfiguration>.Current.QueryString,
                                                                        ConfigurationHelper<SendRetryConfiguration>.Current.Interval);

            try
            {
                // On failure result stays empty and only the exception message reaches the
                // console, so the error does not leave the timer callback.
                result = new HttpClient().Get(uri).ResponseText;
            }
            catch (Exception ex)
            {
                this.Output(ex.Message);
            }

            return result;
        }

        private void StartInner(object state)
        {
            // Runs on a thread-pool thread and ignores the response text. A request slower than
            // the period can overlap the next one.
            this.Retry();
        }

        #endregion Private Methods
    }
}
