// PluginForms: the batch (series) chooser of a product. It lists the product's batches, proposes a
// first-expiry-first-out allocation of the wanted quantity (SelectProperRow) and lets the cashier
// change the taken amounts before OK. The batches are the product's rows of product_series in the
// warehouse, with the columns of sp__get_top30_buyorder (the sale window's batch table), since the
// caller hands the rows on to that table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using PluginInterface;

namespace PluginForms
{
    public class FChooseSeriesNo : FormPlugin
    {
        // Product id of the batches.
        public string group_num = string.Empty;
        public int warehouse_id;
        // The quantity to take.
        public CalcEdit tbQtyZarlaga = new CalcEdit();
        // Only one batch may cover the whole quantity.
        public bool is_choose_only_one_row;
        // Lines already on the receipt (dtTemp_Used_Series.exp_qty) are taken off each batch's stock.
        public bool is_use_InQty;
        // The caller's warehouse settings; kept for it, the chooser itself does not read them.
        public bool is_use_series;
        public bool is_series_auto_fifo;
        public bool is_show_series;
        // The earliest expiry among the chosen batches (today when none has one); the caller writes
        // it into the batch rows after the choice.
        public DateTime date_end = DateTime.Today;

        public DataSet ds = new DataSet();
        public string tSeries = "tSeries";
        public DataTable dtTemp_Used_Series = new DataTable("tUsedSeries");
        private GridControl gcSeries = new GridControl();
        private GridView gvSeries = new GridView();

        public FChooseSeriesNo()
        {
            DataTable t = new DataTable(tSeries);
            t.Columns.Add("seq", typeof(int));
            t.Columns.Add("product_id", typeof(string));
            t.Columns.Add("group_num", typeof(string));
            t.Columns.Add("price", typeof(decimal));
            t.Columns.Add("exp_date", typeof(DateTime));
            t.Columns.Add("qty", typeof(decimal));
            t.Columns.Add("used", typeof(bool));
            t.Columns.Add("exp_qty", typeof(decimal));
            t.Columns.Add("order_detail_id", typeof(int));
            ds.Tables.Add(t);
            dtTemp_Used_Series.Columns.Add("group_num", typeof(string));
            dtTemp_Used_Series.Columns.Add("price", typeof(decimal));
            dtTemp_Used_Series.Columns.Add("exp_date", typeof(DateTime));
            dtTemp_Used_Series.Columns.Add("exp_qty", typeof(decimal));
            dtTemp_Used_Series.Columns.Add("source_table_type", typeof(string));

            DialogLayout.Frame(this, "Цуврал сонгох", 620, 400);
            DialogLayout.Label(this, "Гаргах тоо:", 15, 15);
            DialogLayout.Place(this, tbQtyZarlaga, 110, 12, 120);
            tbQtyZarlaga.Properties.ReadOnly = true;
            SimpleButton fifo = DialogLayout.Button(this, "FIFO", 250, 10, 90, 26);
            fifo.Click += delegate { SelectProperRow(true); };
            gcSeries.Location = new System.Drawing.Point(15, 45);
            gcSeries.Size = new System.Drawing.Size(590, 300);
            gcSeries.MainView = gvSeries;
            gvSeries.GridControl = gcSeries;
            gvSeries.Columns.AddRange(new GridColumn[]
            {
                Column("group_num", "Цуврал", false),
                Column("exp_date", "Дуусах огноо", false),
                Column("price", "Үнэ", false),
                Column("qty", "Үлдэгдэл", false),
                Column("used", "Сонгох", true),
                Column("exp_qty", "Гаргах", true)
            });
            Controls.Add(gcSeries);
            DialogLayout.OkCancel(this, null);
            FormClosing += delegate
            {
                if (DialogResult == DialogResult.OK)
                    UpdateDateEnd();
            };
            Load += delegate
            {
                if (ds.Tables[tSeries].Rows.Count == 0)
                    LoadSeries();
                SelectProperRow(false);
                gcSeries.DataSource = ds.Tables[tSeries];
            };
        }

        private GridColumn Column(string field, string caption, bool editable)
        {
            GridColumn c = new GridColumn();
            c.FieldName = field;
            c.Caption = caption;
            c.OptionsColumn.AllowEdit = editable;
            c.Visible = true;
            return c;
        }

        // Reads the warehouse's batches of group_num that still have stock. Columns beyond the table's
        // own are added to it. False when the read failed (its error is shown).
        public bool LoadSeries()
        {
            DataTable src = new DataTable();
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter("SELECT seq, product_id, order_detail_id, group_num, bar_code, bar_date, exp_date, price, qty,"
                    + " CASE WHEN exp_date < GETDATE() THEN 1 ELSE 0 END AS is_validate_error, NULL AS message, NULL AS critical_massages,"
                    + " NULL AS suggest_false_bar, NULL AS suggested_bar_date FROM product_series"
                    + " WHERE product_id = @product_id AND warehouse_id = @warehouse_id AND qty > 0", Conn);
                adapter.SelectCommand.Parameters.Add("@product_id", SqlDbType.NVarChar, 50).Value = group_num;
                adapter.SelectCommand.Parameters.Add("@warehouse_id", SqlDbType.Int).Value = warehouse_id;
                adapter.Fill(src);
                adapter.Dispose();
            }
            catch (Exception ex)
            {
                SetOrShowErrMsg(ex.Message);
                return false;
            }
            DataTable t = ds.Tables[tSeries];
            foreach (DataColumn c in src.Columns)
            {
                if (!t.Columns.Contains(c.ColumnName))
                    t.Columns.Add(c.ColumnName, c.DataType);
            }
            foreach (DataRow r in src.Rows)
            {
                DataRow n = t.NewRow();
                foreach (DataColumn c in src.Columns)
                    n[c.ColumnName] = r[c];
                n["used"] = false;
                t.Rows.Add(n);
            }
            return true;
        }

        private static decimal Number(object v)
        {
            return FormPlugin.NULL.Contains(v) ? 0m : Convert.ToDecimal(v);
        }

        private static DateTime Date(object v)
        {
            return FormPlugin.NULL.Contains(v) ? DateTime.MinValue : Convert.ToDateTime(v).Date;
        }

        // Quantity of a batch already on the receipt (same batch number, price and expiry).
        private decimal UsedOnReceipt(DataRow row)
        {
            decimal used = 0m;
            foreach (DataRow u in dtTemp_Used_Series.Rows)
            {
                if (u["group_num"].ToString() == row["group_num"].ToString()
                    && Number(u["price"]) == Number(row["price"])
                    && Date(u["exp_date"]) == Date(row["exp_date"])
                    && !FormPlugin.NULL.Contains(u["exp_qty"]))
                    used += Convert.ToDecimal(u["exp_qty"]);
            }
            return used;
        }

        // First expiry first out: marks batches used (exp_qty = amount taken) in expiry order until
        // tbQtyZarlaga.Value is covered, skipping expired ones. With is_show_msg, a shortfall is reported.
        public void SelectProperRow(bool is_show_msg)
        {
            DataTable t = ds.Tables[tSeries];
            decimal need = tbQtyZarlaga.Value;
            foreach (DataRow row in t.Rows)
            {
                row["used"] = false;
                row["exp_qty"] = DBNull.Value;
            }
            foreach (DataRow row in t.Select("", "exp_date, seq"))
            {
                if (need <= 0)
                    break;
                // Expired batches (flagged by the query) are not offered.
                if (t.Columns.Contains("is_validate_error") && !FormPlugin.NULL.Contains(row["is_validate_error"]) && Convert.ToBoolean(row["is_validate_error"]))
                    continue;
                decimal available = Number(row["qty"]);
                if (is_use_InQty)
                    available -= UsedOnReceipt(row);
                if (available <= 0 || (is_choose_only_one_row && available < need))
                    continue;
                decimal take = Math.Min(available, need);
                row["used"] = true;
                row["exp_qty"] = take;
                need -= take;
                if (is_choose_only_one_row)
                    break;
            }
            UpdateDateEnd();
            if (need > 0 && is_show_msg)
                MessageBox.Show(this, "Цувралын үлдэгдэл хүрэхгүй байна: " + need.ToString("n4"));
        }

        // The earliest expiry among the used batches.
        private void UpdateDateEnd()
        {
            date_end = DateTime.Today;
            bool found = false;
            foreach (DataRow row in ds.Tables[tSeries].Rows)
            {
                if (!(row["used"] is bool) || !(bool)row["used"] || FormPlugin.NULL.Contains(row["exp_date"]))
                    continue;
                if (!found || Date(row["exp_date"]) < date_end)
                    date_end = Date(row["exp_date"]);
                found = true;
            }
        }
    }
}
