using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using FOnlineFileStaffs;
using Ionic.Zip;
using PluginInterface;

namespace RENVERA
{
    /// <summary>
    /// The update window: lists the queued update packages (ActivationItems.Items); Start downloads each from
    /// DefaultSettings.UpdateURL and unpacks it into the ads folder, at once when autoStart is set.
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

        void RunUpdates()
        {
            string adsPath = Application.StartupPath + "/p/ads/";
            foreach (LookupItem update in ActivationItems.Items)
            {
                FormPlugin.Common_Output download = webdata.downloadFromWeb(DefaultSettings.UpdateURL, update.GetTitle(), adsPath + update.GetTitle());
                if (download.is_succeeded && update.GetTitle().Length > 4)
                {
                    using (ZipFile zip = ZipFile.Read(adsPath + update.GetTitle()))
                    {
                        zip.ExtractAll(adsPath + update.GetTitle().Substring(0, update.GetTitle().Length - 4), ExtractExistingFileAction.OverwriteSilently);
                    }
                    File.Delete(adsPath + update.GetTitle());
                }
                list.Items.Add(update.GetTitle() + ": " + (download.is_succeeded ? "OK" : download.msg));
            }
        }
    }
}
