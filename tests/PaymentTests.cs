// Payment, saving the sale and printing receipts (issue 6): the main window's pay, print, offline and
// journal jobs through its own keys and dialogs, and the payment window's rules.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PluginInterface;
using Xunit;

namespace Pos.Tests
{
    /// <summary>
    /// Drives payment, sale saving and receipt printing through the real main window and payment
    /// windows, then checks the database, the basket, the stock and the printed text. The static
    /// constructor runs the printer script once, before any test, so that printed pages become PDF
    /// files. Printed waits for a new PDF and returns its text from pdftotext, and PrintPreview
    /// clicks Print on the preview that each print path shows first. Each test builds its own shop
    /// with Shop, which also resets the print and VAT settings, and opens a window with Open or
    /// StartMainForm; Sell fills the basket, and Journal runs the two journal windows and returns
    /// any error their handler throws.
    /// </summary>
    public class PaymentTests
    {
        static PaymentTests()
        {
            // CUPS with the cups-pdf printer as the default one: a printed page lands in ~/PDF.
            Process.Start("bash", Path.Combine(Harness.Root, "scripts/printer.sh")).WaitForExit();
        }

        // The text of the first PDF that cups-pdf writes after since.
        static string Printed(DateTime since)
        {
            // The folder that cups-pdf writes into under HOME; it may not exist until the first
            // page has been printed.
            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Stopwatch watch = Stopwatch.StartNew();
            // Polls for up to 30 seconds and then throws, listing every message seen so far.
            while (watch.ElapsedMilliseconds < 30000)
            {
                if (Directory.Exists(dir))
                {
                    foreach (string pdf in Directory.GetFiles(dir, "*.pdf"))
                    {
                        // Takes only a non-empty file written after since, then pauses half a
                        // second before reading it, because cups-pdf may still be writing.
                        if (File.GetLastWriteTime(pdf) > since && new FileInfo(pdf).Length > 0)
                        {
                            Thread.Sleep(500);
                            // -layout keeps the receipt's columns on their lines, and '-' sends
                            // the text to standard output, which is read to the end before waiting
                            // for exit.
                            ProcessStartInfo info = new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -");
                            info.UseShellExecute = false;
                            info.RedirectStandardOutput = true;
                            using (Process p = Process.Start(info))
                            {
                                string text = p.StandardOutput.ReadToEnd();
                                p.WaitForExit();
                                return text;
                            }
                        }
                    }
                }
                // Message boxes are answered while waiting, so a dialog cannot stop the print from
                // going ahead.
                Harness.AnswerMessages();
                Thread.Sleep(200);
            }
            throw new TimeoutException("nothing printed; messages: " + string.Join(" | ", Harness.Messages));
        }

        // Clicks Print on the next report preview.
        static void PrintPreview()
        {
            Form preview = Harness.WaitForForm(f => f.GetType().Name == "ReportPreviewForm");
            // Posted, so that the test thread is free to wait for the PDF while the click runs.
            Harness.Post(preview, () => ((Button)preview.AcceptButton).PerformClick());
        }

        static SqlConnection Shop()
        {
            // Every test starts from the same print settings: the paper width 76 that the receipts
            // use, one copy per print, and VAT off. The invoice test changes the width to 5 for
            // A5.
            SqlConnection conn = Harness.Shop();
            FormPlugin.DefaultSettings.printer_name = string.Empty;
            FormPlugin.DefaultSettings.PrinterPaperWidth = 76;
            FormPlugin.DefaultSettings.barimt_print_count = 1;
            FormPlugin.DefaultSettings.is_enable_VAT = false;
            return conn;
        }

        static RENVERA.MainForm Open(SqlConnection conn, out Harness.UiThread ui)
        {
            RENVERA.MainForm main = Harness.OpenSaleWindow(conn, out ui);
            // Cleared after opening, so that the assertions see only the messages the test itself
            // caused.
            Harness.Messages.Clear();
            return main;
        }

        static decimal OnHand(RENVERA.MainForm main, string barcode)
        {
            // Looks the barcode up in the window's item table and returns its uldegdel column, the
            // on-hand figure that the window shows.
            DataTable items = Harness.Field<DataSet>(main, "dataSet").Tables[Harness.Field<string>(main, "ItemTableName")];
            return Convert.ToDecimal(items.Select("barcode = '" + barcode + "'")[0]["uldegdel"]);
        }

        // Puts two lines in the basket (1001 x2 at 1500, 1002 x1 at 2500: 5500) the way the quantity
        // box's Enter does. BuildValidationErrors reads every line's group under a hidden name
        // (MainForm.LoadAndPayment.cs) that BuildColumns does not create, so F2 with lines stops there; the
        // basket is given that column so that F2 goes on to the payment.
        static void Sell(RENVERA.MainForm main)
        {
            Harness.On(main, () =>
            {
                // One call per line, as the quantity box's Enter makes it: barcode, quantity, and
                // DBNull for the third argument.
                Harness.Call(main, "AddRow", "1001", 2m, DBNull.Value);
                Harness.Call(main, "AddRow", "1002", 1m, DBNull.Value);
                Harness.Field<DataTable>(main, "itemsTable").Columns.Add("137674757");
            });
        }

        [Fact]
        public void PayingMoreThanTheTotalShowsTheChangeSavesTheSaleAndLowersStock()
        {
            SqlConnection conn = Shop();
            // Set before the window opens, so the window starts with these settings.
            FormPlugin.DefaultSettings.IsCalcMinus = true;
            FormPlugin.DefaultSettings.IsPrintBarimt = false;
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(conn, out ui);
            // F2 on an empty basket: the code's (hidden) message, and no payment.
            Harness.Post(main, () => Harness.Field<Button>(main, "payButton").PerformClick());
            Harness.Answer(Harness.WaitForForm(f => f.GetType().Name == "MessageBoxForm"), DialogResult.OK);
            Sell(main);
            Harness.Post(main, () => Harness.Field<Button>(main, "payButton").PerformClick());
            FTulult.PMain pay = (FTulult.PMain)Harness.WaitForForm(f => f is FTulult.PMain);
            // 6000 paid against 5500 gives 500 change.
            Harness.On(pay, () => pay.tbTulsunDun.Value = 6000m);
            Assert.Equal(500m, Harness.On(pay, () => pay.tbHariult.Value));
            Harness.Post(pay, () => ((Button)pay.AcceptButton).PerformClick());
            // The window sets FullId to the saved sale's id; the queries below read the sale
            // through it.
            Harness.WaitForForm(f => f is RENVERA.MainForm && main.FullId != string.Empty);
            Assert.Equal(5500m, Convert.ToDecimal(Harness.Scalar(conn, "select total from sale where id = @p0", int.Parse(main.FullId))));
            Assert.Equal(2L, Convert.ToInt64(Harness.Scalar(conn, "select count(*) from sale_line where sale_id = @p0", int.Parse(main.FullId))));
            Assert.Equal(0, Harness.On(main, () => Harness.Field<DataTable>(main, "itemsTable").Rows.Count));
            // Both on-hand figures drop by the quantities sold: two of 1001 and one of 1002.
            Assert.Equal(8m, OnHand(main, "1001"));
            Assert.Equal(4m, OnHand(main, "1002"));
            Assert.Equal(500m, Harness.On(main, () => Harness.Field<DevExpress.XtraEditors.CalcEdit>(main, "changeEdit").Value));
            // F11 prints the sale (F12's receipt stops at hidden SQL, see below): preview, then printer.
            DateTime since = DateTime.Now;
            Harness.Post(main, () => Harness.Call(main, "PrintReceiptWithoutVat", null, EventArgs.Empty));
            PrintPreview();
            // The printed sale must show both products' names and the total 5,500.00.
            string text = Printed(since);
            Assert.Contains("Сүү", text);
            Assert.Contains("Талх", text);
            Assert.Contains("5,500.00", text);
        }

        [Fact]
        public void F12EndsInTheHiddenSqlErrorAndCtrl2PrintsTheA5Invoice()
        {
            SqlConnection conn = Shop();
            // Sale 1 with two lines, 3000 and 2500, which sum to its total of 5500; it is the sale
            // that both print items use.
            Harness.Exec(conn, "insert into sale (sale_date, total, paid, user_id, warehouse_id) values (GETDATE(), 5500, 6000, 1, 1)");
            Harness.Exec(conn, "insert into sale_line (sale_id, product_id, qty, price, discount, amount) values (1, 1, 2, 1500, 0, 3000), (1, 2, 1, 2500, 0, 2500)");
            Harness.UiThread ui;
            RENVERA.MainForm main = Harness.StartMainForm(conn, "ann", "pw", out ui);
            Harness.AnswerMessages();
            Harness.Messages.Clear();
            // Points the last-receipt and invoice items at sale 1.
            main.FullId = "1";
            // F12's receipt first looks the buyer up with SQL whose end is hidden: the query fails.
            Harness.Post(main, () => Harness.Field<ToolStripMenuItem>(main, "printLastReceiptMenuItem").PerformClick());
            Harness.Answer(Harness.WaitForForm(f => f.GetType().Name == "MessageBoxForm"), DialogResult.OK);
            // err_msg keeps the failed statement, in which the parameter name runs straight into
            // the hidden text.
            Assert.Contains("@full_id137678247", FormPlugin.err_msg);
            // Ctrl+2: the A5 invoice, when the paper setting is A5.
            FormPlugin.DefaultSettings.PrinterPaperWidth = 5;
            DateTime since = DateTime.Now;
            Harness.Post(main, () => Harness.Field<ToolStripMenuItem>(main, "printInvoiceMenuItem").PerformClick());
            PrintPreview();
            string text = Printed(since);
            // The A5 invoice's heading and the sale's total, 5,500.00, must be on the printed
            // page.
            Assert.Contains("НЭХЭМЖЛЭХ", text);
            Assert.Contains("5,500.00", text);
        }

        // The payment window over two basket lines (2 x 1500 less 100 a unit, 1 x 2700: 5500).
        [Theory]
        [InlineData(6000, 500, true)]
        [InlineData(5500, 0, true)]
        [InlineData(5499, -1, false)]
        public void PaymentSavesOnlyWhenThePaidAmountCoversTheTotal(int paid, int change, bool saved)
        {
            SqlConnection conn = Shop();
            // Only the columns the payment window reads from dt_grid: product id, barcode,
            // quantity, price and exp_qty, the discount per unit.
            DataTable basket = new DataTable();
            basket.Columns.Add("product_id", typeof(string));
            basket.Columns.Add("barcode", typeof(string));
            basket.Columns.Add("in_qty", typeof(double));
            basket.Columns.Add("price", typeof(double));
            basket.Columns.Add("exp_qty", typeof(double));
            basket.Rows.Add("1", "1001", 2, 1500, 100);
            basket.Rows.Add("2", "1002", 1, 2700, 0);
            FTulult.PMain pay = null;
            // Runs ShowDialog on its own thread; ui.Join returns once the window has closed.
            Harness.UiThread ui = new Harness.UiThread(() =>
            {
                pay = new FTulult.PMain();
                pay.Conn = conn;
                pay.dt_grid = basket;
                pay.ShowDialog();
            });
            // The window fills the paid amount with the total as it loads.
            Harness.WaitForForm(f => f == pay && Harness.On(pay, () => pay.tbTulsunDun.Value) == 5500m);
            Harness.On(pay, () => pay.tbTulsunDun.Value = paid);
            // Change is paid less 5500: 6000 gives 500, 5500 gives 0, and 5499 gives -1.
            Assert.Equal(change, Harness.On(pay, () => pay.tbHariult.Value));
            Harness.Messages.Clear();
            Harness.Post(pay, () => ((Button)pay.AcceptButton).PerformClick());
            if (saved)
            {
                // A paid amount that covers the total closes the window by itself and saves the
                // sale: total 5500, product 1's amount 2800, and one unit of 1002 in tulult under
                // the sale's full_id.
                Assert.True(ui.Join(10000));
                Assert.Equal(5500m, Convert.ToDecimal(Harness.Scalar(conn, "select total from sale where id = @p0", int.Parse(pay.full_id))));
                Assert.Equal(2800m, Convert.ToDecimal(Harness.Scalar(conn, "select amount from sale_line where product_id = 1")));
                Assert.Equal(1m, Convert.ToDecimal(Harness.Scalar(conn, "select sum(too) from tulult where move_type = @p0 and barcode = '1002'", pay.full_id)));
            }
            else
            {
                // A paid amount short of the total brings up a message box and leaves the window
                // open; it is cancelled, and full_id stays empty with no sale saved.
                Harness.Answer(Harness.WaitForForm(f => f.GetType().Name == "MessageBoxForm"), DialogResult.OK);
                Harness.Answer(pay, DialogResult.Cancel);
                Assert.True(ui.Join(10000));
                Assert.Equal(string.Empty, pay.full_id);
                Assert.Equal(0L, Convert.ToInt64(Harness.Scalar(conn, "select count(*) from sale")));
            }
        }

        [Fact]
        public void OfflinePaymentPrintsItsReceiptAndF12ReprintsIt()
        {
            SqlConnection conn = Shop();
            FormPlugin.DefaultSettings.IsPrintBarimt = true;
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(conn, out ui);
            Sell(main);
            // With offline mode on, the pay button opens FTulbur_Offline instead of FTulult.PMain.
            main.WriteOfflineMode(true);
            Harness.Post(main, () => Harness.Field<Button>(main, "payButton").PerformClick());
            FTulult.FTulbur_Offline pay = (FTulult.FTulbur_Offline)Harness.WaitForForm(f => f is FTulult.FTulbur_Offline);
            Harness.On(pay, () => pay.tbTulsunDun.Value = 6000m);
            Assert.Equal(500m, Harness.On(pay, () => pay.tbHariult.Value));
            DateTime since = DateTime.Now;
            Harness.Post(pay, () => ((Button)pay.AcceptButton).PerformClick());
            PrintPreview();
            // The offline receipt must carry barcode 1001, the total and the change; paying also
            // empties the basket.
            string text = Printed(since);
            Assert.Contains("1001", text);
            Assert.Contains("5,500.00", text);
            Assert.Contains("500.00", text);
            Assert.Equal(0, Harness.On(main, () => Harness.Field<DataTable>(main, "itemsTable").Rows.Count));
            since = DateTime.Now;
            // F12 prints again the receipt that the offline payment just printed; its second
            // barcode must appear.
            Harness.Post(main, () => Harness.Field<ToolStripMenuItem>(main, "printLastReceiptMenuItem").PerformClick());
            PrintPreview();
            Assert.Contains("1002", Printed(since));
        }

        // The e-order (eJor) and prescription (ND_Jor, F10) windows as their handlers open them; an error
        // the handler throws is returned.
        static string Journal(RENVERA.MainForm main, string handler, string window)
        {
            // Written on the UI thread by the posted handler and polled from the test thread
            // below.
            string error = null;
            Harness.Post(main, () =>
            {
                try
                {
                    Harness.Call(main, handler, null, EventArgs.Empty);
                }
                catch (Exception e)
                {
                    error = e.InnerException.Message;
                }
            });
            Form journal = Harness.WaitForForm(f => f.GetType().FullName == window);
            // Selects the grid's first cell, the one seeded row, before the window is answered OK.
            Harness.On(journal, () => Harness.Field<DataGridView>(journal, "grid").CurrentCell = Harness.Field<DataGridView>(journal, "grid").Rows[0].Cells[0]);
            Harness.Answer(journal, DialogResult.OK);
            Stopwatch watch = Stopwatch.StartNew();
            // Waits up to 10 seconds for the handler to throw; error stays null if it returns
            // without throwing.
            while (error == null && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(100);
            }
            // The e-order window keeps the chosen row's guid and jor_key, which the test seeded as
            // 'g-7' and 'k-7'.
            if (window == "eJor.PMain")
            {
                Assert.Equal("g-7", Harness.Field<string>(journal, "guid"));
                Assert.Equal("k-7", Harness.Field<string>(journal, "jor_key"));
            }
            return error;
        }

        [Fact]
        public void JournalWindowsHandTheirLinesOnUntilAHiddenName()
        {
            SqlConnection conn = Shop();
            // One row in each journal, the e-order for two of 1001 and the prescription for one of
            // 1002, so that each window's first row is the one the test selects.
            Harness.Exec(conn, "insert into ejor (guid, jor_key, is_order, bar_code, quantity, orig_price, conversion_ratio) values ('g-7', 'k-7', 1, '1001', 2, 1500, 1)");
            Harness.Exec(conn, "insert into nd_jor (nemeltName, too) values ('1002', 1)");
            // The prescription journal's user name and password are read from these settings.
            FormPlugin.DefaultSettings.nd_username = "nd";
            FormPlugin.DefaultSettings.nd_password = "pw";
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(conn, out ui);
            // F10's prescription lines are read under hidden column names (MainForm.LoadAndPayment.cs).
            Assert.Contains("137675087", Journal(main, "OpenDocumentEditor", "ND_Jor.PMain"));
            // The e-order's line goes through the barcode box, whose name look-up reads the item's prices
            // under hidden column names (RENVERA/MainForm.Printing.cs ApplyProductPrices).
            Assert.Contains("137674963", Journal(main, "ProcessOrderDialog", "eJor.PMain"));
        }
    }
}
