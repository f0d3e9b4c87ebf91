// FTulult.PMain: the payment window. On payment it saves the sale in one transaction: the header in
// sale, each line in sale_line, its stock out in stock_move, and its quantity in tulult under the
// sale's id (which the main window subtracts from the loaded stock), and returns that id in full_id.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace FTulult
{
    public class PMain : TulburBase
    {
        public string guid = string.Empty;
        // Handed over by the caller; the sale tables have no place for them.
        public string ehealth_jor_key = string.Empty;
        public bool IsPartner1;
        // The saved sale's id; empty while nothing is saved.
        public string full_id = string.Empty;
        public bool IsForcePrint;
        // Nothing here asks the caller to clear the receipt when payment is cancelled.
        public bool is_deleteposmove_grid;
        private CheckBox printCheck = new CheckBox();

        public PMain()
        {
            printCheck.Text = "Баримт хэвлэх";
            printCheck.Location = new Point(470, 12);
            printCheck.Size = new Size(200, 24);
            printCheck.CheckedChanged += delegate { IsForcePrint = printCheck.Checked; };
            bottomPanel.Controls.Add(printCheck);
        }

        protected override bool Save()
        {
            SqlTransaction tran = null;
            try
            {
                if (Conn.State != ConnectionState.Open)
                {
                    Conn.Open();
                }
                tran = Conn.BeginTransaction();
                SqlCommand head = new SqlCommand("insert into sale (sale_date, total, paid, guid, user_id, warehouse_id) values (@sale_date, @total, @paid, @guid, @user_id, @warehouse_id); select cast(scope_identity() as int)", Conn, tran);
                head.Parameters.Add("@sale_date", SqlDbType.DateTime).Value = DateTime.Now;
                head.Parameters.Add("@total", SqlDbType.Decimal).Value = tbTotal.Value;
                head.Parameters.Add("@paid", SqlDbType.Decimal).Value = tbTulsunDun.Value;
                head.Parameters.Add("@guid", SqlDbType.NVarChar, 50).Value = guid;
                head.Parameters.Add("@user_id", SqlDbType.Int).Value = UserID;
                head.Parameters.Add("@warehouse_id", SqlDbType.Int).Value = DefaultSettings.active_warehouse_id;
                int saleId = Convert.ToInt32(head.ExecuteScalar());
                head.Dispose();
                foreach (DataRow row in dt_grid.Rows)
                {
                    decimal qty = Num(row, "in_qty");
                    SqlCommand line = new SqlCommand("insert into sale_line (sale_id, product_id, qty, price, discount, amount) values (@sale_id, @product_id, @qty, @price, @discount, @amount); "
                        + "insert into stock_move (product_id, warehouse_id, move_date, qty_in, qty_out, sale_id) values (@product_id, @warehouse_id, @move_date, 0, @qty, @sale_id); "
                        + "insert into tulult (barcode, too, tooful, move_type) values (@barcode, @qty, 0, @move_type)", Conn, tran);
                    line.Parameters.Add("@sale_id", SqlDbType.Int).Value = saleId;
                    line.Parameters.Add("@product_id", SqlDbType.Int).Value = Convert.ToInt32(row["product_id"]);
                    line.Parameters.Add("@qty", SqlDbType.Decimal).Value = qty;
                    line.Parameters.Add("@price", SqlDbType.Decimal).Value = Num(row, "price");
                    line.Parameters.Add("@discount", SqlDbType.Decimal).Value = Num(row, "exp_qty");
                    line.Parameters.Add("@amount", SqlDbType.Decimal).Value = LineAmount(row);
                    line.Parameters.Add("@warehouse_id", SqlDbType.Int).Value = DefaultSettings.active_warehouse_id;
                    line.Parameters.Add("@move_date", SqlDbType.DateTime).Value = DateTime.Now;
                    line.Parameters.Add("@barcode", SqlDbType.NVarChar, 50).Value = row["barcode"].ToString();
                    line.Parameters.Add("@move_type", SqlDbType.NVarChar, 50).Value = saleId.ToString();
                    line.ExecuteNonQuery();
                    line.Dispose();
                }
                tran.Commit();
                full_id = saleId.ToString();
                IsDBChanged = true;
                return true;
            }
            catch (Exception ex)
            {
                if (tran != null)
                {
                    tran.Rollback();
                }
                SetOrShowErrMsg(ex.Message);
                return false;
            }
        }
    }
}
