// PluginForms: the receipt reports. Each is an XtraReport (the DevExpress stand-in's, printed through
// System.Drawing.Printing) that reads its data when printing starts and lays it out with ReceiptDoc
// at its paper width: 75 mm and 56 mm rolls, A5 sheets. Sales are read by full_id on the program's
// shared connection (FormPlugin.DBRes.conn), which is the one the program's callers rely on.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using PluginInterface;

namespace PluginForms
{
    // Page set-up and the print hooks shared by all reports; a report only says what goes on the paper.
    public abstract class ReceiptReport : XtraReport
    {
        private ReceiptDoc doc;
        private bool preview;

        // widthMm 75 or 56 for rolls (long pages that continue on the roll), 0 for an A5 sheet.
        protected ReceiptReport(int widthMm)
        {
            PaperKind = PaperKind.Custom;
            if (widthMm == 0)
            {
                PageWidth = 583;
                PageHeight = 827;
                Margins = new Margins(40, 40, 40, 40);
            }
            else
            {
                PageWidth = (int)(widthMm / 25.4 * 100);
                PageHeight = 1100;
                Margins = new Margins(5, 5, 10, 10);
            }
        }

        internal abstract void Compose(ReceiptDoc doc);

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            preview = !IsPrinting;
            doc = new ReceiptDoc();
            // The 56 mm roll takes a smaller font.
            doc.FontSize = PageWidth < 250 ? 7f : 8f;
            try
            {
                Compose(doc);
            }
            catch (Exception ex)
            {
                FormPlugin.SetOrShowErrMsg(ex.Message);
                e.Cancel = true;
            }
            base.OnBeginPrint(e);
        }

        // On the printer the page is drawn in points, so its text goes to the printer (and the PDF) as
        // text: Mono's printer Graphics places text in points whatever the page unit. The preview's page
        // is a bitmap, whose Graphics Mono draws text on in pixels: there the page is drawn onto a
        // 300 dpi bitmap of its own that then goes onto the preview's page.
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            Rectangle area = e.MarginBounds;
            if (!preview)
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.HasMorePages = doc.DrawPage(e.Graphics, new RectangleF(area.X * 0.72f, area.Y * 0.72f, area.Width * 0.72f, area.Height * 0.72f), 72f);
                base.OnPrintPage(e);
                return;
            }
            using (Bitmap page = new Bitmap(area.Width * 3, area.Height * 3))
            {
                page.SetResolution(300, 300);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    e.HasMorePages = doc.DrawPage(g, new RectangleF(0, 0, page.Width, page.Height), 300f);
                }
                e.Graphics.DrawImage(page, area);
            }
            base.OnPrintPage(e);
        }

        // A parameterised query on the program's shared connection.
        internal static DataTable Query(string sql, string name, object value)
        {
            DataTable t = new DataTable();
            using (SqlCommand cmd = new SqlCommand(sql, FormPlugin.DBRes.conn))
            {
                cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    adapter.Fill(t);
            }
            return t;
        }

        // Cells read by name; a column the row does not have reads as empty or 0.
        internal static string Str(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column))
                return string.Empty;
            object v = row[column];
            if (v is DateTime)
                return ((DateTime)v).ToString("yyyy-MM-dd HH:mm");
            return v.ToString();
        }

        internal static decimal Dec(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || FormPlugin.NULL.Contains(row[column]))
                return 0m;
            return Convert.ToDecimal(row[column]);
        }
    }

    // The sale receipt of a roll printer: header, lines, totals; VAT adds the e-receipt's data, Org
    // the buying company.
    public abstract class SaleTalon : ReceiptReport
    {
        public string full_id = string.Empty;
        private readonly bool vat;
        private readonly bool org;

        protected SaleTalon(int widthMm, bool vat, bool org) : base(widthMm)
        {
            this.vat = vat;
            this.org = org;
        }

        internal override void Compose(ReceiptDoc doc)
        {
            Sale sale = Sale.Load(full_id);
            doc.Title("БОРЛУУЛАЛТЫН БАРИМТ");
            sale.Header(doc);
            if (org)
                sale.Buyer(doc);
            doc.Rule();
            foreach (DataRow line in sale.Lines.Rows)
                doc.Line(Str(line, "product_name"), Dec(line, "qty"), Dec(line, "price"), Dec(line, "amount"));
            doc.Rule();
            sale.Totals(doc);
            if (vat)
                sale.Vat(doc);
            doc.Text("Баярлалаа!", false, doc.FontSize, StringAlignment.Center);
        }
    }

    public class repTalon75mm : SaleTalon { public repTalon75mm() : base(75, false, false) { } }
    public class repTalon56mm : SaleTalon { public repTalon56mm() : base(56, false, false) { } }
    public class repTalon75mmVAT : SaleTalon { public repTalon75mmVAT() : base(75, true, false) { } }
    public class repTalon56mmVAT : SaleTalon { public repTalon56mmVAT() : base(56, true, false) { } }
    public class repTalon75mmVAT_Org : SaleTalon { public repTalon75mmVAT_Org() : base(75, true, true) { } }
    public class repTalon56mmVAT_Org : SaleTalon { public repTalon56mmVAT_Org() : base(56, true, true) { } }

    // A saved sale (full_id is the sale's id): its header row and its lines with product name and barcode.
    internal class Sale
    {
        public DataRow Head;
        public DataTable Lines;

        public static Sale Load(string fullId)
        {
            Sale sale = new Sale();
            int id;
            DataTable head = new DataTable();
            if (int.TryParse(fullId, out id))
                head = ReceiptReport.Query("SELECT s.*, u.user_name FROM sale s LEFT JOIN users u ON u.id = s.user_id WHERE s.id = @id", "@id", id);
            if (head.Rows.Count == 0)
                throw new InvalidOperationException("Баримт олдсонгүй: " + fullId);
            sale.Head = head.Rows[0];
            sale.Lines = ReceiptReport.Query("SELECT l.*, p.name AS product_name, p.vat_rate,"
                + " (SELECT MIN(b.barcode) FROM product_barcode b WHERE b.product_id = l.product_id) AS barcode"
                + " FROM sale_line l JOIN product p ON p.id = l.product_id WHERE l.sale_id = @id ORDER BY l.id", "@id", id);
            return sale;
        }

        public void Header(ReceiptDoc doc)
        {
            doc.Pair("Баримт №:", ReceiptReport.Str(Head, "id"), false);
            doc.Pair("Огноо:", ReceiptReport.Str(Head, "sale_date"), false);
            doc.Pair("Кассир:", ReceiptReport.Str(Head, "user_name"), false);
        }

        // The buying company, when the sale row carries it.
        public void Buyer(ReceiptDoc doc)
        {
            if (ReceiptReport.Str(Head, "customer_regno") != string.Empty)
                doc.Pair("Худалдан авагч:", ReceiptReport.Str(Head, "customer_regno") + " " + ReceiptReport.Str(Head, "customer_name"), false);
        }

        public void Totals(ReceiptDoc doc)
        {
            decimal discount = 0m;
            foreach (DataRow line in Lines.Rows)
                discount += ReceiptReport.Dec(line, "discount");
            decimal total = ReceiptReport.Dec(Head, "total");
            decimal paid = ReceiptReport.Dec(Head, "paid");
            doc.Pair("Нийт дүн:", total.ToString("n2"), true);
            if (discount != 0)
                doc.Pair("Хөнгөлөлт:", discount.ToString("n2"), false);
            doc.Pair("Төлсөн:", paid.ToString("n2"), false);
            doc.Pair("Хариулт:", (paid - total).ToString("n2"), false);
        }

        // The VAT held in the line amounts (price includes VAT at each product's vat_rate), and the
        // e-receipt's id, lottery and QR text when the sale row carries them.
        public void Vat(ReceiptDoc doc)
        {
            decimal vat = 0m;
            foreach (DataRow line in Lines.Rows)
            {
                decimal rate = ReceiptReport.Dec(line, "vat_rate");
                vat += ReceiptReport.Dec(line, "amount") * rate / (100m + rate);
            }
            doc.Pair("НӨАТ:", vat.ToString("n2"), false);
            if (ReceiptReport.Str(Head, "vat_bill_id") != string.Empty)
            {
                doc.Pair("ДДТД:", ReceiptReport.Str(Head, "vat_bill_id"), false);
                doc.Pair("Сугалаа:", ReceiptReport.Str(Head, "vat_lottery"), false);
                doc.Text(ReceiptReport.Str(Head, "vat_qr_data"));
            }
        }
    }

    // An offline sale's receipt, from the rows the offline payment dialog kept (no database).
    public abstract class OfflineTalon : ReceiptReport
    {
        public DataRow row_move;
        public List<DataRow> row_lines = new List<DataRow>();

        protected OfflineTalon(int widthMm) : base(widthMm)
        {
        }

        internal override void Compose(ReceiptDoc doc)
        {
            doc.Title("БОРЛУУЛАЛТЫН БАРИМТ");
            doc.Text("(офлайн)", false, doc.FontSize, StringAlignment.Center);
            doc.Pair("Огноо:", Str(row_move, "sale_date"), false);
            doc.Rule();
            // Offline lines carry no product name: the barcode stands for it.
            foreach (DataRow line in row_lines)
                doc.Line(Str(line, "product_name") != string.Empty ? Str(line, "product_name") : Str(line, "barcode"), Dec(line, "qty"), Dec(line, "price"), Dec(line, "amount"));
            doc.Rule();
            doc.Pair("Нийт дүн:", Dec(row_move, "total").ToString("n2"), true);
            doc.Pair("Төлсөн:", Dec(row_move, "paid").ToString("n2"), false);
            doc.Pair("Хариулт:", Dec(row_move, "change").ToString("n2"), false);
            if (Str(row_move, "vat_bill_id") != string.Empty)
            {
                doc.Pair("ДДТД:", Str(row_move, "vat_bill_id"), false);
                doc.Pair("Сугалаа:", Str(row_move, "vat_lottery"), false);
            }
        }
    }

    public class repTalon75mmOffline : OfflineTalon { public repTalon75mmOffline() : base(75) { } }
    public class repTalon56mmOffline : OfflineTalon { public repTalon56mmOffline() : base(56) { } }

    // The card terminal's slip of one card payment.
    public abstract class BankTalon : ReceiptReport
    {
        public int epos_id;

        protected BankTalon(int widthMm) : base(widthMm)
        {
        }

        internal override void Compose(ReceiptDoc doc)
        {
            DataTable t = Query("SELECT * FROM epos_pos WHERE epos_id = @epos_id", "@epos_id", epos_id);
            if (t.Rows.Count == 0)
                throw new InvalidOperationException("Картын гүйлгээ олдсонгүй: " + epos_id);
            DataRow row = t.Rows[0];
            doc.Title("КАРТЫН ГҮЙЛГЭЭ");
            doc.Pair("Огноо:", Str(row, "trans_date"), false);
            doc.Pair("Терминал:", Str(row, "terminal_id"), false);
            doc.Pair("Карт:", Str(row, "card_number"), false);
            doc.Pair("RRN:", Str(row, "rrn"), false);
            doc.Pair("Зөвшөөрөл:", Str(row, "approval_code"), false);
            doc.Rule();
            doc.Pair("Дүн:", Dec(row, "amount").ToString("n2"), true);
        }
    }

    public class repBankTalon75 : BankTalon { public repBankTalon75() : base(75) { } }
    public class repBankTalon56 : BankTalon { public repBankTalon56() : base(56) { } }

    // Price tags: one per row of the window's tag table (name, price, barcode, in its column order).
    public abstract class PriceTags : ReceiptReport
    {
        public DataSet ds = new DataSet();

        protected PriceTags(int widthMm) : base(widthMm)
        {
        }

        internal override void Compose(ReceiptDoc doc)
        {
            foreach (DataTable t in ds.Tables)
            {
                foreach (DataRow row in t.Rows)
                {
                    foreach (DataColumn c in t.Columns)
                    {
                        if (c.DataType == typeof(decimal))
                            doc.Text(Dec(row, c.ColumnName).ToString("n2"), true, doc.FontSize + 8, StringAlignment.Center);
                        else
                            doc.Text(Str(row, c.ColumnName), c.Ordinal == 0, doc.FontSize, StringAlignment.Center);
                    }
                    doc.Rule();
                }
            }
        }
    }

    public class repPrice75mm : PriceTags { public repPrice75mm() : base(75) { } }
    public class repPrice56mm : PriceTags { public repPrice56mm() : base(56) { } }

    // A5 documents of a sale: a numbered table of its lines with totals and signatures.
    public abstract class SaleSheet : ReceiptReport
    {
        public string full_id = string.Empty;

        protected SaleSheet() : base(0)
        {
        }

        internal void Sheet(ReceiptDoc doc, string title, bool vat)
        {
            Sale sale = Sale.Load(full_id);
            doc.Title(title);
            sale.Header(doc);
            sale.Buyer(doc);
            doc.Rule();
            float[] widths = new float[] { 0.06f, 0.4f, 0.18f, 0.1f, 0.13f, 0.13f };
            doc.Row(new string[] { "№", "Нэр", "Баркод", "Тоо", "Үнэ", "Дүн" }, widths, 3, true);
            int n = 0;
            foreach (DataRow line in sale.Lines.Rows)
            {
                doc.Row(new string[] { (++n).ToString(), Str(line, "product_name"), Str(line, "barcode"),
                    Dec(line, "qty").ToString("0.###"), Dec(line, "price").ToString("n2"), Dec(line, "amount").ToString("n2") }, widths, 3, false);
            }
            doc.Rule();
            sale.Totals(doc);
            if (vat)
                sale.Vat(doc);
            doc.Text(" ");
            doc.Text("Хүлээлгэн өгсөн: ____________        Хүлээн авсан: ____________");
        }
    }

    // Invoice.
    public class repNehemjlehA5 : SaleSheet
    {
        internal override void Compose(ReceiptDoc doc)
        {
            Sheet(doc, "НЭХЭМЖЛЭХ", false);
        }
    }

    // Issue note; IsEBarimt adds the e-receipt's data.
    public class repZarlagaA5 : SaleSheet
    {
        public bool IsEBarimt;

        internal override void Compose(ReceiptDoc doc)
        {
            Sheet(doc, "ЗАРЛАГЫН БАРИМТ", IsEBarimt);
        }
    }

    // Cash-in voucher, from the values the window read from the cash order.
    public abstract class CashVoucher : ReceiptReport
    {
        public int line_id;
        public int account_id_cash;
        public decimal PrintAmount;
        public string Note = string.Empty;
        public DateTime date;

        protected CashVoucher(int widthMm) : base(widthMm)
        {
        }

        internal override void Compose(ReceiptDoc doc)
        {
            doc.Title("КАССЫН ОРЛОГЫН ОРДЕР № " + line_id);
            doc.Pair("Огноо:", date.ToString("yyyy-MM-dd HH:mm"), false);
            doc.Pair("Касс:", account_id_cash.ToString(), false);
            doc.Pair("Гүйлгээний утга:", Note, false);
            doc.Rule();
            doc.Pair("Дүн:", PrintAmount.ToString("n2"), true);
            doc.Text(" ");
            doc.Text("Хүлээн авсан: ____________");
            doc.Text("Тушаасан: ____________");
        }
    }

    public class repCashOrlogo : CashVoucher { public repCashOrlogo() : base(0) { } }
    public class repCashOrlogo56 : CashVoucher { public repCashOrlogo56() : base(56) { } }
    public class repCashOrlogo76 : CashVoucher { public repCashOrlogo76() : base(75) { } }
}
