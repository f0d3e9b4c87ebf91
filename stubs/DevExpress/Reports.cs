// Stand-in for the DevExpress suite (which no registry here serves): XtraReport as a base class whose
// subclass draws its own pages; printing and preview go through System.Drawing.Printing.
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DevExpress.XtraReports.UI
{
    public class XRControl : Component
    {
        public bool IsDisposed { get; private set; }

        protected override void Dispose(bool disposing)
        {
            IsDisposed = true;
            base.Dispose(disposing);
        }
    }

    // A report: page settings plus the page-drawing hooks a subclass overrides (OnBeginPrint, OnPrintPage).
    public class XtraReport : XRControl
    {
        public XtraReport()
        {
            Margins = new Margins(100, 100, 100, 100);
            PaperKind = PaperKind.Letter;
        }

        // In hundredths of an inch, as System.Drawing.Printing counts.
        public Margins Margins { get; set; }
        public PaperKind PaperKind { get; set; }

        // Used when PaperKind is Custom, in hundredths of an inch.
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;

        // Called before the first page, so a report can start its rows from the top again.
        protected virtual void OnBeginPrint(PrintEventArgs e)
        {
        }

        // Called for each page; set e.HasMorePages to go on to another one.
        protected virtual void OnPrintPage(PrintPageEventArgs e)
        {
        }

        // A PrintDocument that prints this report on the named printer (the default one when empty).
        public PrintDocument CreatePrintDocument(string printerName)
        {
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = GetType().Name;
            if (!string.IsNullOrEmpty(printerName))
                doc.PrinterSettings.PrinterName = printerName;
            PageSettings page = doc.DefaultPageSettings;
            page.Margins = new Margins(Margins.Left, Margins.Right, Margins.Top, Margins.Bottom);
            if (PaperKind == PaperKind.Custom)
                page.PaperSize = new PaperSize("Custom", PageWidth, PageHeight);
            else
            {
                foreach (PaperSize size in doc.PrinterSettings.PaperSizes)
                {
                    if (size.Kind == PaperKind)
                    {
                        page.PaperSize = size;
                        break;
                    }
                }
            }
            doc.BeginPrint += delegate(object s, PrintEventArgs e) { OnBeginPrint(e); };
            doc.PrintPage += delegate(object s, PrintPageEventArgs e) { OnPrintPage(e); };
            return doc;
        }

        // True while Print runs: the pages go to the printer, not to a preview (Mono's preview
        // reports no PrintToPreview action).
        protected bool IsPrinting { get; private set; }

        // Prints straight to the named printer, with no dialog.
        public void Print(string printerName)
        {
            using (PrintDocument doc = CreatePrintDocument(printerName))
            {
                doc.PrintController = new StandardPrintController();
                IsPrinting = true;
                try
                {
                    doc.Print();
                }
                finally
                {
                    IsPrinting = false;
                }
            }
        }

        public void Print()
        {
            Print(null);
        }

        public void ShowPreview()
        {
            PrintPreviewDialog dialog = new PrintPreviewDialog();
            dialog.Document = CreatePrintDocument(null);
            dialog.FormClosed += delegate
            {
                dialog.Document.Dispose();
                dialog.Dispose();
            };
            dialog.Show();
        }

        public DialogResult ShowPreviewDialog()
        {
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            using (PrintDocument doc = CreatePrintDocument(null))
            {
                dialog.Document = doc;
                return dialog.ShowDialog();
            }
        }
    }
}
