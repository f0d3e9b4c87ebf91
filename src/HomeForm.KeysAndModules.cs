/*
 * Handles the home form's product entry keys and opens the program's module windows. A barcode
 * confirmed with Enter is matched against the loaded barcode table. An unknown code can go through
 * dialogs that attach it to an existing product or create a new product, with stock data reloaded
 * afterwards, before AddProductByBarcode adds the item. The product lookup offers the same entry
 * by name, and lastFocusedField tells which editor the user is in, so each editor only overwrites
 * the other when it was the source. The other handlers each open one module window modally on the
 * shared connection, mostly raising isDialogOpen and reloading stock data through ShowLoading when
 * the module reports a database change.
 */
using PluginInterface;
using PluginForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using com_settings;
using com_settings_phoneapp;
using com_settings_printer;
using EBarimt_Staffs;
using Sto_Move_Solio_Rep;
using ManageUser;
using Sto_ExportImport;
using Sto_Product;
using Sto_Counting;
using Sto_Product_Report;
using Sto_Product_RepALL;
using Sto_Product_Report1;
using Sto_Product_RepMinus;
using Sto_Move;
using Sto_Move_Zarlaga;
using Sto_Move_Dotood;
using Sto_Move_Solio;
using Sto_Zarlaga_Tovchoo;
using Pos_Move;
using Sto_Product_Category;
using Com_Warehouse;
using Acc_Close;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using tRole;
using tModulePermission;

public sealed partial class HomeForm : FormPlugin
{
    #region KeyNav

    /// <summary>
    /// KeyDown handler of the barcode editor. Every key is stored in lastKeyCode, which
    /// RestrictToDigits reads in the KeyPress event that follows. Only Enter does more. An unknown
    /// code is first resolved through the dialogs below, and the item then goes to
    /// AddProductByBarcode or focus moves to the quantity editor.
    /// </summary>
    private void OnBarcodeKeyDown(object sender, KeyEventArgs e)
    {
        lastKeyCode = e.KeyCode;
        if (e.KeyCode == Keys.Return)
        {
            // Without both the barcode and product tables no lookup can run, so Enter is ignored
            // rather than failing on a missing table.
            if (this.dataSet.Tables.IndexOf(barcodeTableName) < 0 || this.dataSet.Tables.IndexOf(ProductTableName) < 0) return;
            // This only runs when the barcode is not among the existing codes, is not blank, and
            // the program is not in offline mode. In offline mode an unknown code goes straight on
            // to AddProductByBarcode, which receives it as typed.
            if (this.dataSet.Tables[barcodeTableName].Select("((is_exist = 'Y') OR (v_statuslog_is_exist = 'Y')) AND (PRODUCTCODE = " + FormPlugin.EscapeEqualOperator(barcodeEdit.Text.Trim()) + ")").Length == 0 && barcodeEdit.Text.Trim().Length > 0 && this.GetOfflineMode() == false)
            {
                // addNew decides whether the unknown code goes through the add dialogs. The
                // ExtraFlag branch can instead turn the code into a known shorter code plus a
                // quantity, leaving addNew false.
                bool addNew = false;
                // With ExtraFlag set, a code of 13 or more characters is tried as a composite: the
                // first 7 characters are a code held in IsKativBar_Exist, and the rest is a
                // quantity.
                if (ExtraFlag == true && (barcodeEdit.Text.Trim().Length >= 13))
                {
                    string tempProductCode = barcodeEdit.Text.Trim();
                    string tempKatBarProductCode = tempProductCode.Substring(0, 7);
                    decimal tempBarNeg;
                    // A match needs at least one barcode row whose IsKativBar_Exist equals the
                    // 7-character prefix.
                    if (this.dataSet.Tables[barcodeTableName].Select("IsKativBar_Exist = " + FormPlugin.EscapeEqualOperator(tempKatBarProductCode)).Length >= 1)
                    {
                        try
                        {
                            // Characters 8 and 9 become the whole part and everything after them
                            // the fraction. Example: 1234567012500 gives prefix 1234567 and the
                            // text 01.2500, which is 1.25. Convert.ToDecimal reads this text with
                            // the current culture's number format. Any conversion error shows the
                            // message and abandons the Enter.
                            tempBarNeg = Convert.ToDecimal(tempProductCode.Substring(7, 2) + '.' + tempProductCode.Substring(9));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, "010101 : " + ex.Message);
                            return;
                        }
                        // The editor now holds the prefix and the quantity editor holds the parsed
                        // amount, so the steps below add that code with that quantity and no
                        // dialog opens.
                        barcodeEdit.Text = tempKatBarProductCode;
                        quantityEdit.Value = tempBarNeg;
                    }
                    else if (MessageBox.Show(tempKatBarProductCode + " кодтой кативын баркод олдсонгүй. " + tempProductCode + " кодтой бараа нөөц нэмж жагсаалтад нэмүү ?", "Анхааруулга", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Yes to the prompt about the missing prefix sends the full typed code to
                        // the add dialogs; No abandons the Enter.
                        addNew = true;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // Without ExtraFlag, or for codes shorter than 13 characters, every unknown
                    // code goes to the add dialogs.
                    addNew = true;
                }

                if (addNew)
                {
                    // FD1 asks what to do with the unknown code. answer_is 1 attaches the code to
                    // an existing product and 2 creates a new product. An OK with any other answer
                    // skips both and falls through to the quantity step. Closing without OK
                    // abandons the Enter.
                    FD1 AddStoResF = new FD1();
                    if (AddStoResF.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (AddStoResF.answer_is == 1)
                        {
                            // Reads the IsSalePriceForAddStoProduct setting. If it is present and
                            // non-zero while is_only_import_price_from_0 is on, adding a barcode
                            // is refused with a message.
                            PluginInterface.FormPlugin.DBRes.Fill(this.dataSet, "CheckIsSalePriceForAddStoProduct", "dtIsSalePriceForAddStoProduct");
                            if (this.dataSet.Tables["dtIsSalePriceForAddStoProduct"].Rows.Count > 0)
                            {
                                if (!FormPlugin.NULL.Contains(this.dataSet.Tables["dtIsSalePriceForAddStoProduct"].Rows[0]["IsSalePriceForAddStoProduct"]))
                                {
                                    if ((Convert.ToInt32(this.dataSet.Tables["dtIsSalePriceForAddStoProduct"].Rows[0]["IsSalePriceForAddStoProduct"]) != 0))
                                    {
                                        if (FormPlugin.DefaultSettings.is_only_import_price_from_0)
                                        {
                                            MessageBox.Show(this, "Өгөгдлийн санд ХАБ-н өртөг тооцоолоогүй байна! Үнэ засварлалт хийнэ үү!");
                                            return;
                                        }
                                    }
                                }
                            }
                            // FAddBarcode receives the typed code and one copy of the product
                            // table, shared by its code and name lookups, so those lookups work on
                            // rows detached from the live product table.
                            FAddBarcode CreateBarcode = new FAddBarcode();
                            CreateBarcode.Conn = this.Conn;
                            CreateBarcode.tbBarcode.Text = barcodeEdit.Text.Trim();
                            DataTable productsCopy = this.dataSet.Tables[ProductTableName].Copy();
                            CreateBarcode.lueProductCode.Properties.DataSource = productsCopy;
                            CreateBarcode.lueProductName.Properties.DataSource = productsCopy;
                            if (CreateBarcode.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                // After a saved barcode, stock data is reloaded through
                                // AutoLoadStockData before the editor takes the code as the dialog
                                // left it. If the dialog was cancelled, the typed code stays and
                                // processing still continues below.
                                FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
                                barcodeEdit.Text = CreateBarcode.tbBarcode.Text;
                            }
                            CreateBarcode.Dispose();
                        }
                        if (AddStoResF.answer_is == 2)//Бараа нэмнэ
                        {
                            // Reuses the dtIsSalePriceForAddStoProduct table name for a query
                            // built from the user id and the active warehouse id. The first row's
                            // IsAdd column decides whether this user may create products. No row,
                            // or IsAdd false, refuses with a message and ends the Enter.
                            PluginInterface.FormPlugin.DBRes.Fill(this.dataSet, StringLookup.gk(-737741763) + PluginInterface.FormPlugin.UserID.ToString() + StringLookup.gk(-737741721) + PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id.ToString(), "dtIsSalePriceForAddStoProduct");
                            if ((this.dataSet.Tables["dtIsSalePriceForAddStoProduct"].Rows.Count > 0) && Convert.ToBoolean(this.dataSet.Tables["dtIsSalePriceForAddStoProduct"].Rows[0]["IsAdd"]))
                            {
                                // FCreateProduct opens editable for the active warehouse, with the
                                // typed code locked in its barcode field and the name field
                                // selected for typing.
                                FCreateProduct CreateProductF = new FCreateProduct();
                                CreateProductF.Conn = this.Conn;
                                CreateProductF.isEditable = true;
                                CreateProductF.warehouse_id = PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id;
                                CreateProductF.tbBarCode.Text = barcodeEdit.Text.Trim();
                                CreateProductF.tbBarCode.Properties.ReadOnly = true;
                                CreateProductF.tbName.Select();
                                CreateProductF.tbName.SelectAll();
                                if (CreateProductF.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {
                                    // As with a new barcode, stock data is reloaded and the editor
                                    // takes the saved code. A cancelled dialog still lets the
                                    // typed code continue to the quantity step.
                                    FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
                                    barcodeEdit.Text = CreateProductF.tbBarCode.Text.Trim();
                                }
                                CreateProductF.Dispose();
                            }
                            else
                            {
                                MessageBox.Show(this, "Стоп. Таньд бараа оруулахыг зөвшөөрөхгүй байна!!!");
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

            // Every Enter that was not abandoned reaches this point, whether the code was already
            // known or just resolved. IsItemTextEntry true marks the item as entered through the
            // barcode editor; the lookup path sets it false.
            this.IsItemTextEntry = true;
            // With IsStopQty on, the item is not added yet. Focus moves to the quantity editor
            // with its value selected, so the user can confirm or change it.
            if ((FormPlugin.DefaultSettings.IsStopQty == true))
            {
                this.quantityEdit.Select();
                this.quantityEdit.SelectAll();
            }
            else
            {
                // A quantity of zero or below is rejected with an error and selected for
                // correction, and the code stays in the editor.
                if (Convert.ToDecimal(quantityEdit.Value) <= 0)
                {
                    FormPlugin.SetOrShowErrMsg("Тоо хэмжээ 0 - ээс их оруулна уу.");
                    this.quantityEdit.SelectAll();
                    return;
                }

                // Adds the item with the current quantity, then clears the barcode editor for the
                // next scan.
                this.AddProductByBarcode(barcodeEdit.Text.Trim(), quantityEdit.Value, StringLookup.gk(-737740029));
                barcodeEdit.Text = String.Empty;
                return;
            }
        }
    }
    #endregion
    #region
    /// <summary>
    /// KeyPress handler that replaces the typed character with the digit of the top-row number key
    /// pressed last. Those keys therefore insert 0-9 whatever the keyboard layout or modifiers
    /// would produce. It relies on the KeyDown handler, which WinForms runs before KeyPress, having
    /// stored the key. Numeric keypad keys and all other keys pass through unchanged.
    /// </summary>
    private void RestrictToDigits(object sender, KeyPressEventArgs e)
    {
        // Keys.D0 to Keys.D9 are consecutive enum values, so this range test covers exactly the
        // ten number keys.
        if ((lastKeyCode >= Keys.D0) && (lastKeyCode <= Keys.D9))
        {
            switch (lastKeyCode)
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
    #endregion
    #region Enter Барааны код
    /// <summary>
    /// Selects the whole code so the next scan replaces it, and records the barcode editor as the
    /// field in use. OnBarcodeTextChanged and OnLookupValueChanged read this marker.
    /// </summary>
    private void OnBarcodeEnter(object sender, EventArgs e)
    {
        this.barcodeEdit.SelectAll();
        lastFocusedField = "TextEdit_productcode";
    }

    /// <summary>
    /// Keeps the product lookup in step with the typed code, but only while the barcode editor is
    /// the field in use. Codes written into the editor by the lookup handlers therefore do not
    /// clear the lookup again.
    /// </summary>
    private void OnBarcodeTextChanged(object sender, EventArgs e)
    {
        if (this.lastFocusedField == "TextEdit_productcode" && this.dataSet.Tables.IndexOf(barcodeTableName) >= 0 && this.dataSet.Tables.IndexOf(ProductTableName) >= 0)
        {
            // The lookup is emptied first, so a code with no match leaves no product selected.
            productLookup.EditValue = null;
            // Only rows flagged in is_exist or v_statuslog_is_exist count, the same filter
            // OnBarcodeKeyDown uses to decide whether a code is known.
            DataRow[] barcodeRows = this.dataSet.Tables[barcodeTableName].Select("((is_exist = 'Y') OR (v_statuslog_is_exist = 'Y')) AND (PRODUCTCODE = " + FormPlugin.EscapeEqualOperator(this.barcodeEdit.Text.Trim()) + ")");
            if (barcodeRows.Length > 0)
            {
                // The product is found by matching the barcode row's v_statuslog_IsKativBar_Exist
                // against IsKativBar_Exist among existing products. With several matches the first
                // row wins, and its v_statuslog_product_id becomes the lookup value.
                DataRow[] productRows = this.dataSet.Tables[ProductTableName].Select("is_exist = 'Y' AND (IsKativBar_is_exist = 'Y') AND (IsKativBar_Exist = '" + barcodeRows[0]["v_statuslog_IsKativBar_Exist"].ToString() + "')");
                if (productRows.Length > 0)
                {
                    productLookup.EditValue = productRows[0]["v_statuslog_product_id"];
                }
            }
        }
    }
    #endregion

    #region SelectedIndexChanged Барааны нэр
    /// <summary>
    /// KeyDown handler of the product lookup. On Enter it resolves the product from the lookup's
    /// numeric value, or else from the displayed text matched against IsKativBar_Name. It fills the
    /// code, name, quantity and price fields from the product row, then adds the item or hands over
    /// to the quantity editor as the barcode path does.
    /// </summary>
    private void OnLookupKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            if (this.dataSet.Tables.IndexOf(barcodeTableName) < 0 || this.dataSet.Tables.IndexOf(ProductTableName) < 0) return;
            // ямар ч мэдээлэл олдоогүй үед
            if (FormPlugin.NULL.Contains(productLookup.EditValue))
            {
                // The fields return to their idle values: no name, price 0 and quantity 1.
                productNameLabel.Text = string.Empty;
                priceEdit.Value = 0;
                quantityEdit.Value = 1;
                return;
            }

            // A value that does not convert to an integer, such as free text left in the lookup,
            // is resolved by name below.
            bool IsAnumeric = true;
            int iProductID = -1;
            try
            {
                iProductID = Convert.ToInt32(productLookup.EditValue);
            }
            catch { IsAnumeric = false; }
            if (!IsAnumeric)
            {
                // The first existing product whose IsKativBar_Name equals the displayed text is
                // chosen and written back as the lookup value. No match leaves iProductID at -1.
                DataRow[] productRows = this.dataSet.Tables[ProductTableName].Select("is_exist = 'Y' AND IsKativBar_Name = " + FormPlugin.EscapeEqualOperator(productLookup.Text));
                if (productRows.Length > 0)
                {
                    productLookup.EditValue = productRows[0]["v_statuslog_product_id"];
                    iProductID = Convert.ToInt32(productRows[0]["v_statuslog_product_id"]);
                }
            }

            // Any id below 1, including the -1 left by a failed name search, clears the fields as
            // an empty lookup does.
            if (iProductID < 1)
            {
                productNameLabel.Text = string.Empty;
                priceEdit.Value = 0;
                quantityEdit.Value = 1;
                return;
            }

            DataRow dr = this.dataSet.Tables[ProductTableName].Select("v_statuslog_product_id = " + iProductID.ToString())[0];
            // A product without a code cannot be added by barcode, so Enter stops here without
            // touching the other fields.
            if (!FormPlugin.NULL.Contains(dr["PRODUCTCODE"]))
            {
                // OnBarcodeTextChanged acts only while the barcode editor is the field in use, so
                // writing the code here leaves the lookup selection in place.
                barcodeEdit.Text = dr["PRODUCTCODE"].ToString();
            }
            else
            {
                return;
            }
            // Shows PRODUCTNAME and ProdAlterCode joined by a slash, takes the row's
            // v_statuslog_Qty as the default quantity, and lets UpdatePriceFromRow fill the price.
            this.productNameLabel.Text = dr["PRODUCTNAME"].ToString() + " / " + dr["ProdAlterCode"].ToString();
            this.quantityEdit.EditValue = dr["v_statuslog_Qty"];
            this.UpdatePriceFromRow(dr);
            // False marks the item as chosen from the lookup rather than typed as a code.
            this.IsItemTextEntry = false;
            if ((FormPlugin.DefaultSettings.IsStopQty == true))
            {
                this.quantityEdit.Focus();
                this.quantityEdit.SelectAll();
            }
            else
            {
                // This is the same quantity check as the barcode path, so a v_statuslog_Qty of
                // zero or below stops here.
                if (Convert.ToDecimal(quantityEdit.Value) <= 0)
                {
                    FormPlugin.SetOrShowErrMsg("Тоо хэмжээ 0 - ээс их оруулна уу.");
                    this.quantityEdit.SelectAll();
                    return;
                }

                // Unlike the barcode path, the code is kept and selected after adding, so the next
                // entry overwrites it.
                this.AddProductByBarcode(barcodeEdit.Text, quantityEdit.Value, StringLookup.gk(-737740555));
                this.barcodeEdit.SelectAll();
                return;
            }
        }
    }

    /// <summary>
    /// Fills name, quantity and price whenever the lookup value changes, without adding anything.
    /// An empty value resets the fields. A value that is not an integer is ignored and leaves the
    /// fields as they were.
    /// </summary>
    private void OnLookupValueChanged(object sender, EventArgs e)
    {
        if (this.dataSet.Tables.IndexOf(barcodeTableName) < 0 || this.dataSet.Tables.IndexOf(ProductTableName) < 0) return;
        // ямар ч мэдээлэл олдоогүй үед
        if (FormPlugin.NULL.Contains(productLookup.EditValue))
        {
            productNameLabel.Text = string.Empty;
            priceEdit.Value = 0;
            quantityEdit.Value = 1;
            return;
        }
        int iProductID = -1;
        try
        {
            iProductID = Convert.ToInt32(productLookup.EditValue);
        }
        catch { return; }
        // Uses the first loaded product row with this id.
        DataRow dr = this.dataSet.Tables[ProductTableName].Select("v_statuslog_product_id = " + iProductID.ToString())[0];
        this.productNameLabel.Text = dr["PRODUCTNAME"].ToString() + " / " + dr["ProdAlterCode"].ToString();
        this.quantityEdit.EditValue = dr["v_statuslog_Qty"];
        this.UpdatePriceFromRow(dr);
        // The code goes to the barcode editor only when the lookup is the field in use, so a value
        // set by OnBarcodeTextChanged does not overwrite the code being typed.
        if (lastFocusedField == "PRODUCTNAME" && !FormPlugin.NULL.Contains(dr["PRODUCTCODE"]))
        {
            barcodeEdit.Text = dr["PRODUCTCODE"].ToString();
        }
    }

    /// <summary>
    /// Selects the lookup text for replacement and records the lookup as the field in use. This
    /// turns off the code-to-lookup sync and turns on the lookup-to-code copy.
    /// </summary>
    private void OnLookupEnter(object sender, EventArgs e)
    {
        this.productLookup.SelectAll();
        lastFocusedField = "PRODUCTNAME";
    }
    #endregion

    #region Software_OpenManage
    /// <summary>
    /// Opens the Acc_Close module modally on the shared connection and disposes it on close.
    /// isDialogOpen is not raised and nothing is reloaded.
    /// </summary>
    private void OpenAccountClose(object sender, EventArgs e)
    {
        Acc_Close.PMain function = new Acc_Close.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        function.Dispose();
    }
    #endregion

    #region Software_OpenUser
    /// <summary>
    /// User management window, with its title set in code before showing. Nothing on the home form
    /// is refreshed afterwards.
    /// </summary>
    private void OpenUserManager(object sender, EventArgs e)
    {
        ManageUser.PMain function = new ManageUser.PMain();
        function.Conn = this.Conn;
        function.Text = "User Definition";
        function.ShowDialog();
        function.Dispose();
    }
    #endregion

    #region Software_OpenRole
    /// <summary>
    /// Role window on the shared connection; nothing is refreshed after it closes.
    /// </summary>
    private void OpenRoleManager(object sender, EventArgs e)
    {
        tRole.PMain function = new tRole.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        function.Dispose();
    }
    #endregion

    #region Software_OpenModulePermission
    /// <summary>
    /// Module permission window, opened the same way as the role window.
    /// </summary>
    private void OpenModulePermission(object sender, EventArgs e)
    {
        tModulePermission.PMain function = new tModulePermission.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        function.Dispose();
    }
    #endregion

    /// <summary>
    /// Runs the export/import module with the UploadFile action. A blank ExportImport_Folder stops
    /// it with an error on the home form before any window opens. isDialogOpen is raised only while
    /// the module window is open.
    /// </summary>
    private void ExportAllData(object sender, EventArgs e)
    {
        if (FormPlugin.DefaultSettings.ExportImport_Folder.Trim() == String.Empty)
        {
            ShowHomeMessage("Импортлох гүйцэтгэгдэхгүй. Тохиргоонд хавтас тохируулна уу.", FormPlugin.HomeMessageType.Error);
            return;
        }
        isDialogOpen = true;
        Sto_ExportImport.PMain Functions = new Sto_ExportImport.PMain();
        // The module receives Program.IsInitialized as its is_debug flag and the shared
        // connection. ActionToDo selects what the module does.
        Functions.is_debug = Program.IsInitialized;
        Functions.Conn = this.Conn;
        Functions.ActionToDo = "UploadFile";
        Functions.ShowDialog();
        Functions.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// OrderList action. Unlike ExportAllData, it checks no folder setting and reloads nothing
    /// afterwards.
    /// </summary>
    private void ExportStockData(object sender, EventArgs e)
    {
        isDialogOpen = true;

        Sto_ExportImport.PMain Functions = new Sto_ExportImport.PMain();
        Functions.is_debug = Program.IsInitialized;
        Functions.Conn = this.Conn;
        Functions.ActionToDo = "OrderList";
        Functions.ShowDialog();
        Functions.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// OrderUpload action. The module's IsDBChanged is not checked, so the home data is not
    /// reloaded here.
    /// </summary>
    private void ImportStockData(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_ExportImport.PMain Functions = new Sto_ExportImport.PMain();
        Functions.is_debug = Program.IsInitialized;
        Functions.Conn = this.Conn;
        Functions.ActionToDo = "OrderUpload";
        Functions.ShowDialog();
        Functions.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// The action name comes from StringLookup, and no folder check or reload follows.
    /// </summary>
    private void ImportAllData(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_ExportImport.PMain Functions = new Sto_ExportImport.PMain();
        Functions.is_debug = Program.IsInitialized;
        Functions.Conn = this.Conn;
        Functions.ActionToDo = StringLookup.gk(-737741236);
        Functions.ShowDialog();
        Functions.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// ImportMove action. A reported database change reloads stock data without checking
    /// is_refresh_home_auto. FormPlugin.EnableTriggers runs after the window is disposed whether or
    /// not anything changed, and any non-empty text it returns is shown as an error.
    /// </summary>
    private void ImportMovesWithTriggers(object sender, EventArgs e)
    {
        if (FormPlugin.DefaultSettings.ExportImport_Folder.Trim() == String.Empty)
        {
            ShowHomeMessage("Импортлох гүйцэтгэгдэхгүй. Тохиргоонд хавтас тохируулна уу.", FormPlugin.HomeMessageType.Error);
            return;
        }
        isDialogOpen = true;
        Sto_ExportImport.PMain Functions = new Sto_ExportImport.PMain();
        Functions.is_debug = Program.IsInitialized;
        Functions.Conn = this.Conn;
        Functions.ActionToDo = "ImportMove";
        Functions.ShowDialog();
        if (Functions.IsDBChanged)
        {
            FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
        }
        Functions.Dispose();
        string errorText = FormPlugin.EnableTriggers();
        if (errorText != String.Empty)
        {
            ShowHomeMessage(errorText, FormPlugin.HomeMessageType.Error);
        }
        isDialogOpen = false;
    }

    /// <summary>
    /// The import file is chosen first, and cancelling the picker returns before isDialogOpen is
    /// raised. The same dialog instance goes to the module as openFileDialog1, so the module sees
    /// the chosen file. Reload and trigger steps follow as in ImportMovesWithTriggers.
    /// </summary>
    private void ImportFromFileWithTriggers(object sender, EventArgs e)
    {
        if (importFileDialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        isDialogOpen = true;
        Sto_ExportImport.PMain Functions = new Sto_ExportImport.PMain();
        Functions.is_debug = Program.IsInitialized;
        Functions.Conn = this.Conn;
        Functions.ActionToDo = "OpenFileDialog";
        Functions.openFileDialog1 = importFileDialog;
        Functions.ShowDialog();
        if (Functions.IsDBChanged)
        {
            FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
        }
        Functions.Dispose();
        string errorText = FormPlugin.EnableTriggers();
        if (errorText != String.Empty)
        {
            ShowHomeMessage(errorText, FormPlugin.HomeMessageType.Error);
        }
        isDialogOpen = false;
    }

    /// <summary>
    /// Opens FSyncWithVAT only while reclamWorker is idle; while it is busy the click does nothing.
    /// A non-empty result is shown as information, and when success is false the same text is also
    /// written to the log.
    /// </summary>
    private void SyncWithVat(object sender, EventArgs e)
    {
        if ((this.reclamWorker.IsBusy != true))
        {
            FSyncWithVAT f = new FSyncWithVAT();
            f.ShowDialog();

            if (f.result != string.Empty)
            {
                this.ShowHomeMessage(f.result, PluginInterface.FormPlugin.HomeMessageType.Information);
                if (!f.success)
                    this.WriteLog(f.result, this.Conn, true);
            }

            f.Dispose();
        }
    }

    /// <summary>
    /// Stock counting window. Stock data is reloaded only when the module reports a change and
    /// is_refresh_home_auto is on. The move and Pos_Move handlers below follow the same rule.
    /// </summary>
    private void OpenStockCounting(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Counting.PMain Functions = new Sto_Counting.PMain();
        Functions.Conn = this.Conn;
        Functions.ShowDialog();
        if (Functions.IsDBChanged)
        {
            if (FormPlugin.DefaultSettings.is_refresh_home_auto)
            {
                FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
            }
        }
        Functions.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// Report window shown modally on the shared connection. isDialogOpen is not raised and nothing
    /// is reloaded afterwards.
    /// </summary>
    private void OpenProductDetailReport(object sender, EventArgs e)
    {
        Sto_Product_Report1.PMain Functions = new Sto_Product_Report1.PMain();
        Functions.Conn = this.Conn;
        Functions.ShowDialog();
        Functions.Dispose();
    }

    private void OpenAllProductReport(object sender, EventArgs e)
    {
        Sto_Product_RepALL.PMain Functions = new Sto_Product_RepALL.PMain();
        Functions.Conn = this.Conn;
        Functions.ShowDialog();
        Functions.Dispose();
    }

    private void OpenProductReport(object sender, EventArgs e)
    {
        Sto_Product_Report.PMain Functions = new Sto_Product_Report.PMain();
        Functions.Conn = this.Conn;
        Functions.ShowDialog();
        Functions.Dispose();
    }

    /// <summary>
    /// Unlike the other report handlers, this one checks IsDBChanged and may reload stock data
    /// under is_refresh_home_auto.
    /// </summary>
    private void OpenMinusProductReport(object sender, EventArgs e)
    {
        Sto_Product_RepMinus.PMain Functions = new Sto_Product_RepMinus.PMain();
        Functions.Conn = this.Conn;
        Functions.ShowDialog();
        if (Functions.IsDBChanged)
        {
            if (FormPlugin.DefaultSettings.is_refresh_home_auto)
            {
                FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
            }
        }
        Functions.Dispose();
    }

    /// <summary>
    /// Summary report with the same plain open, show and dispose flow as the other reports.
    /// </summary>
    private void OpenDisposalSummary(object sender, EventArgs e)
    {
        Sto_Zarlaga_Tovchoo.PMain Functions = new Sto_Zarlaga_Tovchoo.PMain();
        Functions.Conn = this.Conn;
        Functions.ShowDialog();
        Functions.Dispose();
    }

    #region Software_OpenStoProduct
    /// <summary>
    /// Product manager. A reported change always reloads stock data and then removes each row of
    /// itemsTable whose ProductCode no longer matches any PRODUCTCODE in the reloaded product
    /// table.
    /// </summary>
    private void OpenProductManager(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Product.PMain function = new Sto_Product.PMain();
        function.Conn = this.Conn;
        function.isPrintable = true;
        function.ShowDialog();
        if (function.IsDBChanged)
        {
            FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));

            #region Төрчихсөн дата эх датагаас нэг бүрчлэн харьцуулж байж шалгаж байна.
            // The 1-based index advances only past kept rows. Removing a row shifts the next one
            // into the same position, and the count is read again. Example: with three rows where
            // the second is gone, index 2 removes it, the count drops to 2, and index 2 then
            // checks the row that was third.
            int jRowsCount = itemsTable.Rows.Count;
            int jRows = 1;
            while (jRows <= jRowsCount)
            {
                DataRow row = itemsTable.Rows[jRows - 1];
                if (dataSet.Tables[ProductTableName].Select("PRODUCTCODE = '" + row["ProductCode"].ToString() + "'").Length == 0)
                {
                    itemsTable.Rows.Remove(row);
                    jRowsCount = itemsTable.Rows.Count;
                }
                else
                {
                    jRows++;
                }
            }
            #endregion
        }
        function.Dispose();
        isDialogOpen = false;
    }
    #endregion

    /// <summary>
    /// Stock move window, with the IsDBChanged and is_refresh_home_auto reload rule of
    /// OpenStockCounting.
    /// </summary>
    private void OpenStockMove(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move.PMain function = new Sto_Move.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        if (function.IsDBChanged)
        {
            if (FormPlugin.DefaultSettings.is_refresh_home_auto)
            {
                FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
            }
        }
        function.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// Same flow as OpenStockMove, using the Sto_Move_Dotood module.
    /// </summary>
    private void OpenInternalStockMove(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move_Dotood.PMain function = new Sto_Move_Dotood.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        if (function.IsDBChanged)
        {
            if (FormPlugin.DefaultSettings.is_refresh_home_auto)
            {
                FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
            }
        }
        function.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// Same flow as OpenStockMove, using the Sto_Move_Zarlaga module.
    /// </summary>
    private void OpenDisposalMove(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move_Zarlaga.PMain function = new Sto_Move_Zarlaga.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        if (function.IsDBChanged)
        {
            if (FormPlugin.DefaultSettings.is_refresh_home_auto)
            {
                FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
            }
        }
        function.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// Same flow as OpenStockMove, using the Sto_Move_Solio module.
    /// </summary>
    private void OpenSolioMove(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move_Solio.PMain function = new Sto_Move_Solio.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        if (function.IsDBChanged)
        {
            if (FormPlugin.DefaultSettings.is_refresh_home_auto)
            {
                FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
            }
        }
        function.Dispose();
        isDialogOpen = false;
    }

    #region Солилт тайлан OpenStoSaleSum_solio_report1
    /// <summary>
    /// Report window that raises isDialogOpen while open but reloads nothing.
    /// </summary>
    private void OpenSolioMoveReport(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Move_Solio_Rep.PMain function = new Sto_Move_Solio_Rep.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        function.Dispose();
        isDialogOpen = false;
    }
    #endregion

    #region Software_Openpstorecat
    /// <summary>
    /// Category window. isDialogOpen is raised while it is open, and nothing is reloaded
    /// afterwards.
    /// </summary>
    private void OpenProductCategory(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Sto_Product_Category.PMain function = new Sto_Product_Category.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        function.Dispose();
        isDialogOpen = false;
    }
    #endregion

    #region Open Selling
    /// <summary>
    /// Pos_Move window, with the same reload rule as the stock move handlers.
    /// </summary>
    private void OpenPosMove(object sender, EventArgs e)
    {
        isDialogOpen = true;
        Pos_Move.PMain Functions = new Pos_Move.PMain();
        Functions.Conn = this.Conn;
        Functions.ShowDialog();
        if (Functions.IsDBChanged)
        {
            if (FormPlugin.DefaultSettings.is_refresh_home_auto)
            {
                FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
            }
        }
        Functions.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// Warehouse window. When it reports a change, the home form reads its settings again and
    /// reapplies the OfferEnabled layout; stock data is not reloaded here.
    /// </summary>
    private void OpenWarehouse(object sender, EventArgs e)
    {
        isDialogOpen = true;

        Com_Warehouse.PMain Functions = new Com_Warehouse.PMain();
        Functions.Conn = this.Conn;
        Functions.ShowDialog();
        if (Functions.IsDBChanged)
        {
            if (FormPlugin.CheckForInternetConnection())
            {
                // SRLOG with LoginEV runs only when FormPlugin.CheckForInternetConnection reports
                // a connection.
                adsPanel.SRLOG("LoginEV", string.Empty);
            }

            // If settings fail to load, the handler returns early, after disposing the window and
            // clearing isDialogOpen.
            if (!LoadSettings())
            {
                Functions.Dispose();
                isDialogOpen = false;
                return;
            }
            // With OfferEnabled the cost columns are shown; otherwise the totals are recomputed.
            if (OfferEnabled)
            {
                SetCostColumnsVisible(true);
            }
            else
            {
                RefreshTotals();
            }

            // The name, price and amount cells become editable exactly when OfferEnabled is set,
            // and are locked otherwise.
            gridView.Columns["PRODUCTNAME"].OptionsColumn.AllowEdit = OfferEnabled;
            gridView.Columns["PRICE"].OptionsColumn.AllowEdit = OfferEnabled;
            gridView.Columns["Amount"].OptionsColumn.AllowEdit = OfferEnabled;
        }
        Functions.Dispose();
        isDialogOpen = false;
    }
    #endregion

    #region Software_OpenSetting
    /// <summary>
    /// Settings window behind a password prompt. Anything but OK from FPasswordPromt returns before
    /// isDialogOpen is raised. Only an OK from the settings window applies the new settings to the
    /// home form.
    /// </summary>
    private void OpenSettings(object sender, EventArgs e)
    {
        if ((new FPasswordPromt() { action_name = "You are trying to open settings window." }).ShowDialog() != System.Windows.Forms.DialogResult.OK)
        {
            return ;
        }
        isDialogOpen = true;
        com_settings.PMain function = new com_settings.PMain();
        function.Conn = this.Conn;
        // The warehouse id from before the dialog is kept, so a change of active warehouse can be
        // detected afterwards.
        int active_warehouse_id = FormPlugin.DefaultSettings.active_warehouse_id;
        if (function.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            if (FormPlugin.CheckForInternetConnection())
            {
                adsPanel.SRLOG("LoginEV", string.Empty);
            }
            // Settings are reloaded and stock data refreshed only when IsCalcMinus and
            // IsAutoLoadUldegdel are both on and the active warehouse changed. A failed
            // LoadSettings ends the handler after cleanup.
            if (FormPlugin.DefaultSettings.IsCalcMinus && FormPlugin.DefaultSettings.IsAutoLoadUldegdel && active_warehouse_id != FormPlugin.DefaultSettings.active_warehouse_id)
            {
                if (!LoadSettings())
                {
                    function.Dispose();
                    isDialogOpen = false;
                    return;
                }
                FormPlugin.ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
            }
            reclamPanel.Visible = FormPlugin.DefaultSettings.is_show_reclampanel;
            reportPreviewMenuItem.Enabled = FormPlugin.DefaultSettings.is_enable_VAT;
            // Both export menu items are hidden when the folder is blank or C:\, or C:\ with a
            // doubled backslash. For any other folder, is_do_export_import decides.
            if (FormPlugin.DefaultSettings.ExportImport_Folder.Trim() == String.Empty || FormPlugin.DefaultSettings.ExportImport_Folder.Trim() == @"C:\" || FormPlugin.DefaultSettings.ExportImport_Folder.Trim() == @"C:\\")
            {
                exportMenuItem2.Visible = false;
                fitMenuItem.Visible = false;
            }
            else
            {
                if (FormPlugin.DefaultSettings.is_do_export_import)
                {
                    exportMenuItem2.Visible = true;
                    fitMenuItem.Visible = true;
                }
                else
                {
                    exportMenuItem2.Visible = false;
                    fitMenuItem.Visible = false;
                }
            }
        }
        function.Dispose();
        isDialogOpen = false;
    }
    #endregion

    private void OpenPrinterSettings(object sender, EventArgs e)
    {
        isDialogOpen = true;
        com_settings_printer.PMain function = new com_settings_printer.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        function.Dispose();
        isDialogOpen = false;
    }

    private void OpenPhoneAppSettings(object sender, EventArgs e)
    {
        isDialogOpen = true;
        com_settings_phoneapp.PMain function = new com_settings_phoneapp.PMain();
        function.Conn = this.Conn;
        function.ShowDialog();
        function.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// While loadWorker is running, the click only reports progress: files done out of
    /// ActivationItems.Items.Count, and bytes done and total, each divided by 1024 and rounded to
    /// two decimals, so 1536 bytes shows as 1.5.
    /// </summary>
    private void RunUpdate(object sender, EventArgs e)
    {
        if (loadWorker.IsBusy)
        {
            MessageBox.Show("Татагдаж дууссан : " + fileCount.ToString() + " шш. Нийт : " + ActivationItems.Items.Count.ToString() + " ш. Тооцоол : " + Math.Round((double)bytesDone / (double)1024, 2).ToString() + " шш. Нийт : " + Math.Round((double)bytesTotal / (double)1024, 2).ToString());
        }
        else
        {
            bool isContinue = true;
            // When appliedUpdates has entries and both .sln files exist in the startup folder, a
            // program from the startup folder is launched and ReclaimForm is not shown.
            if ((this.appliedUpdates.Count > 0) && File.Exists(Application.StartupPath + "/ioclient_updload.sln") && File.Exists(Application.StartupPath + "/ioclient_updlog.sln"))
            {
                isContinue = false;
                System.Diagnostics.Process p = new Process();
                p.StartInfo.FileName = Application.StartupPath + StringLookup.gk(-737764717);
                p.Start();
            }
            if (isContinue)
            {
                isDialogOpen = true;
                // Otherwise ReclaimForm opens visibly, with IsSilent false, on the shared
                // connection, and isDialogOpen is raised until it is disposed.
                ReclaimForm reclaimForm = new ReclaimForm();
                reclaimForm.IsSilent = false;
                reclaimForm.Conn = this.Conn;
                reclaimForm.ShowDialog();
                reclaimForm.Dispose();
                isDialogOpen = false;
            }
        }
    }

    #region StatusMenu OpenHelp
    private void OpenUserManual(object sender, EventArgs e)
    {
        this.OpenUserManuals();
    }
    #endregion

    /// <summary>
    /// Shows ActivationForm2 modally with the home form as its Owner, its title and labels set in
    /// code before showing. isDialogOpen is raised while it is open.
    /// </summary>
    private void OpenAboutDialog(object sender, EventArgs e)
    {
        this.isDialogOpen = true;
        ActivationForm2 MulCopyF = new ActivationForm2();
        MulCopyF.Owner = this;
        MulCopyF.Text = "Олон сонгосон мөрөөс Барааны мэдээллийг гаргаж авах байдлаар зөв АШИГЛАЯ ? Баримт, үлдэгдсэн үлдэгдэл у_х_у";
        MulCopyF.CodeHintLabel.Text = StringLookup.gk(-737759961);
        MulCopyF.headerInfoLabel.Text = "Олон Барааны мэдээллийг Гаргаж авах";
        MulCopyF.Conn = this.Conn;
        MulCopyF.ShowDialog();
        MulCopyF.Dispose();
        this.isDialogOpen = false;
    }
}
