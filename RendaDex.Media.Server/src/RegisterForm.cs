/*
 * Registration dialog that shows the message passed in by its caller. It offers a machine-code
 * export and a registration-code import. The import closes with DialogResult Retry on success,
 * which ValidationPlugin treats as the signal to keep the server running. A failed import stops
 * the service, deletes register files and closes the main form.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RendaDex.Media.Common;
using RendaDex.Media.Constant;
using RendaDex.Media.Validate;
using RendaDex.Media.Model;
using RendaDex.Media.Client.Net;
using RendaDex.Media.Localization;
using RendaDex.Media.Server.Common;
using RendaDex.Media.Server.PluginManager.PluginDefine;

namespace RendaDex.Media.Server
{
    public partial class RegisterForm : Form
    {
        public EventHandler ImportRegCode;
        MainForm mainForm;
        private string showMessage = string.Empty;

        public RegisterForm()
        {
            InitializeComponent();
        }

        public RegisterForm(MainForm form, string message)
        {
            InitializeComponent();

            // This static setting disables cross-thread call checks for every control in the
            // process, not only for this form.
            Form.CheckForIllegalCrossThreadCalls = false;
            this.mainForm = form;
            this.showMessage = message;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                var saveForm = new SaveFileDialog();
                saveForm.FileName = "mediaServer";
                saveForm.SupportMultiDottedExtensions = false;
                saveForm.AddExtension = false;
                saveForm.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                var result = saveForm.ShowDialog();
                saveForm.Filter = "|*.mc";
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // The extension is appended here. For example, accepting the default name
                    // writes "mediaServer.mc" containing the signature.
                    File.WriteAllText(saveForm.FileName + ".mc", ServerValidate.Instance().GetSignature(), Encoding.UTF8);
                }
                // OK is also set when the user cancels the save dialog. Because the result is not
                // Retry, the validation loop closes the main form afterwards.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch
            {
                MessageBox.Show(LocalizationManager.Get("ExportFailed"));
            }
            finally
            {
                this.Close();
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // When IsCanRegister returns false, a message is shown and the dialog stays open.
            if (!ServerValidate.Instance().IsCanRegister())
            {
                MessageBox.Show(LocalizationManager.Get("RegisteredNoAgain"));
                return;
            }
            var openForm = new OpenFileDialog();
            openForm.Multiselect = false;
            openForm.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            openForm.Filter = "|*.regcode";
            var result = openForm.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The whole file is read as UTF-8 text and passed to SetSignature.
                var success = ServerValidate.Instance().SetSignature(File.ReadAllText(openForm.FileName, Encoding.UTF8));
                if (success)
                {
                    MainForm.StartService();
                    MessageBox.Show(LocalizationManager.Get("ImportSuccessfuly"));
                    // Retry is the only result that makes ValidationPlugin keep the server
                    // running. The Close call at the end then dismisses the dialog.
                    this.DialogResult = System.Windows.Forms.DialogResult.Retry;
                }
                else
                {
                    // On rejection the service is stopped, register files are deleted, and the
                    // main form is closed as well as this dialog.
                    MainForm.StopService();
                    MessageBox.Show(LocalizationManager.Get("ImportFailed"));
                    MainForm.DeleteRegisterFiles();
                    this.Close();
                    if (mainForm != null)
                    {
                        mainForm.CloseMainFrom();
                    }
                }

            }
            this.Close();
        }

        private void RegisterForm_Load(object sender, EventArgs e)
        {
            btnExport.Text = LocalizationManager.Get("ExportMachineCode") + "...";
            btnImport.Text = LocalizationManager.Get("ImportRegCode") + "...";
            lblMessage.Text = showMessage;
        }
    }
}
