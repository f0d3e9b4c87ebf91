/*
 * Runs a dated query when the form loads and lets the user carry the chosen rows out of it. The
 * caller sets cn and co before showing the form. Load queries with them, renames the columns and
 * binds the grid, and OK copies the selected rows into a new table in cm.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PluginInterface;

namespace RENVERA
{
    /// <summary>
    /// Lists what came into warehouse cn on day co (the lines of that day's incoming documents) and returns the
    /// chosen lines in cm.Tables[0], under the column keys the sale window reads.
    /// </summary>
    internal sealed class WarehouseSelectForm : FormPlugin
    {
        public int cn;
        public DateTime co;
        public DataSet cm = new DataSet();
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        public WarehouseSelectForm()
        {
            SimpleButton okButton = new SimpleButton { Text = "Сонгох", Dock = DockStyle.Bottom };
            okButton.Click += delegate
            {
                // Clone copies the already renamed columns but no rows, so the result keeps the
                // grid's keys. With nothing selected the table stays empty, and the dialog still
                // ends with OK.
                DataTable chosen = ((DataTable)grid.DataSource).Clone();
                foreach (DataGridViewRow row in grid.SelectedRows)
                {
                    chosen.ImportRow(((DataRowView)row.DataBoundItem).Row);
                }
                cm.Tables.Add(chosen);
                DialogResult = DialogResult.OK;
            };
            Load += delegate
            {
                // The inner joins keep only products that have a product row and at least one
                // barcode, and a product with two barcodes gives two lines. The range is
                // half-open: any time on co's day maps to its midnight through Date, and the next
                // midnight is excluded.
                SqlDataAdapter adapter = new SqlDataAdapter("select m.product_id, b.barcode, m.qty_in qty, p.price, m.qty_in * p.price amount, 1 pack_qty, '' serial, '' note from stock_move m join product p on p.id = m.product_id join product_barcode b on b.product_id = m.product_id where m.warehouse_id = @warehouse_id and m.qty_in > 0 and m.move_date >= @day and m.move_date < @next_day", Conn);
                adapter.SelectCommand.Parameters.Add("@warehouse_id", SqlDbType.Int).Value = cn;
                adapter.SelectCommand.Parameters.Add("@day", SqlDbType.DateTime).Value = co.Date;
                adapter.SelectCommand.Parameters.Add("@next_day", SqlDbType.DateTime).Value = co.Date.AddDays(1);
                DataTable lines = new DataTable();
                adapter.Fill(lines);
                // Renaming must follow Fill, which creates the columns from the query aliases, and
                // must come before binding, so the grid and the copied table share the new keys.
                lines.Columns["product_id"].ColumnName = StringTable.sj(137674950);
                lines.Columns["barcode"].ColumnName = StringTable.sj(137674942);
                lines.Columns["qty"].ColumnName = StringTable.sj(137675009);
                lines.Columns["price"].ColumnName = StringTable.sj(137627985);
                lines.Columns["amount"].ColumnName = StringTable.sj(137627827);
                lines.Columns["pack_qty"].ColumnName = StringTable.sj(137674963);
                lines.Columns["serial"].ColumnName = StringTable.sj(137627968);
                lines.Columns["note"].ColumnName = StringTable.sj(137674768);
                grid.DataSource = lines;
            };
            // The Fill grid is added before the Bottom button, so docking places the button first
            // and the grid takes the rest.
            Controls.Add(grid);
            Controls.Add(okButton);
            AcceptButton = okButton;
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
        }
    }

    /// <summary>
    /// The grid's localizer that the main window installs; every text stays the library's own.
    /// </summary>
    internal sealed class GridStringLocalizer : DevExpress.XtraGrid.Localization.GridLocalizer
    {
    }
}
