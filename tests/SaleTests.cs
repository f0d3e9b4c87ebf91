// The sale window (issue 5): sign-in, the start-up, stock reload, selling by barcode, editing the basket
// and the look-ups, through the main window's own editors, keys and dialogs; then the pricing rules.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PluginInterface;
using Xunit;

namespace Pos.Tests
{
    public class SaleTests
    {
        // Signs in, keeping the messages of the start-up, and opens the sale window with the stock loaded.
        static RENVERA.MainForm Open(SqlConnection conn, out Harness.UiThread ui)
        {
            Harness.Messages.Clear();
            return Harness.OpenSaleWindow(conn, out ui);
        }

        // Runs action on the window's thread and answers the message boxes it opens until it returns.
        static void Do(Control control, Action action)
        {
            bool done = false;
            Harness.Post(control, () =>
            {
                try
                {
                    action();
                }
                finally
                {
                    done = true;
                }
            });
            for (int i = 0; i < 300 && !done; i++)
            {
                Harness.AnswerMessages();
                Thread.Sleep(100);
            }
        }

        static void Press(Control control, Keys key)
        {
            Do(control, () => typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) }));
        }

        static void Scan(RENVERA.MainForm main, string code)
        {
            TextEdit box = Harness.Field<TextEdit>(main, "barcodeEdit");
            Do(box, () => box.Text = code);
            Press(box, Keys.Enter);
        }

        // The basket as barcode:quantity:price:discount:net:amount lines.
        static string Basket(RENVERA.MainForm main)
        {
            List<string> lines = new List<string>();
            foreach (DataRow row in Harness.Field<DataTable>(main, "itemsTable").Rows)
            {
                lines.Add(string.Format("{0}:{1}:{2}:{3}:{4}:{5}", row["barcode"], row["in_qty"], row["price"], row["exp_qty"], row["qty"], row["amt"]));
            }
            return string.Join(" ", lines);
        }

        // The rules are the main window's own methods; they read no control, so they run on a window
        // object whose constructor never ran (no controls are made).
        static object Rules(string method, params object[] args)
        {
            object main = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(RENVERA.MainForm));
            return typeof(RENVERA.MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, args);
        }

        static decimal Total(RENVERA.MainForm main)
        {
            return Harness.On(main, () => Harness.Field<CalcEdit>(main, "profitEdit").Value);
        }

        [Fact]
        public void SignInRefusesAnEmptyNameOrPasswordAndAWrongPasswordThenSignsIn()
        {
            SqlConnection conn = Harness.Shop();
            FormPlugin.DBRes.conn = conn;
            FormPlugin.is_db_online = true;
            StartupForm form = null;
            DialogResult result = DialogResult.None;
            Harness.UiThread ui = new Harness.UiThread(() =>
            {
                form = new StartupForm();
                result = form.ShowDialog();
            });
            Harness.WaitForForm(f => f is StartupForm);
            Harness.Messages.Clear();
            foreach (string[] entry in new string[][] { new string[] { "", "pw" }, new string[] { "ann", "" }, new string[] { "ann", "bad" }, new string[] { "ann", "pw" } })
            {
                Harness.On(form, () =>
                {
                    Harness.Field<Control>(form, "nameCombo").Text = entry[0];
                    Harness.Field<Control>(form, "passwordEdit").Text = entry[1];
                });
                Do(form, () => Harness.Field<Control>(form, "loginButton").GetType().GetMethod("PerformClick").Invoke(Harness.Field<Control>(form, "loginButton"), null));
            }
            Assert.True(ui.Join(10000));
            FormPlugin.is_db_online = false;
            Assert.Null(ui.Error);
            Assert.Equal(new string[] { "Хэрэглэгчийн нэрийг оруулна уу?", "Нууц үгээ оруулна уу?", "Нэвтрэх нэр эсвэл нууц үг буруу байна!" }, Harness.Messages.ToArray());
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(1, FormPlugin.UserID);
            Assert.Equal("ann", FormPlugin.UserLoginName);
            // The database picker listed the server's catalogs, this one among them.
            Assert.Contains(((DataTable)Harness.Field<LookUpEdit>(form, "db_lookup_ctl").Properties.DataSource).Select(), r => r["name"].ToString() == conn.Database);
        }

        [Fact]
        public void ASignedInCashierScansTwoKnownBarcodesAndAnUnknownOneAndAddsToALine()
        {
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(Harness.Shop(), out ui);
            // The start-up ends at its hidden permission query, in its own error message.
            Assert.Contains(Harness.Messages, m => m.Contains("137685269"));
            Assert.Contains("ann", main.Text);

            Scan(main, "1001");
            Scan(main, "1002");
            Scan(main, "1001");
            // An unknown barcode asks whether to link it or create a product; cancelling adds nothing.
            TextEdit box = Harness.Field<TextEdit>(main, "barcodeEdit");
            Do(box, () => box.Text = "999");
            Harness.Post(box, () => typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) }));
            Harness.Answer(Harness.WaitForForm(f => f is PluginForms.FD1), DialogResult.Cancel);
            // Three more of the bread: typed quantity, Enter in the quantity box adds them to its line.
            CalcEdit quantity = Harness.Field<CalcEdit>(main, "quantityEdit");
            Do(box, () => box.Text = "1002");
            Do(quantity, () => quantity.Value = 3);
            Press(quantity, Keys.Enter);

            Assert.Null(ui.Error);
            Assert.Equal("1001:2:1500:0:1500:3000 1002:4:2500:0:2500:10000", Basket(main));
            Assert.Equal(13000m, Total(main));
            Assert.Equal("2", Harness.On(main, () => Harness.Field<Control>(main, "recordCountLabel").Text));
            Harness.On(main, () => main.Close());
        }

        // Enter on an unknown barcode, then the FD1 answer "create a product".
        static void AskToCreate(RENVERA.MainForm main, string code)
        {
            TextEdit box = Harness.Field<TextEdit>(main, "barcodeEdit");
            Do(box, () => box.Text = code);
            Harness.Post(box, () => typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) }));
            Form question = Harness.WaitForForm(f => f is PluginForms.FD1);
            Harness.Post(question, () =>
            {
                foreach (Control control in question.Controls)
                {
                    if (control.Text == "Шинэ бараа үүсгэх")
                    {
                        ((Button)control).PerformClick();
                    }
                }
            });
        }

        [Fact]
        public void AnUnknownBarcodeCreatesAProductOnlyWithThePermissionToDoSo()
        {
            SqlConnection conn = Harness.Shop();
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(conn, out ui);
            Harness.Messages.Clear();
            AskToCreate(main, "777");
            Harness.WaitForForm(f => f.GetType().Name == "MessageBoxForm");
            Harness.AnswerMessages();
            Assert.Equal(new string[] { "Шинээр бараа үүсгэх эрх хүрхэгүй байна." }, Harness.Messages.ToArray());

            Harness.Exec(conn, "insert into modulePermissions (user_id, module_name, warehouse_id, perm) values (1, 'FCreateProduct', 1, 1)");
            AskToCreate(main, "777");
            Form create = Harness.WaitForForm(f => f is PluginForms.FCreateProduct);
            Assert.Equal("777", Harness.On(create, () => Harness.Field<TextEdit>(create, "tbBarCode").Text));
            Harness.On(create, () =>
            {
                Harness.Field<TextEdit>(create, "tbName").Text = "Цай";
                Harness.Field<CalcEdit>(create, "tbPrice").Value = 900;
                Harness.Field<CalcEdit>(create, "tbQty").Value = 4;
            });
            Harness.Post(create, () => ((Button)create.AcceptButton).PerformClick());
            Do(main, () => { });
            Assert.Equal(3, Convert.ToInt32(Harness.Scalar(conn, "select b.product_id from product_barcode b join product p on p.id = b.product_id where b.barcode = '777' and p.name = N'Цай' and p.price = 900")));
            Assert.Equal(4m, Convert.ToDecimal(Harness.Scalar(conn, "select sum(qty_in) from stock_move where product_id = 3 and warehouse_id = 1")));
            // The window reloaded its stock, the new product among it.
            Assert.Equal(4m, Convert.ToDecimal(Harness.Field<DataSet>(main, "dataSet").Tables[main.ItemTableName].Select("id = 3")[0]["uldegdel"]));
            Harness.On(main, () => main.Close());
        }

        // The batch chooser's first-expiry-first-out proposal: expired batches are passed over, what the
        // receipt already takes from a batch is not offered again, and a shortfall is left open.
        [Fact]
        public void TheBatchChooserTakesTheEarliestUnexpiredBatchesFirst()
        {
            PluginForms.FChooseSeriesNo chooser = new PluginForms.FChooseSeriesNo();
            DataTable batches = chooser.ds.Tables[chooser.tSeries];
            batches.Columns.Add("is_validate_error", typeof(int));
            batches.Rows.Add(1, "1", "A", 100m, new DateTime(2030, 1, 1), 5m, false, null, null, 0);
            batches.Rows.Add(2, "1", "B", 100m, new DateTime(2020, 1, 1), 5m, false, null, null, 1);
            batches.Rows.Add(3, "1", "C", 100m, new DateTime(2029, 1, 1), 3m, false, null, null, 0);
            batches.Rows.Add(4, "1", "D", 100m, new DateTime(2031, 1, 1), 9m, false, null, null, 0);
            chooser.dtTemp_Used_Series.Rows.Add("C", 100m, new DateTime(2029, 1, 1), 1m, "C");
            chooser.is_use_InQty = true;
            chooser.tbQtyZarlaga.Value = 9;
            chooser.SelectProperRow(false);
            List<string> taken = new List<string>();
            foreach (DataRow row in batches.Rows)
            {
                taken.Add(row["group_num"] + ":" + (row["used"].Equals(true) ? string.Format("{0:0.##}", row["exp_qty"]) : "-"));
            }
            Assert.Equal("A:5 B:- C:2 D:2", string.Join(" ", taken));
            Assert.Equal(new DateTime(2029, 1, 1), chooser.date_end);

            chooser.tbQtyZarlaga.Value = 30;
            chooser.SelectProperRow(false);
            Assert.Equal(16m, Convert.ToDecimal(batches.Compute("sum(exp_qty)", "used = true")));
            chooser.Dispose();
        }

        // The shop with milk's batches (product_series values of product_id 1), its sale window open, and the
        // warehouse switched to selling by batch after the stock load.
        static RENVERA.MainForm OpenBatchWarehouse(string batches, out Harness.UiThread ui)
        {
            SqlConnection conn = Harness.Shop();
            Harness.Exec(conn, "insert into product_series (product_id, warehouse_id, group_num, exp_date, price, qty) values " + batches);
            RENVERA.MainForm main = Open(conn, out ui);
            typeof(RENVERA.MainForm).GetField("useSeries", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, true);
            return main;
        }

        // A warehouse that sells by batch without showing the chooser takes the earliest unexpired batch itself
        // (here before its batch table has loaded in the background).
        [Fact]
        public void ABatchWarehouseWithoutTheChooserSellsFromTheEarliestUnexpiredBatch()
        {
            Harness.UiThread ui;
            RENVERA.MainForm main = OpenBatchWarehouse("(1, 1, 'A', '2020-01-01', 1500, 5), (1, 1, 'B', '2031-01-01', 1500, 5), (1, 1, 'C', '2030-01-01', 1500, 5)", out ui);
            Harness.Messages.Clear();
            Scan(main, "1001");
            Assert.Empty(Harness.Messages);
            Assert.Equal("1001:1:1500:0:1500:1500", Basket(main));
            Assert.Equal("C", Harness.Field<DataTable>(main, "itemsTable").Rows[0]["group_num"]);
            Harness.On(main, () => main.Close());
        }

        // A number typed in the item look-up that is no item's id or name clears the entry fields; the value change
        // and the Enter key run on the window's thread, so an error they throw reaches the test.
        [Fact]
        public void ALookupNumberThatNamesNoItemClearsTheEntryFields()
        {
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(Harness.Shop(), out ui);
            TextBox box = Harness.Field<TextBox>(Harness.Field<GridLookUpEdit>(main, "itemLookUp"), "Box");
            Control name = Harness.Field<Control>(main, "productNameLabel");
            Harness.On(main, () =>
            {
                name.Text = "1 - Сүү";
                box.Text = "99";
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
            });
            Assert.Equal("", Harness.On(main, () => name.Text));
            Assert.Equal("", Basket(main));
            Harness.On(main, () => main.Close());
        }

        // The batch table that loads in the background after a refresh holds the active warehouse's batches only.
        [Fact]
        public void TheBackgroundBatchLoadTakesTheActiveWarehousesBatches()
        {
            Harness.UiThread ui;
            RENVERA.MainForm main = OpenBatchWarehouse("(1, 1, 'A', '2031-01-01', 1500, 5), (1, 2, 'W2', '2031-01-01', 1500, 5)", out ui);
            Do(main, () => Harness.Field<Button>(main, "refreshButton").PerformClick());
            DataSet data = Harness.Field<DataSet>(main, "dataSet");
            for (int i = 0; i < 300 && !data.Tables.Contains("buyorder"); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(new object[] { "A" }, Array.ConvertAll(data.Tables["buyorder"].Select(), r => r["group_num"]));
            Harness.On(main, () => main.Close());
        }

        [Fact]
        public void AnEmptyBarcodeEndsInItsOwnMessage()
        {
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(Harness.Shop(), out ui);
            Harness.Messages.Clear();
            Press(Harness.Field<CalcEdit>(main, "quantityEdit"), Keys.Enter);
            Assert.Equal(new string[] { "Илэрц/Баркод хоосон байна..." }, Harness.Messages.ToArray());
            Assert.Equal("", Basket(main));
            Harness.On(main, () => main.Close());
        }

        [Fact]
        public void RefreshReloadsTheStockOnHand()
        {
            SqlConnection conn = Harness.Shop();
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(conn, out ui);
            Harness.Exec(conn, "insert into stock_move (product_id, warehouse_id, qty_in, qty_out) values (1, 1, 0, 4), (1, 2, 50, 0)");
            Do(main, () => Harness.Field<Button>(main, "refreshButton").PerformClick());
            DataTable items = Harness.Field<DataSet>(main, "dataSet").Tables[main.ItemTableName];
            Assert.Equal(6m, Convert.ToDecimal(items.Select("id = 1")[0]["uldegdel"]));
            Assert.Equal(5m, Convert.ToDecimal(items.Select("id = 2")[0]["uldegdel"]));
            Harness.On(main, () => main.Close());
        }

        [Fact]
        public void ABasketIsParkedAndRestoredAndF8AsksBeforeDeleting()
        {
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(Harness.Shop(), out ui);
            Scan(main, "1001");
            Scan(main, "1002");
            Do(main, () => Harness.Field<Control>(main, "takeSnapshotButton").GetType().GetMethod("PerformClick").Invoke(Harness.Field<Control>(main, "takeSnapshotButton"), null));
            Assert.Equal("", Basket(main));
            List<SimpleButton> parked = Harness.Field<List<SimpleButton>>(main, "snapshotButtons");
            Assert.Single(parked);
            Do(main, () => parked[0].PerformClick());
            Assert.Equal("1001:1:1500:0:1500:1500 1002:1:2500:0:2500:2500", Basket(main));
            Assert.Equal(4000m, Total(main));
            Assert.Empty(parked);

            // F8 asks first; No keeps the line.
            ToolStripMenuItem f8 = Harness.Field<ToolStripMenuItem>(main, "deleteRowMenuItem");
            Harness.Post(main, () => f8.PerformClick());
            Harness.Answer(Harness.WaitForForm(f => f.GetType().Name == "MessageBoxForm"), DialogResult.No);
            Harness.On(main, () => { });
            Assert.Equal(2, Harness.Field<DataTable>(main, "itemsTable").Rows.Count);
            Assert.Null(ui.Error);
            Harness.On(main, () => main.Close());
        }

        [Fact]
        public void ThePriceCheckerAndTheInfoDialogOpenOverTheItemTable()
        {
            Harness.UiThread ui;
            RENVERA.MainForm main = Open(Harness.Shop(), out ui);
            // F9 (the context menu's priceViewMenuItem shortcut) runs ShowPriceViewClick.
            Harness.Post(main, () => Harness.Call(main, "ShowPriceViewClick", null, null));
            Form price = Harness.WaitForForm(f => f.GetType().Name == "FSeePrice");
            Assert.Equal(2, Harness.Field<DataSet>(price, "ds").Tables[main.ItemTableName].Rows.Count);
            Harness.Answer(price, DialogResult.Cancel);
            // A click on the hint label runs OpenInformForm.
            Harness.Post(main, () => Harness.Call(main, "OpenInformForm", null, null));
            Form inform = Harness.WaitForForm(f => f.GetType().Name == "FInform");
            Assert.Equal(2, Harness.Field<DataSet>(inform, "ds").Tables[main.ItemTableName].Rows.Count);
            Harness.Answer(inform, DialogResult.Cancel);
            Harness.On(main, () => { });
            Assert.Null(ui.Error);
            Harness.On(main, () => main.Close());
        }

        // Pack pricing: whole packs at the pack price, the loose rest at the unit sale price, when the
        // setting is on and the product has a pack size and a sale price.
        [Theory]
        [InlineData(15, 10, 100, 12, true, 106.6667)]
        [InlineData(20, 10, 100, 12, true, 100)]
        [InlineData(15, 10, 100, 12, false, 100)]
        [InlineData(15, 1, 100, 12, true, 100)]
        [InlineData(15, 10, 100, 0, true, 100)]
        [InlineData(0, 10, 100, 12, true, 100)]
        public void PackPricing(decimal quantity, decimal mulQty, decimal price, decimal salePrice, bool saleUnit, decimal expected)
        {
            DataTable item = new DataTable();
            item.Columns.Add("mul_qty", typeof(decimal));
            item.Columns.Add("price", typeof(decimal));
            item.Columns.Add("sale_price", typeof(decimal));
            DataRow row = item.Rows.Add(mulQty, price, salePrice);
            FormPlugin.DefaultSettings.is_use_sale_price_unit = saleUnit;
            decimal result = 0;
            result = (decimal)Rules("CalculateUnitPrice", quantity, row);
            FormPlugin.DefaultSettings.is_use_sale_price_unit = false;
            Assert.Equal(expected, Math.Round(result, 4));
        }

        // A line's unit price, discount, discount percent, net price and amount: the price is per unit
        // (pack price / mul_qty); the warehouse discount applies from mx_qty packs on, or always with mx_qty 0.
        [Theory]
        [InlineData(3, 1000, 10, 100, 0, -1, "100:10:10:90:270")]
        [InlineData(30, 1000, 10, 100, 5, -1, "100:0:0:100:3000")]
        [InlineData(50, 1000, 10, 100, 5, -1, "100:10:10:90:4500")]
        [InlineData(2, 150, 1, 0, 0, 30, "150:30:20:120:240")]
        public void LinePricesAndDiscounts(decimal quantity, decimal price, decimal mulQty, decimal warehouseDiscount, decimal mxQty, decimal discount, string expected)
        {
            DataTable item = new DataTable();
            item.Columns.Add("mul_qty", typeof(decimal));
            item.Columns.Add("warehouse_id", typeof(string));
            item.Columns.Add("exp_qty", typeof(decimal));
            item.Columns.Add("mx_qty", typeof(decimal));
            DataRow meta = item.Rows.Add(mulQty, "1", warehouseDiscount, mxQty);
            DataTable lines = new DataTable();
            foreach (string column in new string[] { "in_qty", "price", "exp_qty", "percent", "qty", "amt", "intQty" })
            {
                lines.Columns.Add(column, typeof(double));
            }
            DataRow line = lines.NewRow();
            Rules("FillReceiptRow", line, quantity, price, meta, null, discount);
            Assert.Equal(expected, string.Format("{0:0.##}:{1:0.##}:{2:0.##}:{3:0.##}:{4:0.##}", line["price"], line["exp_qty"], line["percent"], line["qty"], line["amt"]));
        }
    }
}
