// FTulult.TulburBase: what the two payment windows share: the receipt lines the caller hands over
// (dt_grid), their total, the amount paid (tbTulsunDun) and the change (tbHariult). A line is read
// from the columns the main window's AddReceiptLine writes: product_id, barcode, in_qty (quantity),
// price (unit price) and exp_qty (discount per unit).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PluginInterface;

namespace FTulult
{
    /// <summary>
    /// Subclasses supply only Save; the base binds the caller's lines, totals them, tracks the
    /// change and runs the pay step that calls Save.
    /// </summary>
    public abstract class TulburBase : FormPlugin
    {
        /// <summary>
        /// Must be set by the caller before the form loads, because OnLoad binds it to the grid and
        /// totals its rows.
        /// </summary>
        public DataTable dt_grid;
        public CalcEdit tbTulsunDun = new CalcEdit();
        public CalcEdit tbHariult = new CalcEdit();
        protected CalcEdit tbTotal = new CalcEdit();
        protected DataGridView grid = new DataGridView();
        protected Panel bottomPanel = new Panel();
        protected Button payButton = new Button();
        private Button cancelButton = new Button();

        protected TulburBase()
        {
            Text = "Төлбөр";
            Size = new Size(760, 520);
            StartPosition = FormStartPosition.CenterParent;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Height = 150;
            AddField("Нийт дүн", tbTotal, 10);
            AddField("Төлсөн дүн", tbTulsunDun, 42);
            AddField("Хариулт", tbHariult, 74);
            tbTotal.Properties.ReadOnly = true;
            tbHariult.Properties.ReadOnly = true;
            // Recomputed on every edit of the paid amount, so it goes negative while too little is
            // paid: a total of 5000 and 3000 paid gives -2000.
            tbTulsunDun.EditValueChanged += delegate { tbHariult.Value = tbTulsunDun.Value - tbTotal.Value; };
            payButton.Text = "Төлөх";
            payButton.Size = new Size(120, 30);
            payButton.Location = new Point(470, 72);
            payButton.Click += delegate { Pay(); };
            cancelButton.Text = "Болих";
            cancelButton.Size = new Size(120, 30);
            cancelButton.Location = new Point(600, 72);
            // Cancel closes the form without calling Save.
            cancelButton.DialogResult = DialogResult.Cancel;
            bottomPanel.Controls.Add(payButton);
            bottomPanel.Controls.Add(cancelButton);
            // Enter in any field runs Pay.
            AcceptButton = payButton;
            CancelButton = cancelButton;
            Controls.Add(grid);
            Controls.Add(bottomPanel);
        }

        /// <summary>
        /// The label sits 4 px lower than its editor so their text lines up. Fields are stacked 32
        /// px apart (10, 42, 74), and the offline window adds its date at 106.
        /// </summary>
        protected void AddField(string caption, Control editor, int top)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(10, top + 4);
            label.Size = new Size(140, 22);
            editor.Location = new Point(160, top);
            editor.Size = new Size(200, 26);
            bottomPanel.Controls.Add(label);
            bottomPanel.Controls.Add(editor);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            grid.DataSource = dt_grid;
            decimal total = 0;
            foreach (DataRow row in dt_grid.Rows)
            {
                total += LineAmount(row);
            }
            tbTotal.Value = total;
            // Paid starts equal to the total, so a sale with exact cash is paid with one Enter and
            // the change starts at 0.
            tbTulsunDun.Value = total;
            tbHariult.Value = 0;
            tbTulsunDun.Focus();
        }

        protected static decimal Num(DataRow row, string column)
        {
            // Any value listed in FormPlugin.NULL reads as 0, so an empty cell never fails the
            // conversion.
            return FormPlugin.NULL.Contains(row[column]) ? 0m : Convert.ToDecimal(row[column]);
        }

        protected static decimal LineAmount(DataRow row)
        {
            // The discount is per unit and is taken off before multiplying: in_qty 3, price 1200
            // and exp_qty 200 give 3 × 1000 = 3000.
            return Num(row, "in_qty") * (Num(row, "price") - Num(row, "exp_qty"));
        }

        // Saves when enough is paid, then closes with OK.
        private void Pay()
        {
            // Equal or greater passes, so overpaying is allowed and shown as change.
            if (tbTulsunDun.Value < tbTotal.Value)
            {
                MessageBox.Show(this, "Төлсөн дүн хүрэлцэхгүй байна.");
                return;
            }
            // When Save fails the form stays open with the entered values, so the cashier can try
            // again.
            if (Save())
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns true only when the sale was kept; only then is DialogResult set to OK.
        /// </summary>
        protected abstract bool Save();
    }
}
