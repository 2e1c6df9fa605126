using System;
using System.Linq;
using System.Windows.Forms;

namespace RendaDex.Media.Server.PluginManager.Utilities
{
    public static class TextBoxExtension
    {
        /// <summary>
        /// Appends a time-stamped line from any thread, keeping only the last maxLines lines. A
        /// line for a text box whose window is gone is dropped.
        /// </summary>
        public static void SafeAppendLogLine(this TextBox textBox, string message, int maxLines)
        {
            if (textBox.InvokeRequired)
            {
                if (textBox.IsHandleCreated)
                {
                    textBox.BeginInvoke(new CB(() => textBox.SafeAppendLogLine(message, maxLines)));
                }
                return;
            }
            var lines = textBox.Lines.Where(line => line.Length > 0).ToList();
            lines.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message);
            textBox.Lines = lines.Skip(Math.Max(0, lines.Count - maxLines)).ToArray();
            textBox.SelectionStart = textBox.TextLength;
            textBox.ScrollToCaret();
        }
    }
}
