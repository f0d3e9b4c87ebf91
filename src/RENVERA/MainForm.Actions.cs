/*
 * Event handlers of the sales form that build and change the receipt grid and start its printing
 * variants. Lines enter through the barcode field (SubmitBarcode), the warehouse dialog
 * (ImportFromWarehouse) or a query of the current sale's lines (RepeatLastSale). Rows are edited
 * or deleted with a log entry written first. Four cell-changing handlers keep discount, percent,
 * net price and amount of the focused row consistent, and each ends with RefreshTotals. Many click
 * handlers only forward to another method with null arguments. Shared state includes itemsTable,
 * priceTable, FullId, isDialogOpen and the download counters updated by TrackDownloadProgress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

using Ionic.Zip;

using EBarimt_Staffs;
using AdsPanel;
using FOnlineFileStaffs;
using PluginInterface;

namespace RENVERA
{
    public sealed partial class MainForm : FormPlugin
    {
        /// <summary>
        /// Simulates Return in the barcode field by calling its key handler directly with one
        /// reused KeyEventArgs. Return is sent to the quantity field as well, but only if the
        /// barcode field still holds non-blank text once that handler has run.
        /// </summary>
        void SubmitBarcode(string barcode)
        {
            barcodeEdit.EditValue = barcode;
            KeyEventArgs enterArgs = new KeyEventArgs(Keys.Return);
            OnBarcodeKeyDown(barcodeEdit, enterArgs);
            if (barcodeEdit.Text.Trim() != string.Empty)
            {
                HandleQuantityKeyDown(quantityEdit, enterArgs);
            }
        }

        /// <summary>
        /// Rebuilds priceTable with one row per itemsTable row, then prints. With an empty
        /// itemsTable it shows a message and returns, and an existing priceTable is left as it is.
        /// </summary>
        void PrintPriceTags(object sender, EventArgs e)
        {
            if (itemsTable.Rows.Count == 0)
            {
                MessageBox.Show(this, StringTable.sj(137627924));
                return;
            }

            // The table from an earlier run is cleared and disposed before being replaced, so rows
            // from a previous print are not carried over.
            if (priceTable != null)
            {
                priceTable.Rows.Clear();
                priceTable.Dispose();
            }

            priceTable = new DataTable(StringTable.sj(137660828));
            priceTable.Columns.Add(StringTable.sj(137677660), typeof(string));
            priceTable.Columns.Add(StringTable.sj(137627985), typeof(decimal));
            priceTable.Columns.Add(StringTable.sj(137674942), typeof(string));

            foreach (DataRow row in itemsTable.Rows)
            {
                DataRow newRow = priceTable.NewRow();
                newRow[StringTable.sj(137677660)] = row[StringTable.sj(137677660)];
                newRow[StringTable.sj(137674942)] = row[StringTable.sj(137674942)];
                // The decimal column is filled from column 137675127 of itemsTable. This is the
                // column the edit handlers below read into price. The other two columns are copied
                // by the same name.
                newRow[StringTable.sj(137627985)] = row[StringTable.sj(137675127)];
                priceTable.Rows.Add(newRow);
            }

            // Printing starts only after priceTable has been fully rebuilt.
            PrintPriceTag(-1);
        }

        /// <summary>
        /// isDialogOpen stays true while the warehouse dialog and the import run. The dialog gets
        /// the connection, the active warehouse id and the current time. On OK, every row of the
        /// first result table becomes a receipt line, except rows whose 137674950 value is in NULL
        /// and rows with zero quantity.
        /// </summary>
        void ImportFromWarehouse(object sender, EventArgs e)
        {
            isDialogOpen = true;

            WarehouseSelectForm selectForm = new WarehouseSelectForm();
            selectForm.Conn = Conn;
            selectForm.cn = DefaultSettings.active_warehouse_id;
            selectForm.co = DateTime.Now;

            if (selectForm.ShowDialog() == DialogResult.OK)
            {
                foreach (DataRow row in selectForm.cm.Tables[0].Rows)
                {
                    if (NULL.Contains(row[StringTable.sj(137674950)]))
                        continue;

                    string serial = string.Empty;
                    string note = string.Empty;

                    if (!NULL.Contains(row[StringTable.sj(137627968)]))
                        serial = row[StringTable.sj(137627968)].ToString();

                    if (!NULL.Contains(row[StringTable.sj(137674768)]))
                        note = row[StringTable.sj(137674768)].ToString();

                    // packQty defaults to 1, and a stored zero is forced back to 1 further down.
                    // This keeps the multiplication and the qty / packQty division below defined.
                    decimal qty = 0,
                        price = 0,
                        amount = 0,
                        packQty = 1;

                    if (!NULL.Contains(row[StringTable.sj(137675009)]))
                        qty = Convert.ToDecimal(row[StringTable.sj(137675009)]);

                    if (qty == 0)
                        continue;

                    if (!NULL.Contains(row[StringTable.sj(137627985)]))
                        price = Convert.ToDecimal(row[StringTable.sj(137627985)]);

                    if (!NULL.Contains(row[StringTable.sj(137627827)]))
                        amount = Convert.ToDecimal(row[StringTable.sj(137627827)]);

                    if (!NULL.Contains(row[StringTable.sj(137674963)]))
                        packQty = Convert.ToDecimal(row[StringTable.sj(137674963)]);

                    if (packQty == 0)
                        packQty = 1;

                    barcodeEdit.EditValue = row[StringTable.sj(137674942)].ToString();
                    priceEdit.Value = price;
                    // The quantity field shows the pack-expanded count. For example, qty 2 and
                    // packQty 6 give 12.
                    quantityEdit.Value = qty * packQty;

                    // The price is scaled by packQty and the amount is divided by qty / packQty;
                    // both divisors are nonzero because of the earlier skips. Example: qty 2,
                    // packQty 6, price 5, amount 60 passes price 30 and an amount of about 180.
                    AddReceiptLine(row[StringTable.sj(137674942)].ToString(), qty, -1m,
                        price * packQty, amount / (qty / packQty), true, DBNull.Value);

                    // The last row of itemsTable is treated as the line just added, and its text
                    // column is extended with the serial and the note.
                    if (itemsTable.Rows.Count > 0)
                    {
                        DataRow lastRow = itemsTable.Rows[itemsTable.Rows.Count - 1];
                        string text = string.Empty;

                        if (!NULL.Contains(lastRow[StringTable.sj(137674768)]))
                            text = lastRow[StringTable.sj(137674768)].ToString();

                        if (text.Trim().Length > 0)
                            text += StringTable.sj(137676604);

                        // A separator is put after existing non-blank text, then a fixed label and
                        // the serial, then a separator and the note only if the note is non-blank.
                        // Example: existing "A", serial "S1", empty note gives "A", separator,
                        // label, "S1".
                        text = text + StringTable.sj(137627811) + serial +
                            (note.Trim().Length > 0 ? StringTable.sj(137676604) + note : string.Empty);

                        lastRow[StringTable.sj(137674768)] = text;
                    }
                }
            }

            // Disposal and clearing the flag happen whether or not the dialog returned OK.
            selectForm.Dispose();
            isDialogOpen = false;
        }

        /// <summary>
        /// Click wrappers such as this one pass null sender and args to the shared handler.
        /// </summary>
        void OpenCashRegistersClick(object sender, EventArgs e)
        {
            OpenCashRegisters(null, null);
        }

        /// <summary>
        /// Needs a non-empty FullId. If the grid already has lines, the user must answer Yes before
        /// the order is cleared. Lines of the sale are queried, each line with a nonzero quantity
        /// is added through AddRow, and the receipt is confirmed.
        /// </summary>
        void RepeatLastSale(object sender, EventArgs e)
        {
            if (FullId == string.Empty)
            {
                MessageBox.Show(this, StringTable.sj(137627792));
                return;
            }

            if (itemsTable.Rows.Count > 0)
            {
                if (MessageBox.Show(this, StringTable.sj(137627711), StringTable.sj(137659905),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                ClearOrder();
            }

            DataSet ds = new DataSet();
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            // AddParam returns the parameter, so its Value is set inline. The value is limited to
            // NVarChar(50).
            AddParam(sqlParams, new SqlParameter(StringTable.sj(137684425), SqlDbType.NVarChar, 50)).Value = FullId;

            // fillQuery12 fills a table in ds under the name that the loop below reads back.
            fillQuery12(ds, StringTable.sj(137628596), StringTable.sj(137660828), Conn, sqlParams, null, CommandType.Text);

            foreach (DataRow row in ds.Tables[StringTable.sj(137660828)].Rows)
            {
                decimal qty = 0,
                    price = 0;

                if (!NULL.Contains(row[StringTable.sj(137675009)]))
                    qty = Convert.ToDecimal(row[StringTable.sj(137675009)]);

                if (qty != 0)
                {
                    barcodeEdit.EditValue = row[StringTable.sj(137674942)].ToString();
                    priceEdit.Value = price;
                    quantityEdit.Value = qty;
                    AddRow(row[StringTable.sj(137674942)].ToString(), qty, DBNull.Value);
                }
            }

            ds.Tables.Clear();
            ds.Dispose();

            // ConfirmReceipt runs only if at least one line was added. If every queried line had
            // zero quantity, nothing is confirmed.
            if (itemsTable.Rows.Count > 0)
                ConfirmReceipt(null, null);
        }

        /// <summary>
        /// Online mode requires a FullId before the paper dialog opens; offline mode skips that
        /// check. The chosen paper size goes to the online or offline printer.
        /// </summary>
        void PrintWithPaperSize(object sender, EventArgs e)
        {
            if (!ReadOfflineMode() && FullId == string.Empty)
            {
                SetOrShowErrMsg(StringTable.sj(137629092));
                return;
            }

            PluginForms.FChoosePrintPaperSize paperForm = new PluginForms.FChoosePrintPaperSize();
            if (paperForm.ShowDialog() == DialogResult.OK)
            {
                if (!ReadOfflineMode())
                    PrintTalons(paperForm.paper_size);
                else
                    PrintOfflineTalons(paperForm.paper_size);
            }
            paperForm.Dispose();
        }

        void ConfirmReceiptClick(object sender, EventArgs e)
        {
            ConfirmReceipt(null, null);
        }

        /// <summary>
        /// When photoGrid exists, its own barcode box takes focus instead of barcodeEdit. SelectAll
        /// makes the next typed text replace the old value.
        /// </summary>
        void FocusBarcodeField(object sender, EventArgs e)
        {
            if (photoGrid == null)
            {
                barcodeEdit.Select();
                barcodeEdit.SelectAll();
            }
            else
            {
                photoGrid.tbBarcode.Select();
                photoGrid.tbBarcode.SelectAll();
            }
        }

        void FocusNameField(object sender, EventArgs e)
        {
            if (photoGrid == null)
            {
                itemLookUp.Select();
                itemLookUp.SelectAll();
            }
            else
            {
                photoGrid.tbName.Select();
                photoGrid.tbName.SelectAll();
            }
        }

        void PrintLastReceiptClick(object sender, EventArgs e)
        {
            PrintLastReceipt(null, null);
        }

        /// <summary>
        /// Picks the online or offline no-VAT print path from ReadOfflineMode, passing -1 to either
        /// one.
        /// </summary>
        void PrintReceiptWithoutVat(object sender, EventArgs e)
        {
            if (!ReadOfflineMode())
                PrintTalonsWithoutVat(-1);
            else
                PrintOfflineTalonsWithLines(-1);
        }

        /// <summary>
        /// Returns silently without a FullId. Otherwise it prints only when PrinterPaperWidth is 5,
        /// and shows a message for any other width.
        /// </summary>
        void PrintInvoiceClick(object sender, EventArgs e)
        {
            if (FullId == string.Empty)
                return;

            if (DefaultSettings.PrinterPaperWidth != 5)
            {
                MessageBox.Show(this, StringTable.sj(137629175));
                return;
            }

            PrintInvoiceA5();
        }

        /// <summary>
        /// Unlike PrintInvoiceClick, a missing FullId is reported to the user before returning.
        /// </summary>
        void PrintCashReceiptClick(object sender, EventArgs e)
        {
            if (FullId == string.Empty)
            {
                MessageBox.Show(this, StringTable.sj(137628954));
                return;
            }

            PrintCashReceipt(-1);
        }

        /// <summary>
        /// Edits the quantity of the focused grid row through FEditQty. Returns with no focused
        /// data row, or when no row in the item table matches the row's 137675087 value. Only the
        /// first match is used.
        /// </summary>
        void EditFocusedRowQty(object sender, EventArgs e)
        {
            if (gridView.FocusedRowHandle < 0)
                return;

            DataRow focusedRow = gridView.GetFocusedDataRow();
            PluginForms.FEditQty editForm = new PluginForms.FEditQty();
            editForm.tbQty.EditValue = focusedRow[StringTable.sj(137675009)];

            // The Select filter is a fixed prefix joined to the row's id text. Only the first
            // returned row feeds the form and the price calculation.
            DataRow[] itemRows = dataSet.Tables[ItemTableName].Select(
                StringTable.sj(137633465) + focusedRow[StringTable.sj(137675087)].ToString());
            if (itemRows.Length == 0)
            {
                editForm.Dispose();
                return;
            }

            // Each integer is passed to the form only when the stored value is not in NULL.
            if (!NULL.Contains(itemRows[0][StringTable.sj(137632693)]))
                editForm._in_qty = Convert.ToInt32(itemRows[0][StringTable.sj(137632693)]);

            if (!NULL.Contains(itemRows[0][StringTable.sj(137674963)]))
                editForm.in_qty = Convert.ToInt32(itemRows[0][StringTable.sj(137674963)]);

            if (editForm.ShowDialog() == DialogResult.OK)
            {
                decimal qty = Convert.ToDecimal(editForm.tbQty.EditValue.ToString().Trim());
                editForm.Dispose();

                // With series handling on, the line is logged, deleted and added again through
                // AddRow with the new quantity. Otherwise the row is recalculated in place.
                if (useSeries || seriesAutoFifo)
                {
                    // Barcode and the 137675685 value are read before DeleteRow, because the row
                    // is gone afterwards and AddRow needs them.
                    string barcode = focusedRow[StringTable.sj(137674942)].ToString();
                    string extra = focusedRow[StringTable.sj(137675685)].ToString();

                    WriteLogEntry(focusedRow[StringTable.sj(137674950)].ToString(),
                        focusedRow[StringTable.sj(137674942)].ToString(),
                        focusedRow[StringTable.sj(137677660)].ToString(),
                        focusedRow[StringTable.sj(137675127)]);
                    gridView.DeleteRow(gridView.FocusedRowHandle);
                    AddRow(barcode, qty, extra);
                }
                else
                {
                    decimal unitPrice = CalculateUnitPrice(qty, itemRows[0]);
                    FillReceiptRow(focusedRow, qty, unitPrice, itemRows[0], null, -1m);
                }

                RefreshTotals();
                return;
            }

            editForm.Dispose();
        }

        /// <summary>
        /// Does nothing while AdsPanel.is_forbid_posmain_f8 is set. Otherwise it asks for
        /// confirmation, naming the row's barcode, then logs and deletes the focused row and
        /// refreshes totals.
        /// </summary>
        void DeleteFocusedRow(object sender, EventArgs e)
        {
            if (AdsPanel.AdsPanel.is_forbid_posmain_f8)
                return;

            if (gridView.FocusedRowHandle > -1)
            {
                if (MessageBox.Show(this,
                        StringTable.sj(137678247) + gridView.GetFocusedRowCellDisplayText(StringTable.sj(137674942)) + StringTable.sj(137628823),
                        StringTable.sj(137659905),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                DataRow focusedRow = gridView.GetFocusedDataRow();
                // The log entry is written before DeleteRow, because it reads values from
                // focusedRow.
                WriteLogEntry(focusedRow[StringTable.sj(137674950)].ToString(),
                    focusedRow[StringTable.sj(137674942)].ToString(),
                    focusedRow[StringTable.sj(137677660)].ToString(),
                    focusedRow[StringTable.sj(137675127)]);
                gridView.DeleteRow(gridView.FocusedRowHandle);
                RefreshTotals();
            }
        }

        void OpenDocumentEditorClick(object sender, EventArgs e)
        {
            OpenDocumentEditor(null, null);
        }

        void ShowPriceViewClick(object sender, EventArgs e)
        {
            ShowPriceView(null, null);
        }

        void PrintPriceTagsClick(object sender, EventArgs e)
        {
            PrintPriceTags(null, null);
        }

        void RepeatLastSaleClick(object sender, EventArgs e)
        {
            RepeatLastSale(null, null);
        }

        /// <summary>
        /// Appends a seven-line block for an item to a text file under the startup path. The file
        /// name includes the current time formatted by a format string, so entries with the same
        /// formatted value share a file. Only IOException is caught and shown; other exceptions
        /// reach the caller.
        /// </summary>
        void WriteLogEntry(string itemId, string barcode, string itemName, object price)
        {
            DateTime now = DateTime.Now;
            string logPath = Application.StartupPath + StringTable.sj(137628734) +
                string.Format(StringTable.sj(137628693), now) + StringTable.sj(137628678);

            try
            {
                // An existing file is appended to and a missing one is created. The using block
                // closes the writer even if a WriteLine throws.
                using (StreamWriter writer = File.Exists(logPath) ? File.AppendText(logPath) : File.CreateText(logPath))
                {
                    writer.WriteLine(StringTable.sj(137628683));
                    writer.WriteLine(StringTable.sj(137628799) + itemId + StringTable.sj(137628781));
                    writer.WriteLine(StringTable.sj(137628762) + barcode + StringTable.sj(137628745));
                    writer.WriteLine(StringTable.sj(137629607) + string.Format(StringTable.sj(137629610), now) + StringTable.sj(137629576));
                    writer.WriteLine(StringTable.sj(137629690) + itemName + StringTable.sj(137629677));
                    writer.WriteLine(StringTable.sj(137629663) + price.ToString() + StringTable.sj(137629633));
                    writer.WriteLine(StringTable.sj(137629490));
                }
            }
            catch (IOException ex)
            {
                SetOrShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// Returns on an empty grid. When the dialog returns OK, every itemsTable row gets the same
        /// fixed formula; the dialog's value is not read here.
        /// </summary>
        void ApplyFixedDiscount(object sender, EventArgs e)
        {
            if (gridView.RowCount == 0)
                return;

            QuantityDialog rateDialog = new QuantityDialog();
            if (rateDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (DataRow row in itemsTable.Rows)
                {
                    double price = Convert.ToDouble(row[StringTable.sj(137675127)]);
                    // Arithmetic is in double, unlike the decimal edit handlers. Price 140 gives
                    // discount 20 and net price 120, and amount becomes 120 times quantity.
                    row[StringTable.sj(137675108)] = price / 1.4 * 0.2;
                    row[StringTable.sj(137674889)] = price - price / 1.4 * 0.2;
                    // 14.285714285714288 equals 0.2 / 1.4 * 100. It matches the discount above as
                    // a percentage of price for any nonzero price.
                    row[StringTable.sj(137674896)] = 14.285714285714288;
                    row[StringTable.sj(137675005)] = (price - price / 1.4 * 0.2) * Convert.ToDouble(row[StringTable.sj(137675009)]);
                }
                RefreshTotals();
            }
            rateDialog.Dispose();
        }

        void ApplyFixedDiscountClick(object sender, EventArgs e)
        {
            ApplyFixedDiscount(null, null);
        }

        /// <summary>
        /// Checks three candidate paths in order and uses the first one that exists: two under the
        /// system drive root, then one under the startup path. If none exists, a message is shown
        /// and nothing starts.
        /// </summary>
        void OpenThirdPartyApp(object sender, EventArgs e)
        {
            string exePath = string.Empty;
            string systemRoot = Path.GetPathRoot(Environment.SystemDirectory);
            bool found = false;

            exePath = systemRoot + StringTable.sj(137673276);
            if (File.Exists(exePath))
                found = true;

            if (!found)
            {
                exePath = systemRoot + StringTable.sj(137673342);
                if (File.Exists(exePath))
                    found = true;
            }

            if (!found)
            {
                exePath = Application.StartupPath + StringTable.sj(137674166);
                if (File.Exists(exePath))
                    found = true;
            }

            if (!found)
            {
                MessageBox.Show(this, StringTable.sj(137674157));
                return;
            }

            PluginForms.FOpenThirdExe openForm = new PluginForms.FOpenThirdExe();
            openForm.ThirdExePath = exePath;
            // Background lookup is turned on only when the found path contains a certain
            // substring. The process name is always the same fixed string.
            if (exePath.Contains(StringTable.sj(137674218)))
                openForm.lookup_in_background = true;
            openForm.ThirdExeProcessName = StringTable.sj(137674178);
            openForm.ShowDialog();
            openForm.Dispose();
        }

        /// <summary>
        /// Switches the logo picture's border to flat; HidePhotoBorder switches it back to none.
        /// </summary>
        void ShowPhotoBorder(object sender, EventArgs e)
        {
            logoPicture.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
        }

        void HidePhotoBorder(object sender, EventArgs e)
        {
            logoPicture.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        void OpenHelpPage(object sender, EventArgs e)
        {
            Process.Start(StringTable.sj(137629477));
        }

        /// <summary>
        /// Lets the grid draw the header normally, then draws a border in the appearance's border
        /// color. A header without a column returns before any drawing.
        /// </summary>
        void PaintColumnHeader(object sender,
            DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null) return;
            // The rectangle is shrunk by one pixel in width and height and shifted one pixel
            // right. Bounds (0,0,100,20) become (1,0,99,19).
            Rectangle r = e.Bounds;
            r.Width--;
            r.Height--;
            r.Offset(1, 0);
            e.DefaultDraw();
            e.Cache.DrawRectangle(e.Cache.GetPen(e.Appearance.BorderColor), r);
        }

        /// <summary>
        /// Runs while the discount cell changes, so e.NewValue is the incoming value; null or
        /// non-numeric input counts as 0. Percent, net price and amount are derived from it.
        /// Example: price 50, discount 5, qty 3 gives percent 10, net 45 and amount 135.
        /// </summary>
        void OnDiscountEdited(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            decimal discount = 0,
                price = 0,
                qty = 0;

            if (!NULL.Contains(e.NewValue))
            {
                if (MiniFunc.isFloat(e.NewValue.ToString()))
                    discount = Convert.ToDecimal(e.NewValue);
            }

            // The price is read from the same column that OnPercentEdited and OnNetPriceEdited read.
            if (!NULL.Contains(gridView.GetFocusedDataRow()[StringTable.sj(137675127)]))
            {
                price = Convert.ToDecimal(gridView.GetFocusedDataRow()[StringTable.sj(137675127)]);
            }

            if (!NULL.Contains(gridView.GetFocusedDataRow()[StringTable.sj(137675009)]))
            {
                qty = Convert.ToDecimal(gridView.GetFocusedDataRow()[StringTable.sj(137675009)]);
            }

            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137675108), discount);

            // A price of zero or less stores percent 0, which avoids a decimal
            // DivideByZeroException.
            if (price > 0)
                gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674896), ((discount / price) * 100));
            else
                gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674896), 0);

            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674889), (price - discount));
            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137675005), ((price - discount) * qty));
            RefreshTotals();
        }

        /// <summary>
        /// Discount is price times percent / 100. The percent cell itself is not written here; the
        /// other three columns are derived from it. Example: price 80, percent 25, qty 2 gives
        /// discount 20, net 60 and amount 120. A price of zero or less leaves discount at 0.
        /// </summary>
        void OnPercentEdited(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            decimal percent = 0,
                discount = 0,
                price = 0,
                qty = 0
                ;

            if (!NULL.Contains(e.NewValue) && MiniFunc.isFloat(e.NewValue.ToString()))
            {
                percent = Convert.ToDecimal(e.NewValue);
            }

            if (!NULL.Contains(gridView.GetFocusedDataRow()[StringTable.sj(137675127)]))
            {
                price = Convert.ToDecimal(gridView.GetFocusedDataRow()[StringTable.sj(137675127)]);
            }

            if (!NULL.Contains(gridView.GetFocusedDataRow()[StringTable.sj(137675009)]))
            {
                qty = Convert.ToDecimal(gridView.GetFocusedDataRow()[StringTable.sj(137675009)]);
            }

            if (price > 0)
            {
                discount = ((price * percent) / 100m);
            }

            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137675108), discount);
            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674889), (price - discount));
            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137675005), ((price - discount) * qty));
            RefreshTotals();
        }

        /// <summary>
        /// Discount becomes price minus the new net price, so a net price above price stores a
        /// negative discount and percent. Example: price 100, net 90, qty 4 gives discount 10,
        /// percent 10 and amount 360.
        /// </summary>
        void OnNetPriceEdited(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            decimal netPrice = 0,
                price = 0,
                qty = 0,
                discount = 0;

            if (!NULL.Contains(e.NewValue) && MiniFunc.isFloat(e.NewValue.ToString()))
            {
                netPrice = Convert.ToDecimal(e.NewValue);
            }

            if (!NULL.Contains(gridView.GetFocusedDataRow()[StringTable.sj(137675127)]))
            {
                price = Convert.ToDecimal(gridView.GetFocusedDataRow()[StringTable.sj(137675127)]);
            }

            if (!NULL.Contains(gridView.GetFocusedDataRow()[StringTable.sj(137675009)]))
            {
                qty = Convert.ToDecimal(gridView.GetFocusedDataRow()[StringTable.sj(137675009)]);
            }

            discount = price - netPrice;

            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674889), netPrice);
            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137675108), discount);

            if (price > 0)
                gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674896), ((discount / price) * 100));
            else
                gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674896), 0);

            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137675005), (netPrice * qty));
            RefreshTotals();
        }

        /// <summary>
        /// Keeps the row's existing discount amount and recomputes percent, net price and amount
        /// from the new price. Example: price 60, discount 6, qty 2 gives percent 10, net 54 and
        /// amount 108.
        /// </summary>
        void OnPriceEdited(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            decimal discount = 0,
                price = 0,
                qty = 0;

            if (!NULL.Contains(e.NewValue) && MiniFunc.isFloat(e.NewValue.ToString()))
            {
                price = Convert.ToDecimal(e.NewValue);
            }

            if (!NULL.Contains(gridView.GetFocusedDataRow()[StringTable.sj(137675108)]))
            {
                discount = Convert.ToDecimal(gridView.GetFocusedDataRow()[StringTable.sj(137675108)]);
            }

            if (!NULL.Contains(gridView.GetFocusedDataRow()[StringTable.sj(137675009)]))
            {
                qty = Convert.ToDecimal(gridView.GetFocusedDataRow()[StringTable.sj(137675009)]);
            }

            // The parsed value is written explicitly, so null or non-numeric input stores a price
            // of 0.
            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137675127), price);

            if (price > 0)
                gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674896), ((discount / price) * 100));
            else
                gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674896), 0);

            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137674889), (price - discount));
            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringTable.sj(137675005), ((price - discount) * qty));
            RefreshTotals();
        }

        /// <summary>
        /// Takes DoWorkEventArgs, so it can serve as a worker's DoWork handler. It calls
        /// Actions.SendData once and reports the outcome through the user-action log and the home
        /// message, red on failure and blue on success.
        /// </summary>
        void SendDataInBackground(object s, DoWorkEventArgs ex)
        {
            SendData_Output result = Actions.SendData();

            //  Хэрэв амжилтгүй болсон тохиолдолд сэрэмжлүүлэг өгөх нь зүйтэй
            if (!result.success)
            {
                LogUserAction(StringTable.sj(137629440) +
                            result.errorCode.ToString() +
                            StringTable.sj(137659621) +
                            result.message, Conn, true);

                // The cut to 30 characters changes result.message itself after the log call. The
                // log therefore keeps the full text and only the home message is shortened.
                if (result.message.Length > 30)
                    result.message = result.message.Substring(0, 30);
                //  Дээрээс дуудаж хэрэглэгчийг сэрэмжлүүлнэ
                ShowHomeMessage(StringTable.sj(137629440) +
                            result.errorCode.ToString() +
                            StringTable.sj(137659621) +
                            result.message, HomeMessageType.RedMessage);
                return;
            }

            ShowHomeMessage(StringTable.sj(137633544), HomeMessageType.BlueMessage);
            LogUserAction(StringTable.sj(137633544), Conn, true);
        }

        /// <summary>
        /// Extracts every entry of the archive into outFolder and overwrites existing files without
        /// asking. Only IOException is caught, reported and logged; other exception types reach the
        /// caller.
        /// </summary>
        void ExtractZipArchive(string archiveFilenameIn, string outFolder)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(archiveFilenameIn))
                {
                    zip.ExtractAll(outFolder, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            catch (System.IO.IOException ex)
            {
                ShowHomeMessage(StringTable.sj(137629349) + ex.Message, HomeMessageType.RedMessage);
                LogWithInnerConnection(StringTable.sj(137629349) + ex.Message);
            }
        }


        #region online file downloader

        /// <summary>
        /// Called with each chunk report. The counters persist across calls: downloadedSoFar for
        /// the current file, downloadedTotal for files counted as finished, and fileCount.
        /// </summary>
        void TrackDownloadProgress(ByteArgs e)
        {
            //  Ирж байгаа файлын бүртгэл
            arrivingFileSize = e.total;

            // arrivingFileSize holds the size of the file now arriving. A chunk that would push the
            // running count past it is treated as the start of the next file. For total 100, count
            // 90, chunk 20: 90 is added to downloadedTotal, fileCount goes up by one, and the count
            // starts again from that chunk of 20.
            if ((downloadedSoFar + e.downloaded) <= arrivingFileSize)
            {
                downloadedSoFar += e.downloaded;
            }
            else
            {
                // downloadedTotal grows only when a file is counted as finished; bytes of the file
                // in progress stay in downloadedSoFar.
                downloadedTotal += downloadedSoFar;
                downloadedSoFar = e.downloaded;
                fileCount++;
            }
        }

        #endregion

    }
}
