using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PluginInterface;

namespace RENVERA
{
    /// <summary>
    /// The update window: lists the queued update packages (ActivationItems.Items); Start downloads, unpacks and
    /// lists them (MainForm.ApplyDownloadedUpdates), at once when autoStart is set.
    /// </summary>
    internal sealed class UpdateForm : FormPlugin
    {
        public bool autoStart;
        readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

        public UpdateForm()
        {
            SimpleButton startButton = new SimpleButton { Text = "Эхлүүлэх", Dock = DockStyle.Bottom };
            startButton.Click += delegate { RunUpdates(); };
            Shown += delegate
            {
                foreach (LookupItem update in ActivationItems.Items)
                {
                    list.Items.Add(update.GetNumber() + "  " + update.GetTitle() + "  " + update.GetDescription());
                }
                if (autoStart)
                {
                    RunUpdates();
                }
            };
            Controls.Add(list);
            Controls.Add(startButton);
            ClientSize = new Size(480, 320);
            StartPosition = FormStartPosition.CenterParent;
        }

        // Applies the queue through the main window's own ApplyDownloadedUpdates (download, unpack, list),
        // and shows its result; an auto-started run that succeeds closes the window.
        void RunUpdates()
        {
            foreach (Form form in Application.OpenForms)
            {
                MainForm main = form as MainForm;
                if (main != null)
                {
                    FormPlugin.Common_Output result = main.ApplyDownloadedUpdates();
                    list.Items.Add(result.is_succeeded ? "OK" : result.msg);
                    if (result.is_succeeded && autoStart)
                    {
                        Close();
                    }
                    return;
                }
            }
        }
    }
}
