// FTulult.FTulbur_Offline: the payment window without a database. On payment it hands the sale back as
// tables: dt_moves (one header row) and dt_move_lines (one row per line), for the caller to keep.
using System;
using System.Data;
using System.Windows.Forms;

namespace FTulult
{
    public class FTulbur_Offline : TulburBase
    {
        public DataTable dt_moves = new DataTable("moves");
        public DataTable dt_move_lines = new DataTable("move_lines");
        public DateBox deDate = new DateBox();
        // The clock when payment was taken; the caller joins it to the chosen day.
        public DateTime systemdate = DateTime.Now;

        public FTulbur_Offline()
        {
            AddField("Огноо", deDate, 106);
            deDate.DateTime = DateTime.Today;
            dt_moves.Columns.Add("sale_date", typeof(DateTime));
            dt_moves.Columns.Add("total", typeof(decimal));
            dt_moves.Columns.Add("paid", typeof(decimal));
            dt_moves.Columns.Add("change", typeof(decimal));
            dt_move_lines.Columns.Add("product_id", typeof(string));
            dt_move_lines.Columns.Add("barcode", typeof(string));
            dt_move_lines.Columns.Add("qty", typeof(decimal));
            dt_move_lines.Columns.Add("price", typeof(decimal));
            dt_move_lines.Columns.Add("discount", typeof(decimal));
            dt_move_lines.Columns.Add("amount", typeof(decimal));
        }

        protected override bool Save()
        {
            systemdate = DateTime.Now;
            dt_moves.Rows.Clear();
            dt_move_lines.Rows.Clear();
            dt_moves.Rows.Add(deDate.DateTime.Date + systemdate.TimeOfDay, tbTotal.Value, tbTulsunDun.Value, tbHariult.Value);
            foreach (DataRow row in dt_grid.Rows)
            {
                dt_move_lines.Rows.Add(row["product_id"].ToString(), row["barcode"].ToString(), Num(row, "in_qty"), Num(row, "price"), Num(row, "exp_qty"), LineAmount(row));
            }
            return true;
        }

        // The day editor. It stands in for DevExpress.XtraEditors.DateEdit, which stubs/DevExpress does
        // not have yet; the caller reads only its DateTime.
        public class DateBox : DateTimePicker
        {
            public DateTime DateTime
            {
                get { return Value; }
                set { Value = value; }
            }
        }
    }
}
