/*
 * Runs a background loop that checks licensing every 300 seconds and writes the results to a
 * read-only TextBox exposed as Console. Each pass asks DogChecker.Valid first, and only on a
 * nonzero code falls back to the ServerValidate registration and time checks. If every check
 * fails, the loop stops the service on the UI thread and shows a RegisterForm. The main form is
 * closed unless that dialog returns Retry. Start stops any existing thread before it creates a new
 * one.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using Microsoft.Win32;

using RendaDex.Media.Common;
using RendaDex.Media.Constant;
using RendaDex.Media.Model;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server.PluginManager;
using RendaDex.Media.Server.PluginManager.Categories;
using RendaDex.Media.Server.PluginManager.Config;
using RendaDex.Media.Server.PluginManager.Utilities;
using RendaDex.Media.Validate;
using RendaDex.Media.Localization;
using RendaDex.Media.Server.PluginManager.PluginDefine;

namespace RendaDex.Media.Server.InnerPlugins
{
    class ValidationPlugin : IDaemonPlugin, IPlugin, ILogable, IOutputable
    {
        /// <summary>
        /// Makes the console multiline, read-only and vertically scrollable, so Output can append
        /// log lines that users can read but not edit.
        /// </summary>
        public ValidationPlugin()
        {
            _textBox.Multiline = true;
            _textBox.ReadOnly = true;
            _textBox.ScrollBars = ScrollBars.Vertical;
        }

        /// <summary>
        /// Seconds between validation passes. Routine sleeps vInterval * 1000 milliseconds (300 s)
        /// and passes the same value to ValidateTime.
        /// </summary>
        private const int vInterval = 300;

        private Thread _thread;

        public PluginCore PluginCore
        {
            get;
            set;
        }

        public string Name
        {
            get { return "Validation"; }
        }

        /// <summary>
        /// Stop(false) aborts any running loop without logging a stop message, so repeated Start
        /// calls leave a single worker. The thread is a background thread, so it does not keep the
        /// process alive when the application exits.
        /// </summary>
        public void Start()
        {
            this.Stop(false);
            this.Output(LocalizationManager.Get("PluginValidationStart"));

            this._thread = new Thread(Routine);
            this._thread.IsBackground = true;
            this._thread.Start();
        }

        public void Stop()
        {
            this.Stop(true);
        }

        /// <summary>
        /// Exceptions from Abort are swallowed, and the field is cleared either way, so a later
        /// Start always creates a fresh thread.
        /// </summary>
        private void Stop(bool withLog)
        {
            if (withLog)
            {
                this.Output(LocalizationManager.Get("PluginValidationStop"));
            }

            if (_thread != null)
            {
                try
                {
                    _thread.Abort();
                }
                catch
                {
                }

                _thread = null;
            }
        }

        private string _logPath;

        public string LogPath
        {
            get { return _logPath; }
            set { _logPath = value; }
        }

        public void FlushLog()
        {
            _textBox.Clear();
        }

        TextBox _textBox = new TextBox();
        public Control Console
        {
            get { return _textBox; }
        }

        public string Caption
        {
            get { return LocalizationManager.Get("Validation"); }
        }

        /// <summary>
        /// Called from Start and Stop on the caller's thread and from Routine on the worker thread.
        /// </summary>
        private void Output(string message)
        {
            _textBox.SafeAppendLogLine(message, 100);
        }

        private void Routine()
        {
            while (true)
            {
                try
                {
                    // A code of 0 means the first check passed, and the registration and time
                    // checks are skipped entirely.
                    var stateCode = DogChecker.Valid();

                    // Resource key for the failure dialog's message. It changes to SystemExpire
                    // only when the machine is registered but ValidateTime fails.
                    string failedStr = "PluginValidationFailed";

                    if (stateCode == 0)
                    {
                        this.Output(LocalizationManager.Get("PluginValidationOK"));
                    }

                    if (stateCode != 0)
                    {
                        var isReg = ServerValidate.Instance().ValidateRegister();
                        if (isReg)
                        {
                            this.Output(LocalizationManager.Get("SystemAuthorized"));
                        }
                        else
                        {
                            this.Output(LocalizationManager.Get("SystemUnregistered"));
                        }
                        var minutesLeft = 0;
                        var errorMsg = string.Empty;
                        // ValidateTime fills minutesLeft and errorMsg through ref. If it returns
                        // true, stateCode is reset to 0 so the failure branch below is skipped.
                        var isTimeInInterval = ServerValidate.Instance().ValidateTime(isReg, vInterval, ref minutesLeft, ref errorMsg);
                        if (isTimeInInterval)
                        {
                            stateCode = 0;
                            var str = string.Empty;
                            if (!isReg)
                            {
                                str = LocalizationManager.Get("TrialPeriod") + " ";
                            }
                            // The "hh" format is a 12-hour clock, so this matches in the 12:00
                            // minute at both noon and midnight. Passes run 300 s apart and are not
                            // aligned to the clock, so the remaining-time line can be missed on a
                            // given day.
                            if (DateTime.Now.ToString("hh:mm") == "12:00")
                            {
                                this.Output(str + LocalizationManager.Get("RemainingTime") + " " + minutesLeft);
                            }
                        }
                        else
                        {
                            if (isReg)
                            {
                                failedStr = "SystemExpire";
                            }
                        }
                    }

                    // Invoke runs the dialog on the UI thread and blocks this worker until it
                    // closes, so no further pass starts meanwhile. Retry is set only by a
                    // successful import. Any other result closes the main form.
                    if (stateCode != 0)
                    {
                        // If MainForm is not a MainForm, the cast yields null, the Invoke call
                        // throws, and the catch below logs the error.
                        var mainForm = (this.PluginCore.MainForm as MainForm);
                        mainForm.Invoke(new CB(() =>
                        {
                            MainForm.StopService();
                            using (var rf = new RegisterForm(mainForm, LocalizationManager.Get(failedStr)))
                            {
                                if (rf.ShowDialog(mainForm) != System.Windows.Forms.DialogResult.Retry)
                                {
                                    this.ExtisServer();
                                }
                            }
                        }));
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged with its message, and the loop continues after the
                    // usual sleep.
                    this.Output(string.Format(LocalizationManager.Get("PluginValidationException"), ex.Message));
                }
                Thread.Sleep(vInterval * 1000);
            }
        }

        /// <summary>
        /// Hides and then closes the main form. It does nothing if no main form is set.
        /// </summary>
        private void ExtisServer()
        {
            if (this.PluginCore.MainForm != null)
            {
                this.PluginCore.MainForm.Visible = false;
                this.PluginCore.MainForm.Close();
            }
        }
    }
}
