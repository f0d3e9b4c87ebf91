/*
 * Runs the toolbar, menu and grid actions of the sales basket screen. These actions open helper
 * dialogs, fill the basket from an import or a saved group, print labels and receipts, and
 * recompute line discounts. Basket lines live in itemsTable, and the product and barcode lists
 * live in dataSet under ProductTableName and barcodeTableName. An empty DocumentFullId means no
 * document is loaded, and several actions refuse to run then. Items enter through
 * AddProductByBarcode, either directly or by simulating Enter keys. Each handler here that changes
 * line amounts ends with RefreshTotals so the basket totals follow the edited rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using PluginForms;
using PluginInterface;

public sealed partial class HomeForm : PluginInterface.FormPlugin
{
    /// <summary>
    /// Shows the price lookup dialog modally and disposes it after it closes. On OK it selects all
    /// text in the barcode box, so the next scan replaces whatever was typed there.
    /// </summary>
    private void OpenPriceViewer(object sender, EventArgs e)
    {
        AdsPanel.FSeePrice frm = new AdsPanel.FSeePrice();
        // With several warehouses the viewer gets no product table and has only the connection to
        // work with.
        if (!hasSeveralWarehouses)
        {
            // A copy is needed because a DataTable can belong to only one DataSet, so adding the
            // form's own table would throw.
            frm.ds.Tables.Add(dataSet.Tables[ProductTableName].Copy());
        }

        frm.Conn = Conn;

        if (frm.ShowDialog() == DialogResult.OK)
        {
            barcodeEdit.Select();
            barcodeEdit.SelectAll();
        }

        frm.Dispose();
    }

    /// <summary>
    /// Finds the product picked in the name lookup, fetches its photo rows by group_number and
    /// opens the first photo in a viewer. It returns without a message when the lookup is empty,
    /// its value is not an integer or no photo row comes back.
    /// </summary>
    private void ShowSelectedPhoto(object sender, EventArgs e)
    {
        if (NULL.Contains(productLookup.EditValue))
            return;

        int product_id = -1;
        try
        {
            product_id = Convert.ToInt32(productLookup.EditValue);
        }
        catch
        {
            return;
        }


        // The filter is built from an int, so its text is always a plain number with no quoting
        // issues.
        DataRow dr_productItem = dataSet.Tables[ProductTableName].Select("product_id = " + product_id.ToString())[0];


        List<SqlParameter> pms = new List<SqlParameter>();
        AddParam(pms, new SqlParameter("@group_number", SqlDbType.NVarChar, 50)).Value = dr_productItem["group_number"];

        fillQuery12(dataSet, "_SelectProduct_Photo", StringLookup.gk(-737749880), pms);

        if (dataSet.Tables[StringLookup.gk(-737749880)].Rows.Count == 0)
            return;


        FPhotoViewer f = new FPhotoViewer();
        f.Conn = Conn;
        // The viewer gets the product_group_name column and the file name from the first photo
        // row. The query above used group_number instead.
        f.group_num = dr_productItem["product_group_name"].ToString();
        f.file_name = dataSet.Tables[StringLookup.gk(-737749880)].Rows[0]["file_name"].ToString();
        f.ShowDialog();
        f.Dispose();
    }

    /// <summary>
    /// Each call flips isPhotoPanelHidden. Hiding narrows leftPanel to 230 and tears the photo grid
    /// down. Showing widens it to 450 and builds a new grid. FocusBarcodeBox and FocusNameBox use
    /// productPhotoGrid being null to decide which boxes get focus.
    /// </summary>
    private void ToggleProductPhotoPanel(object sender, EventArgs e)
    {
        isPhotoPanelHidden = !isPhotoPanelHidden;
        if (isPhotoPanelHidden)
        {
            leftPanel.Width = 230;
            if (productPhotoGrid != null)
            {
                // Clears and disposes the grid's tables and dataset before the control, then nulls
                // the field so later focus calls fall back to the main editors.
                productPhotoGrid.ClearGrid();
                productPhotoGrid.ds.Tables.Clear();
                productPhotoGrid.ds.Dispose();
                productPhotoGrid.Dispose();
                productPhotoGrid = null;
            }
            return;
        }
        leftPanel.Width = 450;

        // A new grid is built each time the panel opens. It works on copies of the current tables,
        // so changes to dataSet made while it is open do not reach it until the panel is toggled
        // again.
        productPhotoGrid = new _ProductPhotoGrid();
        productPhotoGrid.Conn = this.Conn;

        productPhotoGrid.warehouse_id = DefaultSettings.active_warehouse_id;

        // The copies are renamed to the photo grid's own table names.
        DataTable products = dataSet.Tables[ProductTableName].Copy();
        products.TableName = productPhotoGrid.tProductList;

        DataTable barcodes = dataSet.Tables[barcodeTableName].Copy();
        barcodes.TableName = productPhotoGrid.tBarcodes;

        productPhotoGrid.ds.Tables.Add(products);
        productPhotoGrid.ds.Tables.Add(barcodes);
        // A product chosen in the grid comes back through ApplyChosenProduct.
        productPhotoGrid._productChoosed += new _ProductPhotoGrid._ProductChoosed(ApplyChosenProduct);

        // The grid is parented to leftPanel and filled into it, and BringToFront keeps it above
        // the panel's other children.
        productPhotoGrid.Parent = this.leftPanel;
        productPhotoGrid.BringToFront();
        productPhotoGrid.Dock = DockStyle.Fill;

        // Loading runs only after the tables, connection, warehouse and event are in place.
        productPhotoGrid.LoadThings();
    }

    /// <summary>
    /// Reuses the keyboard path: it writes the code into the barcode box and replays Enter on it.
    /// Enter on the quantity box is replayed only if the barcode box still holds text after the
    /// barcode handler ran.
    /// </summary>
    void ApplyChosenProduct(string productCode)
    {
        barcodeEdit.EditValue = productCode;
        KeyEventArgs enterKey = new KeyEventArgs(Keys.Enter);
        OnBarcodeKeyDown(barcodeEdit, enterKey);
        if (barcodeEdit.Text.Trim() != string.Empty)
            OnQtyKeyDown(quantityEdit, enterKey);
    }

    /// <summary>
    /// Rebuilds PriceTable from the basket lines and prints labels from it. With an empty basket it
    /// shows a message and builds nothing.
    /// </summary>
    private void PrintBasketPriceLabels(object sender, EventArgs e)
    {
        if (itemsTable.Rows.Count == 0)
        {
            MessageBox.Show(this, "Гүйлгээ хийгдээгүй байна.");
            return;
        }
        if (PriceTable != null)
        {
            // Any previous label table is emptied and disposed before it is replaced.
            PriceTable.Rows.Clear();
            PriceTable.Dispose();
        }

        PriceTable = new DataTable("dt_memoryBarcodes");
        PriceTable.Columns.Add("product_code", typeof(string));
        // The column named barcode is typed decimal and receives price_max below, so each label
        // row carries the line's price under that name.
        PriceTable.Columns.Add("barcode", typeof(decimal));
        PriceTable.Columns.Add("product_group_name", typeof(string));
        foreach (DataRow dr in itemsTable.Rows)
        {
            DataRow newRow = PriceTable.NewRow();
            newRow["product_code"] = dr["product_code"];
            newRow["product_group_name"] = dr["product_group_name"];
            newRow["barcode"] = dr["price_max"];
            PriceTable.Rows.Add(newRow);
        }
        PrintPriceLabels(-1);
    }

    /// <summary>
    /// Imports rows chosen in the dialog into the basket, and isDialogOpen stays true while this
    /// runs. Rows without group_number or with a null or zero quantity are skipped. Each other row
    /// is added through AddProductByBarcode, and its source and note are then appended to the note
    /// of the last basket row.
    /// </summary>
    private void ImportItemsFromDialog(object sender, EventArgs e)
    {
        isDialogOpen = true;
        ImportItemsDialog dlg = new ImportItemsDialog();
        dlg.Conn = Conn;
        dlg.WarehouseId = DefaultSettings.active_warehouse_id;
        dlg.CurrentDate = DateTime.Now;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
            foreach (DataRow dr in dlg.ResultSet.Tables[0].Rows)
            {
                if (NULL.Contains(dr["group_number"]))
                    continue;

                string source = string.Empty;
                string note = string.Empty;
                if (!NULL.Contains(dr[StringLookup.gk(-737802034)]))
                    source = dr[StringLookup.gk(-737802034)].ToString();
                if (!NULL.Contains(dr[StringLookup.gk(-737748068)]))
                    note = dr[StringLookup.gk(-737748068)].ToString();

                decimal qty = 0;
                decimal price = 0;
                decimal amount = 0;
                // The unit count defaults to 1, and a stored zero is also turned into 1 so the
                // multiplications and the division below never collapse to zero.
                decimal unitQty = 1;

                if (!NULL.Contains(dr["qty"]))
                    qty = Convert.ToDecimal(dr["qty"]);
                if (qty == 0)
                    continue;

                if (!NULL.Contains(dr["barcode"]))
                    price = Convert.ToDecimal(dr["barcode"]);
                if (!NULL.Contains(dr[StringLookup.gk(-737802019)]))
                    amount = Convert.ToDecimal(dr[StringLookup.gk(-737802019)]);
                if (!NULL.Contains(dr[StringLookup.gk(-737748133)]))
                    unitQty = Convert.ToDecimal(dr[StringLookup.gk(-737748133)]);
                if (unitQty == 0)
                    unitQty = 1;

                barcodeEdit.EditValue = dr["product_group_name"].ToString();
                priceEdit.Value = price;
                // With qty 2, unitQty 6 and price 500, the quantity box shows 12. The price
                // argument is 3000, and an amount of 1200 is passed as 1200 / (2/6) = 3600.
                quantityEdit.Value = qty * unitQty;
                AddProductByBarcode(dr["product_group_name"].ToString(), qty, -1, price * unitQty, amount / (qty / unitQty), true, DBNull.Value);

                // Takes the last row on the assumption that AddProductByBarcode appended the imported
                // line at the end; if it merged into an existing row instead, the note goes onto
                // whatever row is last.
                if (itemsTable.Rows.Count > 0)
                {
                    DataRow lastRow = itemsTable.Rows[itemsTable.Rows.Count - 1];
                    string lastNote = string.Empty;
                    if (!NULL.Contains(lastRow[StringLookup.gk(-737748068)]))
                        lastNote = lastRow[StringLookup.gk(-737748068)].ToString();
                    // A separator is added only when the existing note has text, so a fresh note
                    // never starts with one.
                    if (lastNote.Trim().Length > 0)
                        lastNote += StringLookup.gk(-737749607);
                    // For an existing note "A", source "S" and an empty note, the result is "A",
                    // the separator, the fixed prefix and then "S". A non-empty note adds one more
                    // separator and the note.
                    lastNote = lastNote + StringLookup.gk(-737802003) + source
                        + (note.Trim().Length > 0 ? StringLookup.gk(-737749607) + note : string.Empty);
                    lastRow[StringLookup.gk(-737748068)] = lastNote;
                }
            }
        }
        dlg.Dispose();
        isDialogOpen = false;
    }

    private void OnCashRegistersClick(object sender, EventArgs e)
    {
        OpenKass(null, null);
    }

    /// <summary>
    /// Needs a loaded document and shows a message otherwise. A non-empty basket is reset only
    /// after the user confirms. The group's lines are then read with DocumentFullId as the
    /// parameter, each line with a quantity is added, and the payment step opens if the basket ends
    /// up non-empty.
    /// </summary>
    private void LoadGroupItems(object sender, EventArgs e)
    {
        if (DocumentFullId == string.Empty)
        {
            MessageBox.Show(this, StringLookup.gk(-737801986));
            return;
        }
        if (itemsTable.Rows.Count > 0)
        {
            if (MessageBox.Show(this, StringLookup.gk(-737801391), StringLookup.gk(-737767311),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            ResetDocument();
        }

        DataSet groupSet = new DataSet();
        List<SqlParameter> pms = new List<SqlParameter>();
        AddParam(pms, new SqlParameter(StringLookup.gk(-737739748), SqlDbType.NVarChar, 50)).Value = DocumentFullId;
        fillQuery12(groupSet, StringLookup.gk(-737801254), "dt_memoryBarcodes", Conn, pms, null, CommandType.Text);

        foreach (DataRow dr in groupSet.Tables["dt_memoryBarcodes"].Rows)
        {
            decimal qty = 0;
            decimal price = 0;
            if (!NULL.Contains(dr["qty"]))
                qty = Convert.ToDecimal(dr["qty"]);
            // Zero or null quantities are skipped so they never reach AddProductByBarcode.
            if (qty == 0)
                continue;

            barcodeEdit.EditValue = dr["product_group_name"].ToString();
            // This overload of AddProductByBarcode receives only the name, the quantity and
            // DBNull, and the price box is set to 0 before each call.
            priceEdit.Value = price;
            quantityEdit.Value = qty;
            AddProductByBarcode(dr["product_group_name"].ToString(), qty, DBNull.Value);
        }
        // The temporary dataset exists only for this load and is cleared and disposed before the
        // payment step.
        groupSet.Tables.Clear();
        groupSet.Dispose();

        if (itemsTable.Rows.Count > 0)
            ConfirmPayment(null, null);
    }

    /// <summary>
    /// Online mode requires a loaded document, while offline mode skips that check. After a paper
    /// size is chosen, SkipBankTalons is set to true and stays so after this method. Online mode
    /// then prints VAT talons and offline mode prints the offline VAT receipt, both with the chosen
    /// size.
    /// </summary>
    private void PrintWithPaperSize(object sender, EventArgs e)
    {
        if (!GetOfflineMode() && DocumentFullId == string.Empty)
        {
            SetOrShowErrMsg("Борлуулах бараагаа сонгоно уу!!");
            return;
        }
        FChoosePrintPaperSize f = new FChoosePrintPaperSize();
        if (f.ShowDialog() == DialogResult.OK)
        {
            BackgroundWorker bw = new BackgroundWorker();
            try
            {
                SkipBankTalons = true;
                if (!GetOfflineMode())
                    PrintTalonsWithVat(f.paper_size);
                else
                    PrintOfflineVatReceipt(f.paper_size);
            }
            finally
            {
                bw.Dispose();
            }
        }
        f.Dispose();
    }

    private void OnConfirmPaymentClick(object sender, EventArgs e)
    {
        ConfirmPayment(null, null);
    }

    /// <summary>
    /// Sends focus to the photo grid's barcode box while that grid exists, otherwise to the main
    /// barcode box. Either way the text is selected for overwrite.
    /// </summary>
    void FocusBarcodeBox(object sender, EventArgs e)
    {
        if (productPhotoGrid == null)
        {
            barcodeEdit.Select();
            barcodeEdit.SelectAll();
            return;
        }
        productPhotoGrid.tbBarcode.Select();
        productPhotoGrid.tbBarcode.SelectAll();
    }

    /// <summary>
    /// Uses the same routing as FocusBarcodeBox, but for the product name boxes.
    /// </summary>
    private void FocusNameBox(object sender, EventArgs e)
    {
        if (productPhotoGrid == null)
        {
            productLookup.Select();
            productLookup.SelectAll();
            return;
        }
        productPhotoGrid.tbName.Select();
        productPhotoGrid.tbName.SelectAll();
    }

    private void OnReprintClick(object sender, EventArgs e)
    {
        PrintLastReceipt(null, null);
    }

    /// <summary>
    /// Picks the online or offline printout without VAT from the mode flag.
    /// </summary>
    private void PrintReceiptWithoutVat(object sender, EventArgs e)
    {
        if (!GetOfflineMode())
            PrintTalonsWithoutVat(-1);
        else
            PrintOfflineLines(-1);
    }

    /// <summary>
    /// Does nothing without a loaded document. It prints the invoice only when PrinterPaperWidth is
    /// 5, and any other width shows a message instead.
    /// </summary>
    private void PrintInvoiceIfA5(object sender, EventArgs e)
    {
        if (DocumentFullId == string.Empty)
            return;
        if (DefaultSettings.PrinterPaperWidth != 5)
        {
            MessageBox.Show(this, StringLookup.gk(-737803239));
            return;
        }
        PrintNehemjleh();
    }

    /// <summary>
    /// A cash order needs a loaded document, and a message is shown otherwise.
    /// </summary>
    private void PrintCashOrderIfSaved(object sender, EventArgs e)
    {
        if (DocumentFullId == string.Empty)
        {
            MessageBox.Show(this, StringLookup.gk(-737803148));
            return;
        }
        PrintCashOrder(-1);
    }

    /// <summary>
    /// Edits the quantity of the focused basket line. A negative row handle means no data row is
    /// focused. The dialog starts with the line's quantity and the product's two unit values. On OK
    /// the unit price is recomputed for the new quantity, and the line amounts and totals are
    /// refilled.
    /// </summary>
    private void EditFocusedQty(object sender, EventArgs e)
    {
        if (gridView.FocusedRowHandle < 0)
            return;

        DataRow row = gridView.GetFocusedDataRow();
        FEditQty f = new FEditQty();
        f.tbQty.EditValue = row["qty"];

        // The product is found by joining the lookup key text with the line's value into a filter
        // expression.
        DataRow[] products = dataSet.Tables[ProductTableName].Select(StringLookup.gk(-737741180) + row[StringLookup.gk(-737748753)].ToString());
        // Disposes the dialog and returns when the product is not found in the table.
        if (products.Length == 0)
        {
            f.Dispose();
            return;
        }

        if (!NULL.Contains(products[0][StringLookup.gk(-737739888)]))
            f._in_qty = Convert.ToInt32(products[0][StringLookup.gk(-737739888)]);
        if (!NULL.Contains(products[0][StringLookup.gk(-737748133)]))
            f.in_qty = Convert.ToInt32(products[0][StringLookup.gk(-737748133)]);

        if (f.ShowDialog() == DialogResult.OK)
        {
            // The new quantity is read before the dialog is disposed.
            decimal qty = Convert.ToDecimal(f.tbQty.EditValue.ToString().Trim());
            f.Dispose();
            // The price is recomputed from the new quantity rather than reused from the line, so
            // pricing that depends on quantity takes effect.
            decimal price = CalculateUnitPrice(qty, products[0]);
            FillLineAmounts(row, qty, price, products[0], null, -1);
            RefreshTotals();
            return;
        }
        f.Dispose();
    }

    private void DeleteFocusedRow(object sender, EventArgs e)
    {
        // When this AdsPanel flag is set, deleting lines is blocked without any message.
        if (AdsPanel.AdsPanel.is_forbid_posmain_f8)
            return;

        if (gridView.FocusedRowHandle > -1)
        {
            if (MessageBox.Show(this,
                StringLookup.gk(-737747308) + gridView.GetFocusedRowCellDisplayText("product_group_name") + StringLookup.gk(-737803015),
                StringLookup.gk(-737767311), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // The line is logged before DeleteRow, because its values are no longer reachable once
            // the row is gone.
            DataRow row = gridView.GetFocusedDataRow();
            WriteLogEntry(row["group_number"].ToString(), row["product_group_name"].ToString(),
                row["product_code"].ToString(), row["price_max"]);
            gridView.DeleteRow(gridView.FocusedRowHandle);
            RefreshTotals();
        }
    }

    private void OnNdJournalClick(object sender, EventArgs e)
    {
        OpenNdJournal(null, null);
    }

    private void OnPriceViewerClick(object sender, EventArgs e)
    {
        OpenPriceViewer(null, null);
    }

    private void OnPrintPriceLabelsClick(object sender, EventArgs e)
    {
        PrintBasketPriceLabels(null, null);
    }

    private void OnLoadGroupClick(object sender, EventArgs e)
    {
        LoadGroupItems(null, null);
    }

    /// <summary>
    /// Appends a block describing a deleted line to a text file under the startup folder. The file
    /// name comes from formatting the current time, so each distinct formatted value gets its own
    /// file. The same time is used for the file name and the timestamp line.
    /// </summary>
    private void WriteLogEntry(string groupNumber, string productName, string productCode, object price)
    {
        DateTime now = DateTime.Now;
        string path = Application.StartupPath + StringLookup.gk(-737802416)
            + string.Format(StringLookup.gk(-737802373), now) + StringLookup.gk(-737802360);
        try
        {
            using (StreamWriter writer = File.Exists(path) ? File.AppendText(path) : File.CreateText(path))
            {
                writer.WriteLine(StringLookup.gk(-737802363));
                writer.WriteLine(StringLookup.gk(-737802351) + groupNumber + StringLookup.gk(-737802333));
                writer.WriteLine(StringLookup.gk(-737802316) + productName + StringLookup.gk(-737802297));
                writer.WriteLine(StringLookup.gk(-737802263) + string.Format(StringLookup.gk(-737802268), now) + StringLookup.gk(-737802746));
                writer.WriteLine(StringLookup.gk(-737802732) + productCode + StringLookup.gk(-737802717));
                writer.WriteLine(StringLookup.gk(-737802703) + price.ToString() + StringLookup.gk(-737802673));
                writer.WriteLine(StringLookup.gk(-737802660));
            }
        }
        catch (IOException ex)
        {
            // Only IOException is caught and reported, so other exceptions from writing reach the
            // caller.
            SetOrShowErrMsg(ex.Message);
        }
    }

    /// <summary>
    /// On OK in the amount dialog, it rewrites the discount, final price, percent and total of
    /// every basket line from a fixed formula, then refreshes the totals.
    /// </summary>
    private void ApplyFixedDiscount(object sender, EventArgs e)
    {
        if (gridView.RowCount == 0)
            return;

        AmountInputForm f = new AmountInputForm();
        if (f.ShowDialog() == DialogResult.OK)
        {
            foreach (DataRow row in itemsTable.Rows)
            {
                double price = Convert.ToDouble(row["price_max"]);
                // For price 140 the discount is 140 / 1.4 × 0.2 = 20 and the final price is 120.
                double discount = price / 1.4 * 0.2;
                row["DISCOUNT_AMOUNT"] = discount;
                row["final_price"] = price - discount;
                // The stored percent equals 20 / 140 × 100 from the example above, the same for
                // every line whatever its price.
                row["DISC_PERCENT"] = 14.285714285714288;
                // The total is the discounted price times the line quantity, so 2 units at 140
                // give 240.
                row["total_price"] = (price - discount) * Convert.ToDouble(row["qty"]);
            }
            RefreshTotals();
        }
        f.Dispose();
    }

    private void OnApplyDiscountClick(object sender, EventArgs e)
    {
        ApplyFixedDiscount(null, null);
    }

    /// <summary>
    /// Checks for the executable in the startup folder first and shows a message if it is missing.
    /// Otherwise the dialog gets its path and process name.
    /// </summary>
    private void OpenThirdPartyTool(object sender, EventArgs e)
    {
        string exePath = Application.StartupPath + @"\AdsPanelMain.exe";
        if (!File.Exists(exePath))
        {
            MessageBox.Show(this, StringLookup.gk(-737760148));
            return;
        }

        FOpenThirdExe f = new FOpenThirdExe();
        f.ThirdExePath = exePath;
        f.ThirdExeProcessName = "AdsPanelMain";
        f.ShowDialog();
        f.Dispose();
    }

    /// <summary>
    /// Paired with ClearPhotoBorder, these two handlers switch photoBox between a flat border and
    /// none.
    /// </summary>
    private void HighlightPhotoBorder(object sender, EventArgs e)
    {
        photoBox.BorderStyle = BorderStyles.Flat;
    }

    private void ClearPhotoBorder(object sender, EventArgs e)
    {
        photoBox.BorderStyle = BorderStyles.NoBorder;
    }

    /// <summary>
    /// Tries three candidate paths in a fixed order: two under the system drive root, then one
    /// under the startup folder. The first one that exists is used. When none exists, a message is
    /// shown and nothing opens.
    /// </summary>
    private void OpenFoundExecutable(object sender, EventArgs e)
    {
        string exePath = string.Empty;
        string root = Path.GetPathRoot(Environment.SystemDirectory);
        bool found = false;

        exePath = root + StringLookup.gk(-737760066);
        if (File.Exists(exePath))
            found = true;

        if (!found)
        {
            exePath = root + StringLookup.gk(-737760004);
            if (File.Exists(exePath))
                found = true;
        }

        if (!found)
        {
            exePath = Application.StartupPath + StringLookup.gk(-737759452);
            if (File.Exists(exePath))
                found = true;
        }

        if (!found)
        {
            MessageBox.Show(this, StringLookup.gk(-737759409));
            return;
        }

        FOpenThirdExe f = new FOpenThirdExe();
        f.ThirdExePath = exePath;
        // Background lookup is turned on only when the chosen path contains the lookup text.
        if (exePath.Contains(StringLookup.gk(-737759360)))
            f.lookup_in_background = true;
        f.ThirdExeProcessName = StringLookup.gk(-737759320);
        f.ShowDialog();
        f.Dispose();
    }

    private void HighlightSecondPhotoBorder(object sender, EventArgs e)
    {
        logoPictureEdit.BorderStyle = BorderStyles.Flat;
    }

    private void ClearSecondPhotoBorder(object sender, EventArgs e)
    {
        logoPictureEdit.BorderStyle = BorderStyles.NoBorder;
    }

    private void OpenHelpLink(object sender, EventArgs e)
    {
        Process.Start(StringLookup.gk(-737802645));
    }

    void DrawColumnHeaderBorder(object sender,
        ColumnHeaderCustomDrawEventArgs e)
    {
        // Header draws that are not tied to a column are left to the grid's default painting.
        if (e.Column == null) return;

        Rectangle r = e.Bounds;
        // The rectangle is shrunk by one pixel in each direction and shifted one pixel right so
        // its outline stays inside the header bounds.
        r.Width--;
        r.Height--;
        r.Offset(1, 0);

        // The default header is painted first and the border is drawn over it.
        e.DefaultDraw();
        e.Cache.DrawRectangle(e.Cache.GetPen(e.Appearance.BorderColor), r);
    }

    /// <summary>
    /// Recomputes the focused line from a newly typed discount amount, and a null or non-numeric
    /// entry counts as 0. With price 200, discount 30 and qty 3, the percent is 15, the final price
    /// 170 and the total 510.
    /// </summary>
    private void OnDiscountAmountChanging(object sender, ChangingEventArgs e)
    {
        decimal DISCOUNT_AMOUNT = 0;
        decimal product_price = 0;
        decimal qty = 0;

        // Үнэ хөнгөлөлтийн дүн
        if (!NULL.Contains(e.NewValue))
            if (MiniFunc.isFloat(e.NewValue.ToString()))
                DISCOUNT_AMOUNT = Convert.ToDecimal(e.NewValue);


        if (!NULL.Contains(gridView.GetFocusedDataRow()["price_max"]))
            product_price = Convert.ToDecimal(gridView.GetFocusedDataRow()["price_max"]);

        if (!NULL.Contains(gridView.GetFocusedDataRow()["qty"]))
            qty = Convert.ToDecimal(gridView.GetFocusedDataRow()["qty"]);


        // Үнэ хөнгөлөлт
        gridView.SetRowCellValue(gridView.FocusedRowHandle, "DISCOUNT_AMOUNT",
            DISCOUNT_AMOUNT);

        // Хөнгөлөлт хувь
        if (product_price > 0)
            gridView.SetRowCellValue(gridView.FocusedRowHandle, "DISC_PERCENT",
                (DISCOUNT_AMOUNT / product_price) * 100);
        else
            gridView.SetRowCellValue(gridView.FocusedRowHandle, "DISC_PERCENT", 0);


        // The percent written above is forced to 0 when the price is not positive, which avoids
        // dividing by zero.
        gridView.SetRowCellValue(gridView.FocusedRowHandle, "final_price",
            product_price - DISCOUNT_AMOUNT);

        gridView.SetRowCellValue(gridView.FocusedRowHandle, "total_price",
            (product_price - DISCOUNT_AMOUNT) * qty);

        RefreshTotals();
    }

    /// <summary>
    /// Recomputes the focused line from a newly typed discount percent, and a null or non-numeric
    /// entry counts as 0. With price 200, 15% and qty 3, the discount is 30, the final price 170
    /// and the total 510. This handler does not write the percent cell itself.
    /// </summary>
    private void OnDiscountPercentChanging(object sender, ChangingEventArgs e)
    {
        decimal discount = 0;
        decimal percent = 0;
        decimal product_price = 0;
        decimal qty = 0;

        if (!NULL.Contains(e.NewValue))
            if (MiniFunc.isFloat(e.NewValue.ToString()))
                percent = Convert.ToDecimal(e.NewValue);

        if (!NULL.Contains(gridView.GetFocusedDataRow()["price_max"]))
            product_price = Convert.ToDecimal(gridView.GetFocusedDataRow()["price_max"]);

        if (!NULL.Contains(gridView.GetFocusedDataRow()["qty"]))
            qty = Convert.ToDecimal(gridView.GetFocusedDataRow()["qty"]);

        // A price of zero or below leaves the discount at 0 whatever percent is typed.
        if (product_price > 0)
            discount = ((product_price * percent) / 100);

        gridView.SetRowCellValue(gridView.FocusedRowHandle, "DISCOUNT_AMOUNT",
            discount);

        gridView.SetRowCellValue(gridView.FocusedRowHandle, "final_price",
            product_price - discount);

        gridView.SetRowCellValue(gridView.FocusedRowHandle, "total_price",
            (product_price - discount) * qty);

        RefreshTotals();
    }

    /// <summary>
    /// Recomputes the focused line from a newly typed final price, and a null or non-numeric entry
    /// counts as 0. The discount is the list price minus the final price, so it becomes negative
    /// when the final price exceeds the list price.
    /// </summary>
    void OnUnitPriceChanging(object sender, ChangingEventArgs e)
    {
        decimal final_price = 0;
        decimal DISCOUNT_AMOUNT = 0;
        decimal product_price = 0;
        decimal qty = 0;

        if (!NULL.Contains(e.NewValue))
            if (MiniFunc.isFloat(e.NewValue.ToString()))
                final_price = Convert.ToDecimal(e.NewValue);

        if (!NULL.Contains(gridView.GetFocusedDataRow()["price_max"]))
            product_price = Convert.ToDecimal(gridView.GetFocusedDataRow()["price_max"]);

        if (!NULL.Contains(gridView.GetFocusedDataRow()["qty"]))
            qty = Convert.ToDecimal(gridView.GetFocusedDataRow()["qty"]);

        // With price 200, final price 170 and qty 3, the discount is 30, the percent 15 and the
        // total 510.
        DISCOUNT_AMOUNT = product_price - final_price;

        gridView.SetRowCellValue(gridView.FocusedRowHandle, "final_price",
            final_price);

        gridView.SetRowCellValue(gridView.FocusedRowHandle, "DISCOUNT_AMOUNT",
            DISCOUNT_AMOUNT);

        // Хөнгөлөлт хувь
        if (product_price > 0)
            gridView.SetRowCellValue(gridView.FocusedRowHandle, "DISC_PERCENT",
                (DISCOUNT_AMOUNT / product_price) * 100);
        else
            gridView.SetRowCellValue(gridView.FocusedRowHandle, "DISC_PERCENT", 0);

        // The total uses the entered final price directly, not the list price minus the discount.
        gridView.SetRowCellValue(gridView.FocusedRowHandle, "total_price",
            final_price * qty);

        RefreshTotals();
    }
}
