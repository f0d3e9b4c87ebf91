// PluginForms: the two answers to an unknown barcode: FAddBarcode adds the barcode to an existing
// product (product_barcode), FCreateProduct creates a product with that barcode (product,
// product_barcode, and an opening stock_move in the warehouse when a quantity is given).
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PluginInterface;

namespace PluginForms
{
    /// <summary>
    /// Links a scanned barcode to a product already in the catalogue by inserting one
    /// product_barcode row. Only the lookups' value and display members are set here; their lists
    /// come from outside this class.
    /// </summary>
    public class FAddBarcode : FormPlugin
    {
        /// <summary>
        /// Public so the caller can prefill the scanned barcode; Save trims it before checking and
        /// inserting it.
        /// </summary>
        public TextEdit tbBarcode = new TextEdit();
        // Both list the window's item table (id = code = product id, name); choosing in one shows the
        // same product in the other.
        public LookUpEdit lueProductCode = new LookUpEdit();
        public LookUpEdit lueProductName = new LookUpEdit();

        public FAddBarcode()
        {
            DialogLayout.Frame(this, "Бараанд баркод нэмэх", 420, 160);
            DialogLayout.Label(this, "Баркод:", 15, 18);
            DialogLayout.Place(this, tbBarcode, 110, 15, 290);
            DialogLayout.Label(this, "Код:", 15, 53);
            DialogLayout.Place(this, lueProductCode, 110, 50, 290);
            DialogLayout.Label(this, "Нэр:", 15, 88);
            DialogLayout.Place(this, lueProductName, 110, 85, 290);
            // Both lookups hold the product id as their value, so either one yields the id Save
            // inserts; only the shown column differs.
            lueProductCode.Properties.ValueMember = "id";
            lueProductCode.Properties.DisplayMember = "code";
            lueProductName.Properties.ValueMember = "id";
            lueProductName.Properties.DisplayMember = "name";
            // A change copies the id into the other lookup, and that copy fires the other handler,
            // whose Sync then finds the values equal and stops, so the pair never loops.
            lueProductCode.EditValueChanged += delegate { Sync(lueProductCode, lueProductName); };
            lueProductName.EditValueChanged += delegate { Sync(lueProductName, lueProductCode); };
            DialogLayout.OkCancel(this, Save);
        }

        /// <summary>
        /// The Equals check ends the round trip described above; object.Equals also counts two
        /// nulls as equal.
        /// </summary>
        private static void Sync(LookUpEdit from, LookUpEdit to)
        {
            if (!Equals(from.EditValue, to.EditValue))
                to.EditValue = from.EditValue;
        }

        private void Save(object sender, EventArgs e)
        {
            // A blank or whitespace-only barcode, or a product value that NULL contains, keeps the
            // dialog open with a prompt.
            if (tbBarcode.Text.Trim() == string.Empty || NULL.Contains(lueProductCode.EditValue))
            {
                MessageBox.Show(this, "Баркод болон бараагаа сонгоно уу.");
                return;
            }
            try
            {
                // The values go in as parameters, so quotes in a barcode need no escaping; the
                // barcode is trimmed and sent as NVarChar(50).
                using (SqlCommand cmd = new SqlCommand("INSERT INTO product_barcode (barcode, product_id) VALUES (@barcode, @product_id)", Conn))
                {
                    cmd.Parameters.Add("@barcode", SqlDbType.NVarChar, 50).Value = tbBarcode.Text.Trim();
                    cmd.Parameters.Add("@product_id", SqlDbType.Int).Value = Convert.ToInt32(lueProductCode.EditValue);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // A failed insert shows the database's message and returns before DialogResult is
                // set, so the dialog stays open for another try.
                MessageBox.Show(this, ex.Message);
                return;
            }
            // Setting DialogResult closes a modal dialog and tells the caller the row was saved.
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Creates a new product for an unknown barcode: first the product row, then its barcode row
    /// with the new id, then an opening stock row when the quantity is above zero.
    /// </summary>
    public class FCreateProduct : FormPlugin
    {
        // false shows the fields read-only.
        public bool isEditable = true;
        // The warehouse an opening quantity goes into.
        public int warehouse_id;
        public TextEdit tbBarCode = new TextEdit();
        public TextEdit tbName = new TextEdit();
        private CalcEdit tbPrice = new CalcEdit();
        private CalcEdit tbQty = new CalcEdit();

        public FCreateProduct()
        {
            DialogLayout.Frame(this, "Шинэ бараа", 420, 195);
            DialogLayout.Label(this, "Баркод:", 15, 18);
            DialogLayout.Place(this, tbBarCode, 130, 15, 270);
            DialogLayout.Label(this, "Нэр:", 15, 53);
            DialogLayout.Place(this, tbName, 130, 50, 270);
            DialogLayout.Label(this, "Зарах үнэ:", 15, 88);
            DialogLayout.Place(this, tbPrice, 130, 85, 270);
            DialogLayout.Label(this, "Эхний үлдэгдэл:", 15, 123);
            DialogLayout.Place(this, tbQty, 130, 120, 270);
            DialogLayout.OkCancel(this, Save);
            // ReadOnly is applied on Load rather than in the constructor, so a caller may change
            // isEditable after creating the form but before showing it.
            Load += delegate
            {
                tbName.Properties.ReadOnly = !isEditable;
                tbPrice.Properties.ReadOnly = !isEditable;
                tbQty.Properties.ReadOnly = !isEditable;
            };
        }

        private void Save(object sender, EventArgs e)
        {
            // When the fields are read-only, OK saves nothing and the dialog stays open.
            if (!isEditable)
                return;
            if (tbBarCode.Text.Trim() == string.Empty || tbName.Text.Trim() == string.Empty)
            {
                MessageBox.Show(this, "Баркод болон нэрээ оруулна уу.");
                return;
            }
            try
            {
                int id;
                // OUTPUT INSERTED.id returns the generated key as the scalar result, which the
                // next two inserts need; the one entered price fills both price and sale_price.
                using (SqlCommand cmd = new SqlCommand("INSERT INTO product (name, price, sale_price) OUTPUT INSERTED.id VALUES (@name, @price, @price)", Conn))
                {
                    cmd.Parameters.Add("@name", SqlDbType.NVarChar, 200).Value = tbName.Text.Trim();
                    cmd.Parameters.Add("@price", SqlDbType.Decimal).Value = tbPrice.Value;
                    id = Convert.ToInt32(cmd.ExecuteScalar());
                }
                using (SqlCommand cmd = new SqlCommand("INSERT INTO product_barcode (barcode, product_id) VALUES (@barcode, @product_id)", Conn))
                {
                    cmd.Parameters.Add("@barcode", SqlDbType.NVarChar, 50).Value = tbBarCode.Text.Trim();
                    cmd.Parameters.Add("@product_id", SqlDbType.Int).Value = id;
                    cmd.ExecuteNonQuery();
                }
                // A quantity of zero or less writes no stock_move. For example, a quantity of 5
                // writes one row with qty_in 5 for the new id in warehouse_id.
                if (tbQty.Value > 0)
                {
                    using (SqlCommand cmd = new SqlCommand("INSERT INTO stock_move (product_id, warehouse_id, qty_in) VALUES (@product_id, @warehouse_id, @qty)", Conn))
                    {
                        cmd.Parameters.Add("@product_id", SqlDbType.Int).Value = id;
                        // warehouse_id stays 0 unless the caller sets it before Save runs.
                        cmd.Parameters.Add("@warehouse_id", SqlDbType.Int).Value = warehouse_id;
                        cmd.Parameters.Add("@qty", SqlDbType.Decimal).Value = tbQty.Value;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
