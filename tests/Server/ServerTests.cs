/*
 * Runs the real server's main form on its own UI thread and checks plug-in startup, the licence
 * check, machine-code export, refused registration import and installutil setup. RunServer uses a
 * timer on that thread to hand each newly opened form to a test's callback, which reads controls,
 * presses buttons or closes dialogs. The test asserts on what the callback captured once the UI
 * thread has ended. Private fields of the file and message dialogs are read by reflection through
 * the fixture's Field helper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using RendaDex.Media.Localization;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server;
using RendaDex.Media.Server.PluginManager.Config;
using RendaDex.Media.Validate;
using Xunit;
using static RendaDex.Tests.Plugins.WebApplicationFixture;

namespace RendaDex.Tests.Server
{
    /// <summary>
    /// The server as Program.Main runs it, under Xvfb: its dialogs are driven from a timer on
    /// the UI thread, and a run that does not close within a minute fails.
    /// </summary>
    [Collection(RendaDex.Tests.Plugins.WebApplicationFixture.Name)]
    public class ServerTests
    {
        [Fact]
        public void StartGivesEachPluginATabAndStartsItAndShowsTheSchedulersMenu()
        {
            // Filled by the callback on the UI thread and read only after RunServer has joined
            // that thread.
            string[] consoles = null, menus = null;
            RunServer((main, form) =>
            {
                // Only the register dialog is acted on; by the time it opens, the tabs and menu
                // exist.
                if (!(form is RegisterForm)) return;
                var pages = main.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>();
                // Each tab is found by its localized caption, and the text of its first control is
                // taken as that plug-in's console output.
                consoles = new[] { "Validation", "Reboot", "Send Retry", "Scheduler" }
                    .Select(caption => pages.Single(page => page.Text == LocalizationManager.Get(caption)).Controls[0].Text).ToArray();
                menus = main.Controls.OfType<MenuStrip>().Single().Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
                // Closing the dialog also ends the server (the licence test asserts this), which
                // lets RunServer return.
                form.Close();
            });

            Assert.Contains(LocalizationManager.Get("PluginValidationStart"), consoles[0]);
            // The expected line puts the configured interval between two localized pieces. For
            // example, an Interval of 60 gives the prefix, then "60", then the seconds text.
            Assert.Contains(LocalizationManager.Get("Timing reboot has been launched. Scan interval:") + ConfigurationHelper<RebootConfiguration>.Current.Interval + LocalizationManager.Get("seconds"), consoles[1]);
            Assert.Contains(LocalizationManager.Get("Send retry the task program has been launched. Scan interval:") + ConfigurationHelper<SendRetryConfiguration>.Current.Interval + LocalizationManager.Get("seconds"), consoles[2]);
            Assert.Contains(LocalizationManager.Get("start scheduler"), consoles[3]);
            Assert.Contains(LocalizationManager.Get("Scheduler") + "(&B)", menus);
        }

        [Fact]
        public void FailedLicenceCheckStopsTheServiceAndClosingTheDialogClosesTheServer()
        {
            string message = null;
            bool serviceAnswers = true;
            Form owner = null;
            var mainForm = RunServer((main, form) =>
            {
                if (!(form is RegisterForm)) return;
                message = form.Controls.Find("lblMessage", true).Single().Text;
                // Probed while the dialog is still open, so false means the service port was
                // already closed when the check failed.
                serviceAnswers = Answers(ServerSetting.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerSetting.xml")).ListenPort);
                owner = form.Owner;
                form.Close();
            });

            Assert.Equal(LocalizationManager.Get("PluginValidationFailed"), message);
            Assert.False(serviceAnswers);
            // The dialog's owner is the main form, and closing the dialog disposed the main form
            // too.
            Assert.Same(mainForm, owner);
            Assert.True(mainForm.IsDisposed);
        }

        [Fact]
        public void ExportWritesTheMachineCodeToNameMc()
        {
            // Unique base name in the temp folder; the export adds .mc to it.
            var name = Path.Combine(Path.GetTempPath(), "rendadex-" + Guid.NewGuid().ToString("N"));
            var mainForm = RunServer((main, form) =>
            {
                // Export opens a file dialog, which shows up as a form named DialogForm and is
                // answered with the name.
                if (form is RegisterForm) Click(form, "btnExport");
                else if (form.GetType().Name == "DialogForm") ChooseFile(form, name);
            });

            // The file holds exactly the signature that ServerValidate gives in this process.
            Assert.Equal(ServerValidate.Instance().GetSignature(), File.ReadAllText(name + ".mc"));
            Assert.True(mainForm.IsDisposed);
            File.Delete(name + ".mc");
        }

        [Fact]
        public void ImportIsRefusedDeletesTheRegisterFilesAndClosesTheServer()
        {
            var regcode = Path.Combine(Path.GetTempPath(), "rendadex-" + Guid.NewGuid().ToString("N") + ".regcode");
            // Arbitrary content that the import is expected to refuse.
            File.WriteAllText(regcode, "any code");
            // Nothing is registered before the import (a failed run may have left the file).
            File.Delete(ServerValidate.Instance().RegisterFile);
            string message = null;
            var mainForm = RunServer((main, form) =>
            {
                if (form is RegisterForm) Click(form, "btnImport");
                else if (form.GetType().Name == "DialogForm")
                {
                    // A register file is there while the code is chosen.
                    File.WriteAllText(ServerValidate.Instance().RegisterFile, "earlier");
                    ChooseFile(form, regcode);
                }
                else if (form.GetType().Name == "MessageBoxForm")
                {
                    // The message box keeps its text in the private field msgbox_text.
                    message = (string)Field(form, "msgbox_text");
                    form.Close();
                }
            });

            Assert.Equal(LocalizationManager.Get("ImportFailed"), message);
            // The refusal deleted the register file that was written while the dialog was open.
            Assert.False(File.Exists(ServerValidate.Instance().RegisterFile));
            Assert.True(mainForm.IsDisposed);
            File.Delete(regcode);
        }

        [Fact]
        public void InstallutilInstallsAndUninstallsTheServer()
        {
            // Install and uninstall must each exit with 0 and print their after-install or
            // after-uninstall hook name.
            Assert.Contains("OnAfterInstall", InstallUtil(""));
            Assert.Contains("OnAfterUninstall", InstallUtil("/u "));
        }

        private static string InstallUtil(string option)
        {
            // The server as built, not xunit's shadow copy; installutil takes a path starting with
            // "/" for an option, so the name is given from the server's folder.
            var installUtil = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "installutil.exe");
            // The option is either empty or "/u " with a trailing space, followed by the
            // executable name relative to the working directory.
            var start = new ProcessStartInfo("mono", "\"" + installUtil + "\" " + option + "RendaDex.Media.Server.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                // Output is read asynchronously before waiting, so a full pipe cannot stall the
                // child while the test waits for it to exit.
                var output = process.StandardOutput.ReadToEndAsync();
                Assert.True(process.WaitForExit(60000), "installutil did not end");
                Assert.Equal(0, process.ExitCode);
                return output.Result;
            }
        }

        /// <summary>
        /// Runs the main form on its own thread and hands each other form, once, to onForm.
        /// </summary>
        internal static MainForm RunServer(Action<MainForm, Form> onForm)
        {
            // The register dialog's file dialogs open on the desktop folder, as on Windows.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            MainForm mainForm = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                mainForm = new MainForm();
                // The main form is seeded into seen, so only other forms reach onForm. HashSet.Add
                // returns false for forms already handed over, so each form is delivered once.
                var seen = new HashSet<Form> { mainForm };
                // This WinForms timer ticks on this thread's message loop, so onForm runs on the
                // UI thread and may touch controls directly.
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        try
                        {
                            // ToList takes a snapshot first, because callbacks that open or close
                            // forms change OpenForms during the loop.
                            foreach (var form in Application.OpenForms.Cast<Form>().Where(seen.Add).ToList())
                                onForm(mainForm, form);
                        }
                        catch (Exception ex)
                        {
                            // The error is kept and rethrown on the test thread after the join.
                            // The loop keeps running, and a later error replaces an earlier one.
                            error = ex;
                        }
                    };
                    timer.Start();
                    // Blocks until the main form closes; the timer is disposed only after that.
                    Application.Run(mainForm);
                }
            });
            // A background thread cannot keep the test process alive if the server hangs.
            thread.IsBackground = true;
            // WinForms dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            var closed = thread.Join(TimeSpan.FromSeconds(60));
            // Checked before the timeout, so a callback failure is reported even if the server
            // also failed to close.
            if (error != null) throw new Exception("driving the dialogs failed", error);
            Assert.True(closed, "the server did not close");
            return mainForm;
        }

        private static bool Answers(int port)
        {
            try
            {
                // A successful connect means something is listening on the port; the connection is
                // closed at once.
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static void Click(Form form, string buttonName)
        {
            var button = (Button)form.Controls.Find(buttonName, true).Single();
            // The click is queued on the form's message loop instead of running inside the timer
            // tick, so a modal dialog opened by the click does not block the tick handler.
            form.BeginInvoke(new MethodInvoker(button.PerformClick));
        }

        /// <summary>
        /// Types the file name into Mono's file dialog and presses its Open or Save button.
        /// </summary>
        private static void ChooseFile(Form dialogForm, string fileName)
        {
            // The dialog form's owner field holds the file dialog object, whose name box is filled
            // and whose button is pressed.
            var dialog = Field(dialogForm, "owner");
            ((ComboBox)Field(dialog, "fileNameComboBox")).Text = fileName;
            var button = (Button)Field(dialog, "openSaveButton");
            dialogForm.BeginInvoke(new MethodInvoker(button.PerformClick));
        }
    }
}
