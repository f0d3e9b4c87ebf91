// Issue 7: the main window's module menus. One signed-in sale window (started once for the class) opens each
// module through its own menu handler, the settings behind the password prompt, the launcher that plug-ins
// call (FormPlugin.onSenderCallModule), export/import and the e-receipt sync.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using PluginInterface;
using Xunit;

namespace Pos.Tests
{
    /// <summary>
    /// Drives the main sale window's module handlers from the test thread and checks what each
    /// opened window loads, saves and leaves behind. The shared SaleWindow fixture seeds one
    /// catalog, signs ann in and keeps the window running on its own UI thread for every test in
    /// the class. Before each test the constructor points the plug-in statics at that window. Click
    /// posts a handler and hands back a flag, so the test can find the modal module with Module,
    /// read its rows with Rows, edit them and press its buttons, and only then wait with Returned
    /// for the handler to come back. HomeMessages and NextMessage read what the window reported, on
    /// its message panel or in a message box.
    /// </summary>
    public class ModuleTests : IClassFixture<ModuleTests.SaleWindow>
    {
        // The sale window signed in as ann (id 1) over a catalog with two products in stock and a row in each
        // module's table; ann may open com_settings and sto_product_category from a plug-in.
        public class SaleWindow : IDisposable
        {
            /// <summary>
            /// The one connection over the new catalog; the constructor hands it to FormPlugin, and
            /// the module loop checks that every module receives this same object.
            /// </summary>
            public SqlConnection Conn;
            public RENVERA.MainForm Main;
            /// <summary>
            /// The thread the main window runs on; its Error is checked once the module loop has
            /// finished.
            /// </summary>
            public Harness.UiThread Ui;

            /// <summary>
            /// Runs once for the whole class, so every test sees the data these inserts leave and
            /// any change an earlier test saved.
            /// </summary>
            public SaleWindow()
            {
                Conn = Harness.Open(Harness.NewCatalog());
                // The later rows refer to ids 1 and 2, the ids that the first user, warehouse,
                // products and partner get in the new catalog. Each module's table gets at least
                // one row so that the module loop's count check has rows to compare. The
                // com_proc_dispatcher_input rows are the names a plug-in may open for user 1:
                // 'sto_product_category' is among them, while tCart has no row.
                string[] rows =
                {
                    "insert into users (user_name, password, role_id) values ('ann', 'pw', 1)",
                    "insert into tWarehouse (name) values ('main')",
                    "insert into product (name, price) values ('milk', 2500)",
                    "insert into product (name, price) values ('bread', 1800)",
                    "insert into product_barcode (barcode, product_id) values ('111', 1)",
                    "insert into product_barcode (barcode, product_id) values ('222', 2)",
                    "insert into stock_move (product_id, warehouse_id, qty_in) values (1, 1, 10)",
                    "insert into stock_move (product_id, warehouse_id, qty_in) values (2, 1, 10)",
                    "insert into sale (total, paid, user_id, warehouse_id) values (2500, 2500, 1, 1)",
                    "insert into modulePermissions (user_id, module_name, warehouse_id, perm) values (1, '137685509', 1, 1)",
                    "insert into com_proc_dispatcher_input (user_id, form_name) values (1, 'com_settings')",
                    "insert into com_proc_dispatcher_input (user_id, form_name) values (1, 'com_settings_purchaseorder')",
                    "insert into com_proc_dispatcher_input (user_id, form_name) values (1, 'sto_product_category')",
                    "insert into com_proc_dispatcher_input (user_id, form_name) values (1, 'nosuchmodule')",
                    "insert into role (name) values ('cashier')",
                    "insert into partner (name, reg_no) values ('Supplier', '1234567')",
                    "insert into product_category (name) values ('dairy')",
                    "insert into product_bundle (product_id, item_product_id, qty) values (1, 2, 1)",
                    "insert into sale_return (product_id, qty) values (1, 1)",
                    "insert into order_buy (partner_id, product_id, qty) values (1, 1, 5)",
                    "insert into order_sent (partner_id, product_id, qty) values (1, 1, 5)",
                    "insert into order_sell (partner_id, product_id, qty) values (1, 1, 5)",
                    "insert into order_offer (partner_id, product_id, qty) values (1, 1, 5)",
                    "insert into jor (jor_key, note) values ('J1', 'note')",
                    "insert into cart (name) values ('cart 1')",
                    "insert into kass (name) values ('kass 1')",
                    "insert into pos_machine (name, terminal_id) values ('pos 1', 'T1')",
                    "insert into phoneapp_setting (name, value) values ('key', 'value')",
                };
                // Runs in array order, so rows that refer to an id come after the row that creates
                // it; a failing insert stops the fixture at that row.
                foreach (string sql in rows)
                {
                    Harness.Exec(Conn, sql);
                }
                // Handlers of windows that other tests left open would answer a plug-in too.
                FormPlugin.onSenderCallModule = null;
                // Signs in as ann with 'pw', the same password the settings test types into the
                // prompt; the out parameter returns the window's UI thread.
                Main = Harness.StartMainForm(Conn, "ann", "pw", out Ui);
            }

            /// <summary>
            /// Closes the window on its own thread; every exception is swallowed, so disposing the
            /// fixture never fails the class.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    Harness.On(Main, () => Main.Close());
                }
                catch (Exception)
                {
                }
            }
        }

        readonly SaleWindow w;

        /// <summary>
        /// xUnit builds a new instance for every test, so these resets run before each one. The
        /// export folder is emptied so that the import test starts from its 'no folder' case.
        /// </summary>
        public ModuleTests(SaleWindow window)
        {
            w = window;
            // Message boxes that earlier tests left open would be taken for this test's own.
            Harness.AnswerMessages();
            FormPlugin.DBRes.conn = w.Conn;
            FormPlugin.UserID = 1;
            FormPlugin.DefaultSettings.ExportImport_Folder = string.Empty;
        }

        // Runs the main window's handler as its menu item's click does, and returns a flag set once it has returned.
        ManualResetEvent Click(string handler)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            // Posted rather than run synchronously, because a module handler shows a modal window
            // and returns only after the test has closed it.
            Harness.Post(w.Main, () =>
            {
                try
                {
                    // Called with a null sender and empty event args, as a menu click passes them;
                    // Harness.Call may wrap the handler's exception, so the inner one is kept when
                    // there is one.
                    Harness.Call(w.Main, handler, null, EventArgs.Empty);
                }
                catch (Exception e)
                {
                    handlerError = e.InnerException ?? e;
                }
                // Set after an exception too, so that Returned fails on handlerError instead of
                // timing out.
                done.Set();
            });
            return done;
        }

        /// <summary>
        /// Written on the UI thread and read by Returned only after done is set; being an instance
        /// field, it starts as null in each test.
        /// </summary>
        Exception handlerError;

        // Waits for the handler to return, and fails with what it threw.
        void Returned(ManualResetEvent done)
        {
            // Waits up to 30 seconds for the handler to return.
            Assert.True(done.WaitOne(30000));
            Assert.Null(handlerError);
        }

        static Form Module(string typeName)
        {
            // Waits for any open form whose full type name matches exactly, such as
            // 'Sto_Product.PMain'.
            return Harness.WaitForForm(f => f.GetType().FullName == typeName);
        }

        // The module's rows once it has loaded them; a message box in their place fails with its text.
        static DataTable Rows(Form module)
        {
            // Polls up to 100 times with 100 ms pauses, about ten seconds, and then throws a
            // TimeoutException naming the module.
            for (int i = 0; i < 100; i++)
            {
                // Reads the module's Table field on the module's own thread; null means its load
                // has not finished yet.
                DataTable rows = Harness.On(module, () => Harness.Field<DataTable>(module, "Table"));
                if (rows != null)
                {
                    return rows;
                }
                // A visible message box while Table is still null counts as the load's error. Its
                // text is read, the box is answered OK so it cannot block later steps, and the
                // test fails with the module's type name and that text.
                foreach (Form box in Harness.OpenForms())
                {
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                    {
                        string text = Harness.Field<string>(box, "msgbox_text");
                        Harness.Answer(box, DialogResult.OK);
                        Assert.Fail(module.GetType().FullName + ": " + text);
                    }
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(module.GetType().FullName + " loaded no rows");
        }

        static void Press(Form form, string button)
        {
            // Finds the Button held in the named field and clicks it on the form's own thread.
            Harness.On(form, () => Harness.Field<Button>(form, button).PerformClick());
        }

        // The texts on the sale window's message panel (ShowHomeMessage), once its queued updates have run.
        List<string> HomeMessages()
        {
            return Harness.On(w.Main, () =>
            {
                List<string> texts = new List<string>();
                // Every child control of messagePanel counts as one message. The list keeps
                // control order, so two calls can be compared with Assert.Equal.
                foreach (Control control in Harness.Field<Control>(w.Main, "messagePanel").Controls)
                {
                    texts.Add(control.Text);
                }
                return texts;
            });
        }

        static string NextMessage()
        {
            // Takes the first message box found, returns its text and answers it OK so the code
            // that showed it can go on.
            Form box = Harness.WaitForForm(f => f.GetType().Name == "MessageBoxForm");
            string text = Harness.Field<string>(box, "msgbox_text");
            Harness.Answer(box, DialogResult.OK);
            return text;
        }

        [Fact]
        public void PermissionStepEndsAtItsHiddenQueryAndTheModuleItemsKeepTheirDesignState()
        {
            // The permission query is hidden text (StringTable.sj(137685269)): its own error message ends the start.
            Assert.Contains(Harness.Messages, m => m.Contains("137685269"));
            // Each of these five items must still be disabled once the start has ended.
            foreach (string item in new[] { "productEditorMenuItem", "productCategoriesMenuItem", "partnersMenuItem", "openingBalanceMenuItem", "modulePermissionsMenuItem" })
            {
                Assert.False(Harness.On(w.Main, () => Harness.Field<ToolStripItem>(w.Main, item).Enabled), item);
            }
            // The start also left no command pending: pendingCommand is the empty string.
            Assert.Equal(string.Empty, Harness.Field<string>(w.Main, "pendingCommand"));
        }

        [Fact]
        public void EachModuleMenuItemOpensItsWindowOverTheMainConnectionAndReturns()
        {
            // Pairs of handler name and the full type name of the window it must open; the loop
            // runs them in this order on the one shared window.
            string[,] items =
            {
                { "OpenProductEditor", "Sto_Product.PMain" }, { "OpenProductCategories", "Sto_Product_Category.PMain" },
                { "OpenStockMove", "Sto_Move.PMain" }, { "OpenPosMove", "Pos_Move.PMain" },
                { "OpenDotoodMove", "Sto_Move_Dotood.PMain" }, { "OpenZarlagaMove", "Sto_Move_Zarlaga.PMain" },
                { "OpenSolioMove", "Sto_Move_Solio.PMain" }, { "OpenSolioReport", "Sto_Move_Solio_Rep.PMain" },
                { "OpenPosMoveButsaalt", "Pos_Move_Butsaalt.PMain" }, { "OpenStockMoveButsaalt", "Sto_Move_Butsaalt.PMain" },
                { "OpenOpeningBalance", "Sto_EhniiUldegdel.PMain" }, { "OpenStockCounting", "Sto_Counting.PMain" },
                { "OpenProductReport", "Sto_Product_Report.PMain" }, { "OpenAllProductReport", "Sto_Product_RepALL.PMain" },
                { "OpenMinusProductReport", "Sto_Product_RepMinus.PMain" }, { "OpenZarlagaSummary", "Sto_Zarlaga_Tovchoo.PMain" },
                { "OpenStockMoveHistory", "Sto_Move_History.PMain" }, { "OpenHyamdral", "Sto_Hyamdral.PMain" },
                { "OpenProductBags", "Sto_Product_Bagts.PMain" }, { "OpenCostRefresh", "Sto_Refresh_Cost.PMain" },
                { "OpenBuyOrders", "Sto_Order_Buy.PMain" }, { "OpenSentOrders", "Sto_Order_Sent.PMain" },
                { "OpenSellOrders", "Sto_Order_Sell.PMain" }, { "OpenOfferOrders", "Sto_Order_Offer.PMain" },
                { "OpenPartners", "Acc_Partner.PMain" }, { "OpenCart", "tCart.PMain" }, { "OpenCashRegisters", "tKass.PMain" },
                { "OpenPosMachines", "tPosMachine.PMain" }, { "OpenUserManagement", "ManageUser.PMain" },
                { "OpenRoleManagement", "tRole.PMain" }, { "OpenModulePermissions", "tModulePermission.PMain" },
                { "OpenUserActionLog", "tUserActionLog.PMain" }, { "OpenJournal", "Journal_Jor.PMain" },
                { "OpenPrinterSettings", "com_settings_printer.PMain" }, { "OpenPhoneAppSettings", "com_settings_phoneapp.PMain" },
            };
            for (int i = 0; i < items.GetLength(0); i++)
            {
                ManualResetEvent done = Click(items[i, 0]);
                Form module = Module(items[i, 1]);
                // Assert.Same requires the module to hold the very connection object from the
                // fixture, not another connection to the same catalog.
                Assert.Same(w.Conn, Harness.Field<SqlConnection>(module, "Conn"));
                DataTable rows = Rows(module);
                // Only a module with no reportQuery gets the count check: its loaded rows must
                // equal count(*) of its tableName and be more than zero. For example, the product
                // table seeded with milk and bread must show 2 rows, or 1 if the bread test has
                // already run.
                if (Harness.Field<string>(module, "reportQuery") == null)
                {
                    string table = Harness.Field<string>(module, "tableName");
                    Assert.Equal(Convert.ToInt32(Harness.Scalar(w.Conn, "select count(*) from [" + table + "]")), rows.Rows.Count);
                    Assert.True(rows.Rows.Count > 0, table);
                }
                // Closing the module lets the posted handler return; isDialogOpen must be false
                // again before the next item is clicked.
                Press(module, "closeButton");
                Returned(done);
                Assert.False(Harness.Field<bool>(w.Main, "isDialogOpen"));
            }
            // An exception the window's thread recorded at any point in the loop fails the test
            // here.
            Assert.Null(w.Ui.Error);
        }

        [Fact]
        public void ProductsSavedInTheModuleReloadTheSaleWindowAndDropBasketLinesOfGoneProducts()
        {
            // The start's hidden step stopped before the basket got its columns; BuildColumns is the start's own next step.
            DataTable basket = Harness.Field<DataTable>(w.Main, "itemsTable");
            // Runs on the window's thread. BuildColumns is called only when the table has no
            // columns yet, so running this test twice does not add the columns twice.
            Harness.On(w.Main, () =>
            {
                if (basket.Columns.Count == 0)
                {
                    Harness.Call(w.Main, "BuildColumns");
                }
                // Cleared first so that the basket holds exactly two lines, products 1 and 2,
                // whatever an earlier test left.
                basket.Rows.Clear();
                foreach (int product in new[] { 1, 2 })
                {
                    DataRow line = basket.NewRow();
                    line["product_id"] = product;
                    basket.Rows.Add(line);
                }
            });
            ManualResetEvent done = Click("OpenProductEditor");
            Form module = Module("Sto_Product.PMain");
            Rows(module);
            // The user deletes bread's row.
            Harness.On(module, () => Harness.Field<DataTable>(module, "Table").Select("name = 'bread'")[0].Delete());
            // The save must mark the module as changed; the checks after the handler returns
            // expect the window to have reloaded its products and dropped the basket line of
            // product 2.
            Press(module, "saveButton");
            Assert.True(Harness.Field<bool>(module, "IsDBChanged"));
            Press(module, "closeButton");
            Returned(done);

            // After the handler returns, bread's row is gone from the database, the basket keeps
            // only product 1's line, and the window's item table holds a single product.
            Assert.Equal(0, Convert.ToInt32(Harness.Scalar(w.Conn, "select count(*) from product where name = 'bread'")));
            Assert.Single(basket.Rows);
            Assert.Equal(1, Convert.ToInt32(basket.Rows[0]["product_id"]));
            DataSet data = Harness.Field<DataSet>(w.Main, "dataSet");
            Assert.Single(data.Tables[Harness.Field<string>(w.Main, "ItemTableName")].Rows);
        }

        [Theory]
        [InlineData("")]
        [InlineData("wrong")]
        public void SettingsPromptRefusesAWrongOrEmptyPassword(string password)
        {
            // Both data rows go through the same prompt and must get the same refusal text.
            ManualResetEvent done = Click("OpenWarehouseSetup");
            Form prompt = Harness.WaitForForm(f => f is FPasswordPromt);
            // The prompt's title names the module that it guards.
            Assert.Equal("com_settings", prompt.Text);
            // Controls[0] is taken to be the password box.
            Harness.On(prompt, () => prompt.Controls[0].Text = password);
            // Posted rather than run synchronously, because the refusal shows a modal message box
            // that NextMessage must answer first.
            Harness.Post(prompt, () => prompt.AcceptButton.PerformClick());
            Assert.Equal("Нууц үг буруу байна.", NextMessage());
            // Cancel closes the prompt, so the handler returns without creating
            // com_settings.Form1, which the last assertion checks.
            Harness.Answer(prompt, DialogResult.Cancel);
            Returned(done);
            Assert.DoesNotContain(Harness.OpenForms(), f => f.GetType().FullName == "com_settings.Form1");
        }

        [Fact]
        public void SettingsOpenBehindTheSignedInUsersPassword()
        {
            // The VAT sync item starts enabled; after the save it has to follow the setting.
            ToolStripItem vatSync = Harness.Field<ToolStripItem>(w.Main, "syncVatMenuItem");
            Assert.True(Harness.On(w.Main, () => vatSync.Enabled));
            ManualResetEvent done = Click("OpenWarehouseSetup");
            Form prompt = Harness.WaitForForm(f => f is FPasswordPromt);
            // 'pw' is ann's password from the fixture, so the prompt lets the settings window
            // open.
            Harness.On(prompt, () => prompt.Controls[0].Text = "pw");
            Harness.Post(prompt, () => prompt.AcceptButton.PerformClick());
            Form settings = Module("com_settings.Form1");
            Rows(settings);
            // Renames the first settings row to 'shop'; the save must write it to tWarehouse row
            // 1.
            Harness.On(settings, () => Harness.Field<DataTable>(settings, "Table").Rows[0]["name"] = "shop");
            Press(settings, "saveButton");
            Press(settings, "closeButton");
            Returned(done);
            Assert.Equal("shop", Harness.Scalar(w.Conn, "select name from tWarehouse where warehouse_id = 1"));
            // A saved change re-applies the settings to the menus: the VAT sync item follows is_enable_VAT (off).
            Assert.False(Harness.On(w.Main, () => vatSync.Enabled));
        }

        [Fact]
        public void PurchaseOrderSettingsReReadTheWarehouse()
        {
            // This handler opens its window directly, with no password prompt.
            ManualResetEvent done = Click("OpenPurchaseOrderSettings");
            Form settings = Module("com_settings_purchaseorder.Form1");
            Rows(settings);
            // Sets the flag in the window's first row; the save writes it to the database.
            Harness.On(settings, () => Harness.Field<DataTable>(settings, "Table").Rows[0]["is_show_used_series_cbox"] = true);
            Press(settings, "saveButton");
            Press(settings, "closeButton");
            Returned(done);
            // LoadSettings read the saved flag: the basket's price columns become editable.
            Assert.True(Harness.Field<bool>(w.Main, "canEditColumns"));
            DevExpress.XtraGrid.Views.Grid.GridView basket = Harness.Field<DevExpress.XtraGrid.Views.Grid.GridView>(w.Main, "gridView");
            // The column under the hidden name must allow editing once canEditColumns is set.
            Assert.True(basket.Columns[StringTable.sj(137674889)].OptionsColumn.AllowEdit);
        }

        // A plug-in asks for a module by name: only a name the user has a com_proc_dispatcher_input row for opens.
        [Theory]
        [InlineData("Sto_Product_Category.PMain", "Sto_Product_Category.PMain", null)]
        [InlineData("tCart.PMain", null, null)]
        [InlineData("NoSuchModule", null, "NoSuchModule module launch failed: Module not found: NoSuchModule.Form1")]
        public void LauncherOpensOnlyAllowedModulesThatAnAssemblyHolds(string name, string opens, string message)
        {
            // Taken before the call so that the cases with no message can require the panel to be
            // left unchanged.
            List<string> before = HomeMessages();
            ModuleResult result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // ShowModule runs on the window's thread and blocks while the module is open, so it is
            // posted and done is set only after it returns.
            Harness.Post(w.Main, () =>
            {
                result = FormPlugin.ShowModule(name);
                done.Set();
            });
            // Only the allowed name opens a window; the test closes it so that ShowModule can
            // return.
            if (opens != null)
            {
                Press(Module(opens), "closeButton");
            }
            Assert.True(done.WaitOne(30000));
            // resultList is non-null exactly in the case that opened a window: tCart has no
            // dispatcher row for user 1 and leaves the panel unchanged, while NoSuchModule has a
            // row but no window type, and so reports the failure on the panel.
            Assert.Equal(opens != null, result.resultList != null);
            if (message != null)
            {
                Assert.Contains(message, HomeMessages());
            }
            else
            {
                Assert.Equal(before, HomeMessages());
            }
        }

        [Fact]
        public void ImportNeedsTheExportFolderThenOpensTheToolAndReEnablesTriggers()
        {
            // With ExportImport_Folder empty, the handler only posts its message to the panel and
            // returns without opening a window.
            Returned(Click("ImportBarcodes"));
            Assert.Contains("Импорт хийдэг файлын хадгалах байршлыг тохируулна уу?", HomeMessages());

            // With a folder set, the same handler opens the import tool, titled 'Barcode import'.
            FormPlugin.DefaultSettings.ExportImport_Folder = "/tmp";
            ManualResetEvent done = Click("ImportBarcodes");
            Form tool = Module("Sto_ExportImport.PMain");
            Assert.Equal("Barcode import", tool.Text);
            Rows(tool);
            // Adds a row that carries barcode '333' as its second value; after the save,
            // product_barcode must hold exactly one row with that barcode.
            Harness.On(tool, () => Harness.Field<DataTable>(tool, "Table").Rows.Add(null, "333", 1, null));
            Press(tool, "saveButton");
            Press(tool, "closeButton");
            Returned(done);
            Assert.Equal(1, Convert.ToInt32(Harness.Scalar(w.Conn, "select count(*) from product_barcode where barcode = '333'")));
            FormPlugin.DefaultSettings.ExportImport_Folder = string.Empty;
        }

        [Fact]
        public void VatSyncShowsItsResultOnTheSaleWindowAndLogsIt()
        {
            ManualResetEvent done = Click("SyncWithVat");
            Form sync = Module("EBarimt_Staffs.FSyncWithVAT");
            Button close = Harness.Field<Button>(sync, "closeButton");
            // Pauses 100 ms, then polls up to 300 times, about 30 seconds, until closeButton is
            // enabled, which marks the end of the sync.
            Thread.Sleep(100);
            for (int i = 0; i < 300 && !Harness.On(sync, () => close.Enabled); i++)
            {
                Thread.Sleep(100);
            }
            string result = Harness.Field<string>(sync, "result");
            // The log row to expect: the fixed success text when success is set, otherwise the
            // result text itself. home_message must hold exactly one row with that label_type.
            string logged = Harness.Field<bool>(sync, "success") ? "Цахим баримт амжилттай синк хийлээ." : result;
            Harness.On(sync, () => close.PerformClick());
            Returned(done);
            Assert.NotEqual(string.Empty, result);
            // The result text also has to appear among the panel's messages once the window
            // closes.
            Assert.Contains(result, HomeMessages());
            Assert.Equal(1, Convert.ToInt32(Harness.Scalar(w.Conn, "select count(*) from home_message where label_type = @p0", logged)));
        }
    }
}
