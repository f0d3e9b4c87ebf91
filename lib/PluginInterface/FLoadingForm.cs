// PluginInterface.FLoadingForm: the modal "please wait" window that FormPlugin.ShowLoading shows
// while its work runs on a background thread.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PluginInterface
{
    public class FLoadingForm : Form
    {
        public delegate void TheProcess();

        public delegate void TheActionIfSucceed();

        // The exception the work ended with, or null.
        public Exception error;

        private readonly TheProcess process;
        private readonly BackgroundWorker worker = new BackgroundWorker();

        public FLoadingForm(TheProcess process, string caption)
        {
            this.process = process;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 80);
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = caption;
            Controls.Add(label);
            // Closed on the form's own thread, not from RunWorkerCompleted: Mono posts that to the thread
            // that first made a WinForms sync context, which (with several UI threads) may be gone.
            worker.DoWork += delegate
            {
                try
                {
                    this.process();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                BeginInvoke((MethodInvoker)Close);
            };
            Shown += delegate { worker.RunWorkerAsync(); };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                worker.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
