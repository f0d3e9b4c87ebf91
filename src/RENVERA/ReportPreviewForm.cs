using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;

namespace RENVERA
{
    /// <summary>
    /// Shows a report as it will print. Print (or Enter) prints it on printer_name and closes with OK;
    /// Close (or Esc) leaves it unprinted.
    /// </summary>
    internal sealed class ReportPreviewForm : XtraForm
    {
        public string printer_name = string.Empty;
        public XtraReport report;

        public ReportPreviewForm()
        {
            PrintPreviewControl preview = new PrintPreviewControl { Dock = DockStyle.Fill, Zoom = 1 };
            SimpleButton printButton = new SimpleButton { Text = "Хэвлэх", Dock = DockStyle.Bottom };
            SimpleButton closeButton = new SimpleButton { Text = "Хаах", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            printButton.Click += delegate
            {
                report.Print(printer_name);
                DialogResult = DialogResult.OK;
            };
            Load += delegate
            {
                Text = printer_name;
                preview.Document = report.CreatePrintDocument(printer_name);
            };
            Controls.Add(preview);
            Controls.Add(printButton);
            Controls.Add(closeButton);
            AcceptButton = printButton;
            CancelButton = closeButton;
            ClientSize = new Size(480, 640);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
