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
            worker.DoWork += delegate { this.process(); };
            worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                error = e.Error;
                Close();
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
