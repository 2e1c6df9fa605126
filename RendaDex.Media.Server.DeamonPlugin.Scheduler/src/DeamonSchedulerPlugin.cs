/*
 * Runs a scheduler for a server plugin host, shown as a menu item and a text-box console. Start
 * launches a background loop, RoutineEx, which wakes every ScanInterval seconds. On each wake it
 * first checks the configured times of day and, when one has just passed, sends a single GET to
 * the screenstate_bat URL. It then fetches a task list from the web service, echoes every line to
 * the console, and passes the lines tagged "perDay" to a worker thread, which executes each task
 * and then sleeps a day. Stop aborts the loop and every worker in subThreads, and IsRunning keeps
 * the menu text in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RendaDex.Media.Server.PluginManager;
using RendaDex.Media.Server.PluginManager.Categories;
using RendaDex.Media.Server.PluginManager.PluginDefine;
using System.Threading;
using RendaDex.Media.NetWork;
using RendaDex.Media.Serialization;
using RendaDex.Media.Localization;
using RendaDex.Media.Constant;
using NLog;
using RendaDex.Media.Server.PluginManager.Utilities;

namespace RendaDex.Media.Server.DeamonPlugin.Scheduler
{
    /// <summary>
    /// Daemon plugin that calls the terminal-status batch at the configured times and runs the
    /// "perDay" tasks it gets from the web service once a day.
    /// </summary>
    class DeamonSchedulerPlugin : IDaemonPlugin, IMenuable
    {
        static Logger nlog = LogManager.GetCurrentClassLogger();

        #region IPlugin 成员
        private PluginCore pluginCore;
        public PluginCore PluginCore
        {
            get { return pluginCore; }
            set { pluginCore = value; }
        }


        private string logPath;
        private Thread thread;

        #endregion

        #region ILogable 成员

        /// <summary>
        /// Console shown by the host through the Console property; Output and both flush paths act
        /// on this control.
        /// </summary>
        private TextBox textBox = new TextBox();
        /// <summary>
        /// Worker threads running Routine, added by RoutineEx and aborted and cleared by Stop;
        /// RoutineEx also reads this list to decide whether a new worker may start.
        /// </summary>
        private List<Thread> subThreads = new List<Thread>();

        public DeamonSchedulerPlugin()
        {
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Vertical;

            // menuControl is created here before anything can set IsRunning, whose setter writes
            // to it.
            menuMain = new ToolStripMenuItem();
            menuMain.Text = this.Caption + "(&B)";

            menuControl = new ToolStripMenuItem();
            menuControl.Text = LocalizationManager.Get("Stop") + "(&A)";
            menuControl.Click += new EventHandler(menuControl_Click);
            menuMain.DropDownItems.Add(menuControl);

            menuFlushLog = new ToolStripMenuItem();
            menuFlushLog.Text = LocalizationManager.Get("FlushLog") + "(&F)";
            menuFlushLog.Click += new EventHandler(menuFlushLog_Click);
            menuMain.DropDownItems.Add(menuFlushLog);
        }

        public void Start()
        {
            // Restarting first aborts any running loop and workers without logging, so two loops
            // never run at once.
            this.Stop(false);

            Output(LocalizationManager.Get("start scheduler"));

            this.thread = new Thread(new ThreadStart(RoutineEx));
            this.thread.IsBackground = true;
            this.thread.Start();

            this.IsRunning = true;
        }

        public void Stop()
        {
            this.Stop(true);
        }

        /// <summary>
        /// Thread.Abort raises ThreadAbortException inside the target thread, where RoutineEx
        /// catches it and leaves its loop.
        /// </summary>
        private void Stop(bool withLog)
        {
            if (withLog)
            {
                Output(LocalizationManager.Get("stop scheduler"));
            }

            if (thread != null)
            {
                try
                {
                    thread.Abort();
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    NTrace.LogAppError("Server", ex);
                    Output(ex.ToString());
                }
                thread = null;
            }

            this.IsRunning = false;

            // Workers that have already ended are aborted as well; the list is then emptied so the
            // next Start begins with no workers.
            foreach (Thread item in subThreads)
            {
                try
                {
                    item.Abort();
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    NTrace.LogAppError("Server", ex);
                    Output(ex.ToString());
                }
            }
            subThreads.Clear();
        }

        public string Name
        {
            get { return LocalizationManager.Get("Scheduler"); }
        }

        public string LogPath
        {
            get
            {
                return this.logPath;
            }
            set
            {
                this.logPath = value;
            }
        }

        public void FlushLog()
        {
            textBox.Clear();
        }

        #endregion

        #region IMenuable 成员

        private ToolStripMenuItem menuMain = null;
        private ToolStripMenuItem menuControl;
        private ToolStripMenuItem menuFlushLog = null;

        /// <summary>
        /// 控制插件官容器
        /// </summary>
        public ToolStripMenuItem Menu
        {
            get { return menuMain; }
        }

        /// <summary>
        /// One menu item toggles between the two states, and its caption follows IsRunning.
        /// </summary>
        private void menuControl_Click(object sender, EventArgs e)
        {
            if (this.IsRunning)
            {
                Stop();
            }
            else
            {
                Start();
            }
        }

        private void menuFlushLog_Click(object sender, EventArgs e)
        {
            textBox.Clear();
        }

        #endregion

        #region IOutputable 成员

        public Control Console
        {
            get { return textBox; }
        }

        public string Caption
        {
            get { return LocalizationManager.Get("Scheduler"); }
        }

        /// <summary>
        /// 指示插件是否正在运行
        /// </summary>
        private bool isRunning;
        public bool IsRunning
        {
            get { return isRunning; }
            set
            {
                this.isRunning = value;
                // For example, setting true shows "Stop(&A)" and setting false shows "Start(&A)".
                menuControl.Text = LocalizationManager.GetIf(value, "Stop", "Start") + "(&A)";
            }
        }
        #endregion

        /// <summary>
        /// 输出
        /// </summary>
        /// <param name="message"></param>
        private void Output(string message)
        {
            // Every message from the loop and the workers reaches the console through this single
            // call.
            textBox.SafeAppendLogLine(message, 100);
        }

        /// <summary>
        /// 获取任务信息
        /// </summary>
        /// <returns></returns>
        private string GetTaskData()
        {
            string taskData = string.Empty;
            string url = string.Format("{0}://{1}:{2}{3}?{4}",
                pluginCore.Server.WebProtocol,
                pluginCore.Server.WebIP4Server,
                pluginCore.Server.WebPort,
                pluginCore.Server.WebPage,
                "responderId=scheduler&action=gettasks");
            try
            {
                taskData = new HttpClient().Get(url).ResponseText;
            }
            catch (Exception err)
            {
                NTrace.LogAppError("Server", err);
                Output(err.ToString());
            }
            // A failed request logs the error and returns the empty string, so RoutineEx skips the
            // rest of that pass.
            return taskData;
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private string ExcuteTask(string task)
        {
            // Errors are logged and reported by message only, and the caller then receives the
            // empty string.
            string result = string.Empty;

            string[] parts = task.Split('\t');
            if (parts == null && parts.Length < 2) return string.Empty;

            // The second tab-separated field is appended as the query tail. For example,
            // "A\tid=7\tperDay" adds "&id=7" after action=execute.
            string url = string.Format("{0}://{1}:{2}{3}?responderId=scheduler&action=execute&{4}",
                pluginCore.Server.WebProtocol,
                pluginCore.Server.WebIP4Server,
                pluginCore.Server.WebPort,
                pluginCore.Server.WebPage,
                parts[1]);
            try
            {
                result = new HttpClient().Get(url).ResponseText;
            }
            catch (Exception err)
            {
                NTrace.LogAppError("Server", err);
                Output(err.Message);
            }
            return result;
        }

        /// <summary>
        /// 过滤数据
        /// </summary>
        /// <param name="sources"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<string> Filter(string[] sources, string type)
        {
            // The tag must be a whole final field. For example, "perDay" becomes "\tperDay", so
            // "x\tid=1\tperDay" matches but "x\tid=1\tnotperDay" does not.
            type = '\t' + type;
            List<string> results = new List<string>();
            foreach (string s in sources)
            {
                if (s.EndsWith(type))
                {
                    results.Add(s);
                }
            }
            return results;
        }

        /// <summary>
        /// Carries the tasks for a worker and the number of seconds it sleeps after running them.
        /// </summary>
        private class SchedulerModel
        {
            public List<string> Tasks { get; set; }
            public int Interval { get; set; }
        }

        /// <summary>
        /// The flag is static and shared by every instance, and it makes the pass after a firing
        /// skip the time check.
        /// </summary>
        private static bool screenBatchFired = false;
        private static string Url_Screen = string.Empty;

        /// <summary>
        /// 例行任务
        /// </summary>
        private void RoutineEx()
        {
            // Rebuilt on each start of the loop from the current server settings.
            Url_Screen = string.Format("{0}://{1}:{2}{3}?{4}",
    pluginCore.Server.WebProtocol,
    pluginCore.Server.WebIP4Server,
    pluginCore.Server.WebPort,
    pluginCore.Server.WebPage,
    "responderId=PlayerResponder&action=screenstate_bat");

            // Job times are parsed once per loop start, while ScanInterval is read again on every
            // pass.
            List<string> jobTimes = ConfigurationHelper<SchedulerConfiguration>.Current.Jobs;
            List<TimeSpan> timeSpans = new List<TimeSpan>();
            foreach (string item in jobTimes)
            {
                timeSpans.Add(TimeSpan.Parse(item));
            }

            while (true)
            {
                try
                {
                    Thread.Sleep(ConfigurationHelper<SchedulerConfiguration>.Current.ScanInterval * 1000);

                    if (screenBatchFired)
                    {
                        screenBatchFired = false;
                    }
                    else
                    {
                        #region 定时任务
                        double minutes = 0;
                        foreach (TimeSpan ts in timeSpans)
                        {
                            // Counts the minutes since a job time today. For example, a job at
                            // 08:30 and a current time of 08:30:40 give 510.67 − 510 = 0.67, which
                            // falls inside (0, 1] and fires. At exactly 08:30:00 the result is 0
                            // and the job does not fire.
                            minutes = DateTime.Now.TimeOfDay.TotalMinutes - ts.TotalMinutes;
                            if (minutes > 0 && minutes <= 1)
                            {
                                // Setting the flag makes the next pass skip this check, so one job
                                // time is not fired on two scans in a row.
                                screenBatchFired = true;
                                Output(string.Format("批量获取终端信息({0})...", ts));

                                // The response is not read. If the request throws, the outer catch
                                // logs the error and the pass ends before tasks are fetched.
                                new HttpClient().Get(Url_Screen);

                                Output(string.Format("批量获取终端信息({0})计划已启动异步执行。", ts));
                                // At most one job time fires per pass.
                                break;
                            }
                        }
                        #endregion
                    }
                    string taskData = this.GetTaskData();

                    if (string.IsNullOrEmpty(taskData)) continue;

                    // Lines are split on '\n' only, so any trailing '\r' stays on the line, and
                    // such a line no longer ends with the tag.
                    string[] streams = taskData.Split('\n');
                    foreach (string s in streams)
                    {                        
                        Output(s);
                    }

                    List<string> taskPerDay = this.Filter(streams, "perDay");
                    // A pass starts a thread for the perDay tasks only when the last one has
                    // ended, a day after it ran them; it is kept in subThreads so Stop can abort
                    // it, and as a background thread it does not hold the process open.
                    subThreads.RemoveAll(t => !t.IsAlive);
                    if (subThreads.Count > 0) continue;
                    Thread subThread = new Thread(new ParameterizedThreadStart(Routine));
                    subThread.IsBackground = true;
                    subThreads.Add(subThread);
                    // Interval is in seconds: 24 × 60 × 60 = 86400, which is one day.
                    subThread.Start(new SchedulerModel() { Tasks = taskPerDay, Interval = 24 * 60 * 60});
                }
                catch (ThreadAbortException)
                {
                    // Stop's abort lands here and ends the loop. Any other exception is logged and
                    // the next pass starts.
                    break;
                }
                catch (Exception err)
                {
                    NTrace.LogAppError("Server", err);
                    Output(LocalizationManager.Get("Exception in scheduler:") + err.Message);
                    continue;
                }
            }
        }

        private void Routine(object obj)
        {
            try
            {
                SchedulerModel model = obj as SchedulerModel;
                // With no perDay tasks the worker returns at once, so the next pass may start a
                // new worker.
                if (model == null || model.Tasks.Count <= 0) return;
                foreach (string item in model.Tasks)
                {
                    try
                    {
                        // Each task is run and logged separately, so one failing task does not
                        // stop the rest.
                        string ret = this.ExcuteTask(item);
                        Output(string.Format("{0} {1} {2} ", LocalizationManager.Get("execute task"), item, ret));
                    }
                    catch (Exception err)
                    {
                        NTrace.LogAppError("Server", err);
                    }
                }

                // Sleeping keeps the thread alive, and while it is alive RoutineEx starts no new
                // worker.
                Thread.Sleep(model.Interval * 1000);
            }
            catch (Exception err)
            {
                NTrace.LogAppError("Server", err);
                Output(LocalizationManager.Get("Exception in Scheduler:") + err.Message);
            }
        }
    }
}
