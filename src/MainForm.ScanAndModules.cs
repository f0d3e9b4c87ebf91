/*
 * Drives the main form's item-entry line and its menu commands. A barcode typed or scanned into
 * barcodeEdit is matched against the barcode table and mapped to an item, then added as a row
 * through AddRow. An unknown barcode can instead be offered for creation through product dialogs.
 * Typing in itemLookUp follows a parallel path, by id or by name. activeLookupField, set when
 * either control gains focus, decides which control updates the other, and lastKey carries the key
 * code from KeyDown to KeyPress. Most other handlers open one modal module on base.Conn, and many
 * reload through ReloadWithAutoLoad when that module reports database changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using PluginInterface;
namespace RENVERA;

public sealed partial class MainForm : PluginInterface.FormPlugin
{
    /// <summary>
    /// Acts only on Enter, and returns at once if either the barcode table or the item table is not
    /// loaded. A known barcode goes straight to the quantity or add step. An empty box skips the
    /// lookup and also reaches that step. In offline mode an unknown barcode is passed on as it
    /// stands. Otherwise the code goes through the auto-series split or the creation dialogs first.
    /// </summary>
    void OnBarcodeKeyDown(object o, KeyEventArgs e)
    {
        // Recorded on every key, Enter or not, so that FilterDigitKeys can read the physical key
        // during the KeyPress that follows this KeyDown.
        lastKey = e.KeyCode;
        if (e.KeyCode == Keys.Enter)
        {
            if (dataSet.Tables.IndexOf(BarcodeTableName) < 0 || dataSet.Tables.IndexOf(ItemTableName) < 0)
                
                return;
            
            // Both the known-barcode check and the empty-text check use the trimmed text, so a
            // code with stray spaces still matches its row.
            if (dataSet.Tables[BarcodeTableName].Select("barcode = " + EscapeEqualOperator(barcodeEdit.Text.Trim()) + "").Length == 0 && barcodeEdit.Text.Trim().Length > 0)
            {
                // When ReadOfflineMode returns true, nothing is created and the unknown barcode
                // falls through to the add step unchanged.
                if (!ReadOfflineMode())
                {
                    bool askCreate = false;
                    // Only codes of 13 or more characters are split when auto series is on.
                    // Shorter unknown codes go straight to the creation prompt.
                    if (isAutoSeries && barcodeEdit.Text.Trim().Length >= 13)
                    {
                        string fullCode = barcodeEdit.Text.Trim();
                        // The first seven characters are the item code, and the rest carry the
                        // quantity. For example, "1234567012345" gives the short code "1234567".
                        string shortCode = fullCode.Substring(0, 7);
                        
                        if(dataSet.Tables[BarcodeTableName].Select("barcode = " + EscapeEqualOperator(shortCode) + "").Length >= 1)
                        {
                            decimal qty = 0;
                            try
                            {
                                // Characters 7 and 8 are the whole part of the quantity, and
                                // everything from 9 on is the fraction. In the example, "01" + "."
                                // + "2345" becomes 1.2345. A text that fails to convert shows the
                                // message and aborts the scan.
                                qty = Convert.ToDecimal(fullCode.Substring(7, 2) + "." + fullCode.Substring(9));
                            }
                            catch (Exception ex)
                            {
                                System.Windows.Forms.MessageBox.Show(this, "405-Файлаас хэмжиг аваад хувиргалт хийхэд алдаа гарлаа: " + ex.Message);
                                return;
                            }
                            // Swapping in the short code means the row is added under the known
                            // barcode, with the quantity taken from the scan.
                            barcodeEdit.Text = shortCode;
                            
                            quantityEdit.Value = qty;
                        }
                        else
                        {
                            // The prefix matches no barcode, so the user is asked to confirm
                            // creating one. Answering No drops the scan. Answering Yes keeps the
                            // full 13+ character code in the box for the dialogs below.
                            if (System.Windows.Forms.MessageBox.Show(shortCode + "-Код дээрх бараа мэдээлэл байхгүй байна.\r\nАгуулахад оруулах файлын баркод байна: " + fullCode, "Анхаар", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                askCreate = true;
                            else
                                return;
                        }
                    }
                    else
                        askCreate = true;
                    
                    // Cancelling FD1 drops the scan. An OK with an answer other than 1 or 2 falls
                    // through to the add step without creating anything.
                    if (askCreate)
                    {
                        PluginForms.FD1 dialog = new PluginForms.FD1();
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // Answer 1 attaches the barcode to an existing product through
                            // FAddBarcode. If is_only_import_price_from_0 is on and the first
                            // "tmprow" row has a non-null cost other than zero, the scan stops
                            // with a message instead.
                            if (dialog.answer_is == 1)
                            {
                                // The query result replaces the "tmprow" table in dataSet. Only
                                // its first row's cost is read.
                                DBRes.Fill(dataSet, "products", "tmprow");
                                if (dataSet.Tables["tmprow"].Rows.Count > 0 && !NULL.Contains(dataSet.Tables["tmprow"].Rows[0]["cost"]) && Convert.ToInt32(dataSet.Tables["tmprow"].Rows[0]["cost"]) != 0 && DefaultSettings.is_only_import_price_from_0)
                                {
                                    MessageBox.Show(this, "Тоо ширхэг дээр хувиргалт хийхэд 0 өртөгтэй өөрчлөх боломжгүй.\r\nНэрийг 0 өртөгтэй болгон өөрчлөөд оруулна уу.");
                                    return;
                                }
                                PluginForms.FAddBarcode AB = new PluginForms.FAddBarcode();
                                AB.Conn = base.Conn;
                                AB.tbBarcode.Text = barcodeEdit.Text.Trim();

                                DataTable productTable = new DataTable();
                                // The two lookups in the dialog share one copy of the item table,
                                // so anything the dialog does to its data source does not touch
                                // the form's own table.
                                productTable = this.dataSet.Tables[this.ItemTableName].Copy();

                                AB.lueProductCode.Properties.DataSource = productTable;
                                AB.lueProductName.Properties.DataSource = productTable;

                                if (AB.ShowDialog() == DialogResult.OK)
                                {
                                    // The tables are reloaded before the barcode text is set back,
                                    // so any lookup on the new text sees the barcode that was just
                                    // saved. Whether the dialog is confirmed or cancelled, control
                                    // still reaches the add step.
                                    ReloadWithAutoLoad();
                                    barcodeEdit.Text = AB.tbBarcode.Text;
                                }
                                AB.Dispose();
                                
                            }
                            // Answer 2 creates a new product, but only if modulePermissions holds
                            // a row for this user, FCreateProduct and the active warehouse whose
                            // perm converts to true. A missing row counts as no permission and
                            // drops the scan.
                            if(dialog.answer_is == 2)
                            {
                                DBRes.Fill(dataSet, string.Format("select perm from modulePermissions where user_id = {0} and module_name = N'FCreateProduct' and warehouse_id = {1}", UserID.ToString(), DefaultSettings.active_warehouse_id.ToString()), "tmprow");
                                if (dataSet.Tables["tmprow"].Rows.Count > 0 && Convert.ToBoolean(dataSet.Tables["tmprow"].Rows[0]["perm"]))
                                {
                                    PluginForms.FCreateProduct CP = new PluginForms.FCreateProduct();
                                    CP.Conn = base.Conn;
                                    CP.isEditable = true;
                                    CP.warehouse_id = DefaultSettings.active_warehouse_id;
                                    CP.tbBarCode.Text = barcodeEdit.Text.Trim();
                                    // The scanned code is locked into the new product, and focus
                                    // goes to the name with its text selected, so the user can
                                    // type over it at once.
                                    CP.tbBarCode.Properties.ReadOnly = true;
                                    CP.tbName.Select();
                                    CP.tbName.SelectAll();
                                    if (CP.ShowDialog() == DialogResult.OK)
                                    {
                                        ReloadWithAutoLoad();
                                        barcodeEdit.Text = CP.tbBarCode.Text.Trim();
                                    }
                                    CP.Dispose();
                                }
                                else
                                {
                                    MessageBox.Show(this, "Шинээр бараа үүсгэх эрх хүрхэгүй байна.");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }

            }
            // Marks this entry as coming from the barcode box. The lookup path clears the same
            // flag.
            enteredByBarcode = true;
            // With IsStopQty on, the user confirms the quantity before anything is added.
            // Otherwise the row is added immediately, but only for a quantity above zero.
            if (DefaultSettings.IsStopQty)
            {
                quantityEdit.Select();
                quantityEdit.SelectAll();
            }
            else
            {
                if (Convert.ToDecimal(quantityEdit.Value) > 0)
                {
                    AddRow(barcodeEdit.Text.Trim(), quantityEdit.Value, "doing");
                    // The box is cleared after a successful add, ready for the next scan.
                    barcodeEdit.Text = string.Empty;
                }
                else
                {
                    SetOrShowErrMsg("Тоо ширхэг 0-с их байх ёстой.");
                    quantityEdit.SelectAll();
                }
            }
        }
    }
    /// <summary>
    /// Turns a press of any top-row digit key D0–D9 into that digit, whatever character the
    /// keyboard layout produced. It depends on lastKey having been set by the KeyDown of the same
    /// key. Numpad keys lie outside D0–D9 and are left as they are.
    /// </summary>
    void FilterDigitKeys(object o, KeyPressEventArgs e)
    {
        if (lastKey >= Keys.D0 && lastKey <= Keys.D9)
        {
            switch(lastKey)
            {
                case Keys.D0:
                    e.KeyChar = '0';
                    break;
                case Keys.D1:
                    e.KeyChar = '1';
                    break;
                case Keys.D2:
                    e.KeyChar = '2';
                    break;
                case Keys.D3:
                    e.KeyChar = '3';
                    break;
                case Keys.D4:
                    e.KeyChar = '4';
                    break;
                case Keys.D5:
                    e.KeyChar = '5';
                    break;
                case Keys.D6:
                    e.KeyChar = '6';
                    break;
                case Keys.D7:
                    e.KeyChar = '7';
                    break;
                case Keys.D8:
                    e.KeyChar = '8';
                    break;
                case Keys.D9:
                    e.KeyChar = '9';
                    break;
            }
            
        }
    }
    /// <summary>
    /// Entering the barcode box hands control of the lookup to the barcode text, and selects the
    /// text so that a new scan replaces it.
    /// </summary>
    void OnBarcodeEnter(object o, EventArgs e)
    {
        barcodeEdit.SelectAll();
        activeLookupField = "barcode";
    }
    /// <summary>
    /// Keeps itemLookUp in step with the barcode text while the barcode box is the active field.
    /// The lookup is emptied first, so a barcode that matches nothing leaves no stale item
    /// selected.
    /// </summary>
    void OnBarcodeTextChanged(object o, EventArgs e)
    {
        if (activeLookupField == "barcode" && dataSet.Tables.IndexOf(BarcodeTableName) >= 0 && dataSet.Tables.IndexOf(ItemTableName) >= 0)
        {
            // The barcode row's product_id is matched against the item table's code column, not
            // its id. The item's id then becomes the lookup value.
            itemLookUp.EditValue = null;
            DataRow[] barcodeRows = dataSet.Tables[BarcodeTableName].Select("barcode = " + EscapeEqualOperator(barcodeEdit.Text.Trim()) + "");
            if (barcodeRows.Length != 0)
                {
                    DataRow[] productRows = dataSet.Tables[ItemTableName].Select("code = " + EscapeEqualOperator(barcodeRows[0]["product_id"].ToString()) + "");
                    if (productRows.Length != 0)
                        itemLookUp.EditValue = productRows[0]["id"];
                }
            
        }
    }
    /// <summary>
    /// Resolves what the user typed in itemLookUp to an item on Enter. It then either moves focus
    /// to the quantity or adds the row directly, following the same IsStopQty rule as the barcode
    /// path.
    /// </summary>
    void OnLookupKeyDown(object o, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Enter) return;
        if (dataSet.Tables.IndexOf(BarcodeTableName) < 0 || dataSet.Tables.IndexOf(ItemTableName) < 0) 

            return;
        
        // An empty lookup value resets the name label to blank, the price to 0 and the quantity to
        // 1.
        if (NULL.Contains(itemLookUp.EditValue))
        {
            productNameLabel.Text = string.Empty;
            priceEdit.Value = 0;
            quantityEdit.Value = 1;
        }
        else
        {
            bool parsed = true;
            int productId = -1;
            try
            {
                productId = Convert.ToInt32(itemLookUp.EditValue);
            }
            catch
            {
                parsed = false;
            }
            // If the value is not an integer, or its digits equal the displayed text, the text is
            // taken as typed input and searched as an item name. For example, with value 125 and
            // text "125", the name "125" is looked up, and a match replaces both the lookup value
            // and productId.
            if (!parsed || productId.ToString() == itemLookUp.Text)
            {
                DataRow[] nameRows = dataSet.Tables[ItemTableName].Select("name = " + EscapeEqualOperator(itemLookUp.Text) + "");
                if (nameRows.Length != 0)
                {
                    itemLookUp.EditValue = nameRows[0]["id"];
                    productId = Convert.ToInt32(nameRows[0]["id"]);
                }
            }
            // Ids below 1, including the -1 left by a failed parse with no name match, and ids of no
            // item clear the entry fields.
            DataRow[] productRows = dataSet.Tables[ItemTableName].Select("id = " + productId.ToString());
            if (productId < 1 || productRows.Length == 0)
            {
                productNameLabel.Text = string.Empty;
                priceEdit.Value = 0;
                quantityEdit.Value = 1;
            }
            else
            {
                // Fills the barcode box, a "code - name" label, the quantity from the item's
                // orlogo column and the prices. Because activeLookupField is "code" here, the
                // barcode text set on the next line does not trigger a lookup back into
                // itemLookUp.
                DataRow product = productRows[0];
                barcodeEdit.Text = product["barcode"].ToString();
                productNameLabel.Text = product["code"].ToString() + " - " + product["name"].ToString();
                quantityEdit.EditValue = product["orlogo"];
                ApplyProductPrices(product);
                // Marks this entry as coming from the lookup, the counterpart of the flag set in
                // OnBarcodeKeyDown.
                enteredByBarcode = false;
                if (DefaultSettings.IsStopQty)
                {
                    quantityEdit.Focus();
                    quantityEdit.SelectAll();
                }
                else
                {
                    if (Convert.ToDecimal(quantityEdit.Value) > 0)
                    {
                        AddRow(barcodeEdit.Text, quantityEdit.Value, "doing");
                        // Unlike the barcode path, the barcode text is kept and selected rather
                        // than cleared, so the next scan overwrites it.
                        barcodeEdit.SelectAll();
                    }
                    else
                    {
                        SetOrShowErrMsg("Тоо ширхэг 0-с их байх ёстой.");
                        quantityEdit.SelectAll();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fills the name, quantity and prices whenever the lookup value changes. It neither moves
    /// focus nor adds a row. A value that is not an integer returns at once and leaves the fields
    /// as they were.
    /// </summary>
    void OnLookupChanged(object o, EventArgs e)
    {
        if (dataSet.Tables.IndexOf(BarcodeTableName) < 0 || dataSet.Tables.IndexOf(ItemTableName) < 0) 

            return;
        

        if (NULL.Contains(itemLookUp.EditValue))
        {
            productNameLabel.Text = string.Empty;
            priceEdit.Value = 0;
            quantityEdit.Value = 1;
        }
        else
        {
            int productId = -1;
            try
            {
                productId = Convert.ToInt32(itemLookUp.EditValue);
            }
            catch
            {
                return;
            }
            DataRow[] productRows = dataSet.Tables[ItemTableName].Select("id = " + productId.ToString());
            // An integer that is no item's id clears them, as an empty value does.
            if (productRows.Length == 0)
            {
                productNameLabel.Text = string.Empty;
                priceEdit.Value = 0;
                quantityEdit.Value = 1;
                return;
            }
            DataRow product = productRows[0];
            productNameLabel.Text = product["code"].ToString() + " - " + product["name"].ToString();
            quantityEdit.EditValue = product["orlogo"];
            ApplyProductPrices(product);
            // The barcode box is rewritten only while the lookup is the active field. This keeps a
            // value change caused by typing a barcode from overwriting what is being typed.
            if (activeLookupField == "code")
            {
                barcodeEdit.Text = product["barcode"].ToString();
            }
        }
    }
    /// <summary>
    /// Entering the lookup makes it the driving field, so OnBarcodeTextChanged stops reacting to
    /// barcode text.
    /// </summary>
    void OnLookupEnter(object o, EventArgs e)
    {
        itemLookUp.SelectAll();
        activeLookupField = "code";
    }
    void OpenManagement(object o, EventArgs e)
    {
        RunModule("УДИРДЛАГА");
    }
    /// <summary>
    /// Opens the user module on the shared connection with a fixed title.
    /// </summary>
    void OpenUserManagement(object o, EventArgs e)
    {
        ManageUser.PMain x = new ManageUser.PMain();
        x.Conn = base.Conn;
        x.Text = "Хэрэглэгч нэмэх";
        x.ShowDialog();
    }
    void OpenRoleManagement(object o, EventArgs e)
    {
        tRole.PMain x = new tRole.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
    }
    void OpenModulePermissions(object o, EventArgs e)
    {
        tModulePermission.PMain x = new tModulePermission.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
    }
    /// <summary>
    /// The barcode export checks first that an export/import folder is configured. The other three
    /// exports below open the same module with no such check; only ActionToDo differs.
    /// </summary>
    void ExportBarcodes(object o, EventArgs e)
    {
        if (DefaultSettings.ExportImport_Folder.Trim() == string.Empty)
        {
            ShowHomeMessage("Импорт хийдэг файлын хадгалах байршлыг тохируулна уу?", PluginInterface.FormPlugin.HomeMessageType.Warning);
            return;
        }
        // isDialogOpen stays set for the whole time the modal module is open, and is cleared after
        // it is disposed.
        isDialogOpen = true;
        Sto_ExportImport.PMain x = new Sto_ExportImport.PMain();
        x.is_debug = Program.IsLoaded;
        x.Conn = base.Conn;
        x.ActionToDo = "Barcode export";
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;        
    }
    void ExportPosData(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_ExportImport.PMain x = new Sto_ExportImport.PMain();
        x.is_debug = Program.IsLoaded;
        x.Conn = base.Conn;
        x.ActionToDo = "Pos export";
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;    
    }
    void ExportWarehouseData(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_ExportImport.PMain x = new Sto_ExportImport.PMain();
        x.is_debug = Program.IsLoaded;
        x.Conn = base.Conn;
        x.ActionToDo = "Ware export";
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;    
    }
    void ExportProducts(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_ExportImport.PMain x = new Sto_ExportImport.PMain();
        x.is_debug = Program.IsLoaded;
        x.Conn = base.Conn;
        x.ActionToDo = "Products export";
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;    
    }
    /// <summary>
    /// The import runs only when a folder is configured. The home screen is reloaded only if the
    /// module reports changes.
    /// </summary>
    void ImportBarcodes(object o, EventArgs e)
    {
        if (DefaultSettings.ExportImport_Folder.Trim() == string.Empty)
        {
            ShowHomeMessage("Импорт хийдэг файлын хадгалах байршлыг тохируулна уу?", PluginInterface.FormPlugin.HomeMessageType.Warning);
            return;
        }
        isDialogOpen = true;
        Sto_ExportImport.PMain x = new Sto_ExportImport.PMain();
        x.is_debug = Program.IsLoaded;
        x.Conn = base.Conn;
        x.ActionToDo = "Barcode import";
        x.ShowDialog();
        if (x.IsDBChanged)
        {
            ReloadWithAutoLoad();
        }
        x.Dispose();
        // EnableTriggers runs after every import, whether or not anything changed. A non-empty
        // return is the error text and is shown as a warning.
        string triggerError = PluginInterface.FormPlugin.EnableTriggers();
        if (triggerError != string.Empty)
        {
            ShowHomeMessage(triggerError, PluginInterface.FormPlugin.HomeMessageType.Warning);
        }
        isDialogOpen = false;
    }
    /// <summary>
    /// The file is chosen before the module opens, and cancelling stops here. The dialog object
    /// itself is handed to the module, which reads the chosen file from it.
    /// </summary>
    void ImportProductsFromFile(object o, EventArgs e)
    {
        if (importFileDialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        isDialogOpen = true;
        Sto_ExportImport.PMain x = new Sto_ExportImport.PMain();
        x.is_debug = Program.IsLoaded;
        x.Conn = base.Conn;
        x.ActionToDo = "Products import";
        x.openFileDialog1 = importFileDialog;
        x.ShowDialog();
        if (x.IsDBChanged)
        {
            ReloadWithAutoLoad();
        }
        
        x.Dispose();
        string triggerError = PluginInterface.FormPlugin.EnableTriggers();
        if (triggerError != string.Empty)
        {
            ShowHomeMessage(triggerError, PluginInterface.FormPlugin.HomeMessageType.Warning);
        }
        isDialogOpen = false;    
    }
    void SyncWithVat(object o, EventArgs e)
    {
        // While vatSendWorker is busy, this menu item does nothing and shows no message.
        if (!vatSendWorker.IsBusy)
        {
            EBarimt_Staffs.FSyncWithVAT x = new EBarimt_Staffs.FSyncWithVAT();
            x.ShowDialog();
            // An empty result means there is nothing to report. Otherwise the result is shown. The
            // failure text is logged on failure, and a fixed success text on success.
            if (x.result != string.Empty)
            {
                ShowHomeMessage(x.result, PluginInterface.FormPlugin.HomeMessageType.Information);
                if (!x.success)
                {
                    LogUserAction(x.result, base.Conn, true);
                }
                else
                    LogUserAction("Цахим баримт амжилттай синк хийлээ.", base.Conn, true);
                 
            }
            x.Dispose();
        }
    }
    /// <summary>
    /// Changes made in stock counting reload the home screen only when is_refresh_home_auto is on.
    /// The move and minus-report modules below follow the same rule.
    /// </summary>
    void OpenStockCounting(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Counting.PMain x = new Sto_Counting.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        if (x.IsDBChanged && DefaultSettings.is_refresh_home_auto)
        {
            ReloadWithAutoLoad();
        }
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenProductReport(object o, EventArgs e)
    {
        Sto_Product_Report.PMain x = new Sto_Product_Report.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
    }
    void OpenAllProductReport(object o, EventArgs e)
    {
        Sto_Product_RepALL.PMain x = new Sto_Product_RepALL.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
    }
    void OpenMinusProductReport(object o, EventArgs e)
    {
        Sto_Product_RepMinus.PMain x = new Sto_Product_RepMinus.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        if (x.IsDBChanged && DefaultSettings.is_refresh_home_auto){
            ReloadWithAutoLoad();
        }
        x.Dispose();
    }
    void OpenZarlagaSummary(object o, EventArgs e)
    {
        Sto_Zarlaga_Tovchoo.PMain x = new Sto_Zarlaga_Tovchoo.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
    }
    /// <summary>
    /// After product edits, the tables are reloaded and entry rows whose product_id no longer
    /// matches any item code are dropped. This reload does not depend on is_refresh_home_auto.
    /// </summary>
    void OpenProductEditor(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Product.PMain x = new Sto_Product.PMain();
        x.Conn = base.Conn;
        x.isPrintable = true;
        x.ShowDialog();
        if (x.IsDBChanged)
        {
            ReloadWithAutoLoad();
            // The index is 1-based and advances only when a row is kept, because a removal shifts
            // the next row into the same position. For example, with rows A, B, C where B is gone:
            // A is kept and the index becomes 2; B is removed, the count becomes 2 and C is
            // checked at index 2; the index then becomes 3 and the loop ends.
            int rowCount = itemsTable.Rows.Count;
            for (int index = 1; index <= rowCount; )
            {
                DataRow row = itemsTable.Rows[index - 1];
                if (dataSet.Tables[ItemTableName].Select("code = " + EscapeEqualOperator(row["product_id"].ToString())).Length == 0)
                {
                    itemsTable.Rows.Remove(row);
                    rowCount = itemsTable.Rows.Count;
                }
                else
                {
                    index++;
                }
            }
        }
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenPosMove(object o, EventArgs e)
    {
        isDialogOpen = true;
        Pos_Move.PMain x = new Pos_Move.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        if (x.IsDBChanged && DefaultSettings.is_refresh_home_auto)
        {
            ReloadWithAutoLoad();
        }
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenStockMove(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move.PMain x = new Sto_Move.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        if (x.IsDBChanged && DefaultSettings.is_refresh_home_auto)
        {
            ReloadWithAutoLoad();
        }
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenDotoodMove(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move_Dotood.PMain x = new Sto_Move_Dotood.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        if (x.IsDBChanged && DefaultSettings.is_refresh_home_auto)
        {
            ReloadWithAutoLoad();
        }
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenZarlagaMove(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move_Zarlaga.PMain x = new Sto_Move_Zarlaga.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        if (x.IsDBChanged && DefaultSettings.is_refresh_home_auto)
        {
            ReloadWithAutoLoad();
        }
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenSolioMove(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move_Solio.PMain x = new Sto_Move_Solio.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        if (x.IsDBChanged && DefaultSettings.is_refresh_home_auto)
        {
            ReloadWithAutoLoad();
        }
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenSolioReport(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move_Solio_Rep.PMain x = new Sto_Move_Solio_Rep.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenProductCategories(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Product_Category.PMain x = new Sto_Product_Category.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;
    }
    /// <summary>
    /// resultList[1] must exist, be non-null and convert to true for the settings to count as
    /// saved. Any other result changes nothing on the form.
    /// </summary>
    void OpenPurchaseOrderSettings(object o, EventArgs e)
    {
        isDialogOpen = true;
        PluginInterface.ModuleResult result = PluginInterface.FormPlugin.ShowModule("com_settings_purchaseorder");
        if (result != null && result.resultList != null && result.resultList.Length > 1 && !FormPlugin.NULL.Contains(result.resultList[1]) && Convert.ToBoolean(result.resultList[1]))
        {
            if (CheckForInternetConnection())
            {
                // The settings change is reported through adsPanel only when an internet
                // connection is found.
                adsPanel.SRLOG("com_settings_purchaseorder", string.Empty);
            }
            // If LoadSettings fails, the flag is cleared before returning, so isDialogOpen is not
            // left set.
            if (!LoadSettings())
            {
                isDialogOpen = false;
                return;
            }
            // With canEditColumns on, the totals are shown; otherwise they are recalculated
            // through RefreshTotals.
            if (canEditColumns)
            {
                SetTotalsVisible(true);
            }
            else
            {
                RefreshTotals();
            }
            // Editability of these columns follows canEditColumns as loaded by LoadSettings: the
            // same three columns OnFormShown makes editable, read by the designer's field names.
            gridView.Columns[StringTable.sj(137675108)].OptionsColumn.AllowEdit = canEditColumns;
            gridView.Columns[StringTable.sj(137674896)].OptionsColumn.AllowEdit = canEditColumns;
            gridView.Columns[StringTable.sj(137674889)].OptionsColumn.AllowEdit = canEditColumns;
        }
        isDialogOpen = false;
    }
    /// <summary>
    /// A password prompt for "com_settings" must succeed before the setup module opens.
    /// </summary>
    void OpenWarehouseSetup(object o, EventArgs e)
    {
        if(new PluginInterface.FPasswordPromt() { action_name = "com_settings" }.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        isDialogOpen = true;
        // The warehouse id is saved before the module opens, so a switch of warehouse can be
        // detected afterwards.
        int previousWarehouseId = DefaultSettings.active_warehouse_id;
        PluginInterface.ModuleResult result = PluginInterface.FormPlugin.ShowModule("com_settings");
        if (result != null && result.resultList != null && result.resultList.Length > 1 && !FormPlugin.NULL.Contains(result.resultList[1]) && Convert.ToBoolean(result.resultList[1]))
        {
            if (CheckForInternetConnection())
            {
                adsPanel.SRLOG("com_settings_purchaseorder", string.Empty);
            }
            // Settings and stock are reloaded only when IsCalcMinus and IsAutoLoadUldegdel are
            // both on and the active warehouse changed.
            if (DefaultSettings.IsCalcMinus && DefaultSettings.IsAutoLoadUldegdel && previousWarehouseId != DefaultSettings.active_warehouse_id)
            {
                if (!LoadSettings())
                {
                    isDialogOpen = false;
                    return;
                }
                ReloadWithAutoLoad();
            }
            // The reclaim panel and the VAT sync item follow the settings just saved.
            reclaimPanel.Visible = DefaultSettings.is_show_reclampanel;
            syncVatMenuItem.Enabled = DefaultSettings.is_enable_VAT;
            // The import and export menus appear only when the folder is neither blank nor one of
            // the two fixed endpoints listed here, and only while is_do_export_import is on.
            if (DefaultSettings.ExportImport_Folder.Trim() == string.Empty || DefaultSettings.ExportImport_Folder.Trim() == "http://api.vendor.example/api?" || DefaultSettings.ExportImport_Folder.Trim() == "http://127.0.0.1/api?")
            {
                importToolsMenuItem.Visible = false;
                exportToolsMenuItem.Visible = false;
            }
            else if (DefaultSettings.is_do_export_import)
            {
                importToolsMenuItem.Visible = true;
                exportToolsMenuItem.Visible = true;
            }
            else
            {
                importToolsMenuItem.Visible = false;
                exportToolsMenuItem.Visible = false;
            }
        }
        isDialogOpen = false;
    }
    void OpenPrinterSettings(object o, EventArgs e)
    {
        isDialogOpen = true;
        com_settings_printer.PMain x = new com_settings_printer.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
        // Settings are reloaded after the printer module closes. The result of LoadSettings is not
        // checked here.
        LoadSettings();
        isDialogOpen = false;
    }
    void OpenSettlement(object o, EventArgs e)
    {
        isDialogOpen = true;
        EPos_Kanb_Staffs.FSettlement x = new EPos_Kanb_Staffs.FSettlement();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenPhoneAppSettings(object o, EventArgs e)
    {
        isDialogOpen = true;
        com_settings_phoneapp.PMain x = new com_settings_phoneapp.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;
    }
    /// <summary>
    /// While a download is running, only its progress is reported.
    /// </summary>
    void OpenUpdates(object o, EventArgs e)
    {
        if(updateWorker.IsBusy)
        {
            // Sizes are converted from bytes to KB, rounded to two places. For example, 1536 bytes
            // shows as 1.5.
            MessageBox.Show(string.Format("Нийт {0} файлын {1}-ш хэсэг хуулагдаж дуусчихсан байна.\r\nӨгөгдлийн хэмжээ(KB): {2}/{3}", fileCount, ActivationItems.Items.Count, Math.Round(downloadedSoFar / 1024d, 2), Math.Round(arrivingFileSize / 1024d, 2)));
            return;
        }
        bool showSyncForm = true;
        // When updates have been applied and both DownloadManager.exe and syncParam.txt exist in
        // the startup folder, the external program is started instead of the update form.
        if (appliedUpdates.Count > 0)
        {
            if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\DownloadManager.exe"))
            {
                if (File.Exists(Application.StartupPath + "\\syncParam.txt"))
                {
                    showSyncForm = false;
                    Process.Start(new ProcessStartInfo() { FileName = Application.StartupPath + "\\DownloadManager.exe" });
                }
            }
        }
        
        if(showSyncForm)
        {
            isDialogOpen = true;
            // autoStart is false, so the form opens without starting an update by itself.
            UpdateForm x = new UpdateForm() { autoStart = false, Conn = base.Conn };
            x.ShowDialog();
            x.Dispose();
            isDialogOpen = false;
        }
    }
    void OpenUserManuals(object o, EventArgs e)
    {
        base.OpenUserManuals();
    }
    /// <summary>
    /// Reuses ActivationForm2 with its title and two labels changed, owned by this form.
    /// </summary>
    void OpenPromotionSettings(object o, EventArgs e)
    {
        isDialogOpen = true;
        ActivationForm2 Q = new ActivationForm2();
        Q.Owner = this;
        Q.Text = "Урамшууллын тохиргоо";
        Q.CodeHintLabel.Text = "Урамшуулал олгох бараа";
        Q.headerInfoLabel.Text = "Хувь хэмжээ";
        Q.Conn = base.Conn;
        Q.ShowDialog();
        Q.Dispose();
        isDialogOpen = false;
    }
    /// <summary>
    /// Opening-balance changes reload the home screen only when IsCalcMinus is on. OpenHyamdral
    /// below uses the same rule.
    /// </summary>
    void OpenOpeningBalance(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_EhniiUldegdel.PMain x = new Sto_EhniiUldegdel.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        if (x.IsDBChanged && DefaultSettings.IsCalcMinus)
        {
            ReloadWithAutoLoad();
        }
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenPartners(object o, EventArgs e)
    {
        isDialogOpen = true;
        Acc_Partner.PMain x = new Acc_Partner.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenHyamdral(object o, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Hyamdral.PMain x = new Sto_Hyamdral.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        if (x.IsDBChanged && DefaultSettings.IsCalcMinus)
        {
            ReloadWithAutoLoad();
        }
        x.Dispose();
        isDialogOpen = false;
    }
    void OpenCart(object o, EventArgs e)
    {
        isDialogOpen = true;
        tCart.PMain x = new tCart.PMain();
        x.Conn = base.Conn;
        x.ShowDialog();
        x.Dispose();
        isDialogOpen = false;
    }
}
