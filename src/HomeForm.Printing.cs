/*
 * Handles the home form's closing and activation events, its printing, and its quantity and price
 * entry. On activation, the shared `DBRes.conn` and this form's `Conn` are synchronised in either
 * direction. Each print method follows the same steps. It gets a printer name from
 * `GetDefaultPrinterName` and turns a width of -1 into `DefaultSettings.PrinterPaperWidth`. It
 * then builds an `XtraReport` subclass for width 76, 56 or 5, shows it in a modal
 * `ReceiptPrintDialog`, and disposes both. The receipt methods read `DocumentFullId`, `dataSet`,
 * `HeaderRows` and `LineRows`, and clear the one-shot `SkipBankTalons` flag at the end. The entry
 * handlers keep `TotalEdit` equal to quantity times price and move focus from field to field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;
using AdsPanel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using PluginInterface;
using PluginForms;
using EBarimt_Staffs;

public sealed partial class HomeForm : FormPlugin
{
    /// <summary>
    /// Passes the form's current `Conn` to `AdsPanel.OnProgramClosedActions` once the form has
    /// closed.
    /// </summary>
    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
        AdsPanel.AdsPanel.OnProgramClosedActions(Conn);
    }
    private void OnFormActivatedRefresh(object sender, EventArgs e)
    {
        // Activation during the initial load is ignored, so the panel is not updated while the
        // form is still loading.
        if (this.isLoading)
        {
            return;
        }
        // Runs on every activation after loading has finished, so the panel's visibility is worked
        // out again each time the form comes back to the front.
        UpdateReclamPanelVisibility();
    }

    /// <summary>
    /// Copies the shared `DBRes.conn` into this form's `Conn`. This happens only when the active
    /// form has this form's `Name` and the shared connection is open; in every other case `Conn`
    /// keeps its old value.
    /// </summary>
    private void SyncConnectionOnActivate(object sender, EventArgs e)
    {
        if (Form.ActiveForm != null && Form.ActiveForm.Name == this.Name)
        {
            if (PluginInterface.FormPlugin.DBRes.conn.State == ConnectionState.Open)
            {
                try
                {
                    this.Conn = PluginInterface.FormPlugin.DBRes.conn;
                }
                catch (Exception ex)
                {
                    // Errors from the assignment are shown on the home message area with the
                    // default message type rather than thrown.
                    ShowHomeMessage(CommonData.Error_Connection + ex.Message, default(PluginInterface.FormPlugin.HomeMessageType));
                }
            }
        }
    }

    /// <summary>
    /// Works in the opposite direction to `SyncConnectionOnActivate`: the given connection becomes
    /// both the shared `DBRes.conn` and this form's `Conn`. That happens only when the active form
    /// exists, is not disposed, has this form's `Name`, and `sqlCon` is open.
    /// </summary>
    private void SetConnection(SqlConnection sqlCon, string str)
    {
        if (Form.ActiveForm != null && !Form.ActiveForm.IsDisposed && Form.ActiveForm.Name == this.Name && sqlCon.State == ConnectionState.Open)
        {
            try
            {
                PluginInterface.FormPlugin.DBRes.conn = sqlCon;
                this.Conn = sqlCon;
            }
            catch (Exception ex)
            {
                // The dialog-name prefix is added only when `str` is non-empty; an empty `str`
                // leaves only the connection error text and the exception message.
                ShowHomeMessage((str != string.Empty ? str + " диалог цонх нээлттэй байна." : string.Empty) + CommonData.Error_Connection + ex.Message, default(PluginInterface.FormPlugin.HomeMessageType));
            }
        }
    }

    /// <summary>
    /// A configured `DefaultSettings.printer_name` always wins. Without one, the method takes the
    /// first installed printer that reports itself as the default. An empty result means no printer
    /// was found: the message box is shown here, and callers only test for empty and stop.
    /// </summary>
    private string GetDefaultPrinterName()
    {
        string result = string.Empty;

        //Printer рүү хэвлэх тохиолдолд хэвлэгч төхөөрөмжийн нэрийг харна.
        if (DefaultSettings.printer_name == string.Empty)
        {
            // One `PrinterSettings` instance is reused. Setting `PrinterName` points it at each
            // printer in turn, so `IsDefaultPrinter` reflects the printer being examined.
            PrinterSettings settings = new PrinterSettings();
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                settings.PrinterName = printer;
                if (settings.IsDefaultPrinter)
                {
                    result = printer;//default printer
                    break;
                }
            }
        }
        else
        {
            result = DefaultSettings.printer_name;
        }
        if (result == string.Empty)
        {
            MessageBox.Show(this, "Хэвлэх төхөөрөмж алга байна");
        }
        return result;
    }

    private void FillByTransId(string sql, string tableName)
    {
        using (SqlCommand cmd = new SqlCommand(sql, (SqlConnection)Conn))
        {
            cmd.Parameters.Add(new SqlParameter("@trans_id", SqlDbType.NVarChar, 50)).Value = DocumentFullId;
            // `SqlDataAdapter.Fill` adds rows to an existing table, so the table is cleared first.
            // Without this, rows from an earlier document would remain alongside the new ones.
            if (dataSet.Tables.Contains(tableName))
            {
                dataSet.Tables[tableName].Clear();
            }
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                adapter.Fill(dataSet, tableName);
            }
        }
    }
    /// <summary>
    /// barimt
    /// </summary>
    /// <param name="print_width"></param>
    private void PrintTalonsWithVat(int print_width)
    {
        string printerName = GetDefaultPrinterName();
        if (printerName == string.Empty)
        {
            // The caller-facing error is raised as well, in addition to the message box already
            // shown by `GetDefaultPrinterName`.
            SetOrShowErrMsg("Хэвлэгч байхгүй байна");
            return;
        }
        XtraReport report = null;
        // A width of -1 means "use the configured width". Only 76, 56 and 5 build a report; any
        // other width prints nothing, and bank slips are only built for 76 and 56.
        int paper_size = print_width;
        if (paper_size == -1)
        {
            paper_size = DefaultSettings.PrinterPaperWidth;
        }

        bool is_org_barimt = false;
        // Looks up the largest partner id on the document's stock moves so the receipt template
        // can be chosen below.
        FillByTransId("SELECT max(bpartner_id) FROM sto_move WITH (NOLOCK) WHERE trans_id IN (@trans_id)", "partner_id");
        if (dataSet.Tables["partner_id"].Rows.Count > 0 && !NULL.Contains(dataSet.Tables["partner_id"].Rows[0][0]))
        {
            // A partner id whose text is longer than five characters selects the organisation
            // variant. For example, "12345" gives the ordinary receipt and "1234567" gives the
            // `_Org` receipt. This flag only matters when VAT is enabled.
            if (dataSet.Tables["partner_id"].Rows[0][0].ToString().Length > 5)
            {
                is_org_barimt = true;
            }
        }
        // Prints `barimt_print_count` copies, and a count of 0 prints no receipts while still
        // printing the bank slips below. Each pass builds a new report, because the report from
        // the previous pass is disposed after its dialog closes.
        for (int i = 0; i < DefaultSettings.barimt_print_count; i++)
        {
            //report
            if (paper_size == 76)
            {
                // With VAT enabled, the 76 width uses the VAT template, or its organisation
                // variant; without VAT it uses the plain 75mm template.
                if (DefaultSettings.is_enable_VAT)
                {
                    if (is_org_barimt)
                    {
                        repTalon75mmVAT_Org receipt = new repTalon75mmVAT_Org();
                        receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                        receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                        receipt.full_id = DocumentFullId;
                        report = receipt;

                    }
                    else
                    {
                        repTalon75mmVAT receipt = new repTalon75mmVAT();
                        receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                        receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                        receipt.full_id = DocumentFullId;
                        report = receipt;
                    }
                }
                else
                {
                    repTalon75mm receipt = new repTalon75mm();
                    receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                    receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                    receipt.full_id = DocumentFullId;
                    report = receipt;
                }
            }
            if (paper_size == 56)
            {
                if (DefaultSettings.is_enable_VAT)
                {
                    if (is_org_barimt)
                    {
                        repTalon56mmVAT_Org receipt = new repTalon56mmVAT_Org();
                        receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                        receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                        receipt.full_id = DocumentFullId;
                        report = receipt;
                    }
                    else
                    {
                        repTalon56mmVAT receipt = new repTalon56mmVAT();
                        receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                        receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                        receipt.full_id = DocumentFullId;
                        report = receipt;
                    }
                }
                else
                {
                    repTalon56mm receipt = new repTalon56mm();
                    receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                    receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                    receipt.full_id = DocumentFullId;
                    report = receipt;
                }
            }
            // The A5 sheet has no margin settings. Its `IsEBarimt` flag follows the VAT setting,
            // so a single template covers both cases.
            if (paper_size == 5)
            {
                report = new repZarlagaA5();
                ((repZarlagaA5)report).full_id = DocumentFullId;
                ((repZarlagaA5)report).IsEBarimt = DefaultSettings.is_enable_VAT;
            }

            if (report != null)
            {
                // The dialog is modal. The report is only disposed after the dialog returns, and
                // the dialog is disposed after that.
                ReceiptPrintDialog printDialog = new ReceiptPrintDialog() { PrinterName = printerName, Report = report };
                printDialog.ShowDialog();
                if (report != null && !report.IsDisposed)
                {
                    report.Dispose();
                }
                printDialog.Dispose();
            }
        }
        if (!SkipBankTalons)
        {
            // Each `pos_move` row of type 'E' for this document produces one bank slip. `epos_id`
            // comes back as text, and `Convert.ToInt32` parses it for the slip.
            FillByTransId("SELECT CONVERT(VARCHAR(19),epos_id) epos_id FROM pos_move WITH(NOLOCK) WHERE type = 'E' AND trans_id = @trans_id", "tpos");
            foreach (DataRow slipRow in dataSet.Tables["tpos"].Rows)
            {
                // `report` is reset for each slip. This keeps a width such as 5, which builds no
                // slip, from reprinting the previous report.
                report = null;
                if (paper_size == 76)
                {
                    repBankTalon75 slip = new repBankTalon75();
                    slip.Margins.Left = DefaultSettings.BarimtMarginLeft;
                    slip.Margins.Right = DefaultSettings.BarimtMarginRight;
                    slip.epos_id = Convert.ToInt32(slipRow["epos_id"]);
                    report = slip;
                }
                if (paper_size == 56)
                {
                    repBankTalon56 slip = new repBankTalon56();
                    slip.Margins.Left = DefaultSettings.BarimtMarginLeft;
                    slip.Margins.Right = DefaultSettings.BarimtMarginRight;
                    slip.epos_id = Convert.ToInt32(slipRow["epos_id"]);
                    report = slip;
                }
                if (report != null)
                {
                    ReceiptPrintDialog printDialog = new ReceiptPrintDialog() { PrinterName = printerName, Report = report };
                    printDialog.ShowDialog();
                    if (report != null && !report.IsDisposed)
                    {
                        report.Dispose();
                    }
                    printDialog.Dispose();
                }
            }
        }

        //clear value
        SkipBankTalons = false;
    }
    /// <summary>
    /// barimt
    /// </summary>
    /// <param name="print_width"></param>
    private void PrintTalonsWithoutVat(int print_width)
    {
        // Unlike the VAT version, this method just returns when no printer is found and relies on
        // the message from `GetDefaultPrinterName`.
        string printerName = GetDefaultPrinterName();
        if (printerName == string.Empty)
        {
            return;
        }
        XtraReport report = null;
        int paper_size = print_width;
        if (paper_size == -1)
        {
            paper_size = DefaultSettings.PrinterPaperWidth;
        }

        // Uses the same copy loop as the VAT version but always chooses the plain templates. No
        // partner lookup is done, so the organisation variants are never used.
        for (int i = 0; i < DefaultSettings.barimt_print_count; i++)
        {
            //report
            if (paper_size == 76)
            {
                repTalon75mm receipt = new repTalon75mm();
                receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                receipt.full_id = DocumentFullId;
                report = receipt;
            }
            if (paper_size == 56)
            {
                repTalon56mm receipt = new repTalon56mm();
                receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                receipt.full_id = DocumentFullId;
                report = receipt;
            }
            if (paper_size == 5)
            {
                // The A5 sheet is always printed with `IsEBarimt` false here, whatever the VAT
                // setting says.
                report = new repZarlagaA5();
                ((repZarlagaA5)report).full_id = DocumentFullId;
                ((repZarlagaA5)report).IsEBarimt = false;
            }

            if (report != null)
            {
                ReceiptPrintDialog printDialog = new ReceiptPrintDialog() { PrinterName = printerName, Report = report };
                printDialog.ShowDialog();
                if (report != null && !report.IsDisposed)
                {
                    report.Dispose();
                }
                printDialog.Dispose();
            }
        }
        // Bank slips follow the same rules as in `PrintTalonsWithVat`: one per type 'E' `pos_move`
        // row, for widths 76 and 56 only, skipped when `SkipBankTalons` is set.
        if (!SkipBankTalons)
        {
            FillByTransId("SELECT CONVERT(VARCHAR(19),epos_id) epos_id FROM pos_move WITH(NOLOCK) WHERE type = 'E' AND trans_id = @trans_id", "tpos");
            foreach (DataRow slipRow in dataSet.Tables["tpos"].Rows)
            {
                report = null;
                if (paper_size == 76)
                {
                    repBankTalon75 slip = new repBankTalon75();
                    slip.Margins.Left = DefaultSettings.BarimtMarginLeft;
                    slip.Margins.Right = DefaultSettings.BarimtMarginRight;
                    slip.epos_id = Convert.ToInt32(slipRow["epos_id"]);
                    report = slip;
                }
                if (paper_size == 56)
                {
                    repBankTalon56 slip = new repBankTalon56();
                    slip.Margins.Left = DefaultSettings.BarimtMarginLeft;
                    slip.Margins.Right = DefaultSettings.BarimtMarginRight;
                    slip.epos_id = Convert.ToInt32(slipRow["epos_id"]);
                    report = slip;
                }
                if (report != null)
                {
                    ReceiptPrintDialog printDialog = new ReceiptPrintDialog() { PrinterName = printerName, Report = report };
                    printDialog.ShowDialog();
                    if (report != null && !report.IsDisposed)
                    {
                        report.Dispose();
                    }
                    printDialog.Dispose();
                }
            }
        }
        //clear value
        SkipBankTalons = false;
    }
    /// <summary>
    /// nehemjleh
    /// </summary>
    private void PrintNehemjleh()
    {
        // Prints one copy of the A5 invoice whatever the configured paper width, so
        // `barimt_print_count` and the margins play no part here.
        string printerName = GetDefaultPrinterName();
        if (printerName == string.Empty)
        {
            return;
        }
        repNehemjlehA5 report = new repNehemjlehA5();
        report.full_id = DocumentFullId;
        ReceiptPrintDialog printDialog = new ReceiptPrintDialog() { PrinterName = printerName, Report = report };
        printDialog.ShowDialog();
        if (report != null && !report.IsDisposed)
        {
            report.Dispose();
        }
        printDialog.Dispose();
    }

    /// <summary>
    /// орлого
    /// </summary>
    /// <param name="print_width"></param>
    private void PrintCashOrder(int print_width)
    {
        string printerName = GetDefaultPrinterName();
        if (printerName == string.Empty)
        {
            return;
        }
        XtraReport report = null;
        int paper_size = print_width;
        if (paper_size == -1)
        {
            paper_size = DefaultSettings.PrinterPaperWidth;
        }

        List<SqlParameter> pars = new List<SqlParameter>();
        // The document is loaded into the `tmove` table through `fillQuery12`, using
        // `@in_trans_id` rather than the `@trans_id` that `FillByTransId` uses.
        AddParam(pars, new SqlParameter("@in_trans_id", SqlDbType.NVarChar, 50)).Value = DocumentFullId;
        fillQuery12(dataSet, ProductTableName, "tmove", pars);
        // With no row there is nothing to print, and the user is asked to reload.
        if (dataSet.Tables["tmove"].Rows.Count == 0)
        {
            MessageBox.Show(this, "Хоосон байна. Дахин татуулна уу");
            return;
        }
        DataRow drMove = dataSet.Tables["tmove"].Rows[0];
        // Only documents of type "O" are printed as cash orders; every other type is rejected with
        // a message.
        if (drMove["type"].ToString() != "O")
        {
            MessageBox.Show(this, "Зарлага орлогын гүйлгээ биш байна");
            return;
        }
        //cash
        int line_id = Convert.ToInt32(drMove["epos_id"]);
        // `epos_id` and `account_id_cash` are converted directly, while the two amounts are
        // null-checked through `NULL.Contains`, which turns a match into 0.
        int account_id_cash = Convert.ToInt32(drMove["account_id_cash"]);
        // The amount is the sum of `amount_cash` and `amount_debitcredit`. Because of the check
        // below, printing only goes ahead when the second term is null or 0, so the printed amount
        // equals `amount_cash`. For example, 5000 and null print 5000, while 5000 and 200 stop
        // with a message.
        decimal amount_cash = (NULL.Contains(drMove["amount_cash"]) ? 0 : Convert.ToDecimal(drMove["amount_cash"]))
            + (NULL.Contains(drMove["amount_debitcredit"]) ? 0 : Convert.ToDecimal(drMove["amount_debitcredit"]));
        if (!NULL.Contains(drMove["amount_debitcredit"]) && Convert.ToDecimal(drMove["amount_debitcredit"]) != 0)
        {
            MessageBox.Show(this, "Зарлага орлогын Баримт хэвлэх боломжгүй зүйл байна");
            return;
        }
        // All three widths get the same values; only the template differs. `Note` is trimmed, and
        // `date` comes from `DocumentDate`.
        if (paper_size == 5)
        {
            report = new repCashOrlogo()
            {
                line_id = line_id,
                account_id_cash = account_id_cash,
                PrintAmount = amount_cash,
                Note = drMove["description"].ToString().Trim(),
                date = Convert.ToDateTime(drMove["DocumentDate"])
            };
        }
        if (paper_size == 56)
        {
            report = new repCashOrlogo56()
            {
                line_id = line_id,
                account_id_cash = account_id_cash,
                PrintAmount = amount_cash,
                Note = drMove["description"].ToString().Trim(),
                date = Convert.ToDateTime(drMove["DocumentDate"])
            };
        }
        if (paper_size == 76)
        {
            report = new repCashOrlogo76()
            {
                line_id = line_id,
                account_id_cash = account_id_cash,
                PrintAmount = amount_cash,
                Note = drMove["description"].ToString().Trim(),
                date = Convert.ToDateTime(drMove["DocumentDate"])
            };
        }

        if (report != null)
        {
            ReceiptPrintDialog printDialog = new ReceiptPrintDialog() { PrinterName = printerName, Report = report };
            printDialog.ShowDialog();
            if (report != null && !report.IsDisposed)
            {
                report.Dispose();
            }
            printDialog.Dispose();
        }
    }

    /// <summary>
    /// offline barimt
    /// </summary>
    /// <param name="print_width"></param>
    private void PrintOfflineVatReceipt(int print_width)
    {
        // The offline receipt is built entirely from `HeaderRows` and `LineRows`, so an empty
        // header makes the method return before any printer lookup.
        if (this.HeaderRows == null || this.HeaderRows.Rows.Count == 0)
        {
            return;
        }
        string printerName = GetDefaultPrinterName();
        if (printerName == string.Empty)
        {
            return;
        }
        XtraReport report = null;
        int paper_size = print_width;
        if (paper_size == -1)
        {
            paper_size = DefaultSettings.PrinterPaperWidth;
        }

        // The A5 width is refused here with a message, because only 56 and 76 templates exist for
        // offline receipts.
        if (paper_size == 5)
        {
            MessageBox.Show(this, "Баримт хэвлэх бичгийн цаас дэмжигдээгүй байна. 56мм, 75мм -тэй хэвлэгчрүү хэвлэнэ үү");
            return;
        }

        // The line rows are copied into one list, which is passed to the server call and shared by
        // every printed copy.
        List<DataRow> rows = new List<DataRow>();
        foreach (DataRow dr in LineRows.Rows)
        {
            rows.Add(dr);
        }

        // With VAT enabled, a header that has no `trans_id_server` yet, whether null or empty, is
        // first sent through `Actions.PUT_VAT_Offline`.
        if (DefaultSettings.is_enable_VAT)
        {
            //send to online server
            if (NULL.Contains(HeaderRows.Rows[0]["trans_id_server"]) || HeaderRows.Rows[0]["trans_id_server"].ToString() == string.Empty)
            {
                VAT_Common_Output result = Actions.PUT_VAT_Offline(HeaderRows.Rows[0], rows);
                // When the send fails, its message is shown and nothing is printed.
                if (!(result.is_succeeded))
                {
                    MessageBox.Show(this, result.msg);
                    return;
                }
                else
                {
                    // The header is checked again after the call. The header table, with its
                    // schema, is written to the path in the `file_name` column only when
                    // `trans_id_server` is now non-empty.
                    if (HeaderRows.Rows[0]["trans_id_server"].ToString() != string.Empty)
                    {
                        try
                        {
                            HeaderRows.WriteXml(HeaderRows.Rows[0]["file_name"].ToString(), XmlWriteMode.WriteSchema);
                        }
                        catch (System.IO.IOException ex)
                        {
                            // A file I/O error is shown, but printing still goes ahead.
                            MessageBox.Show(this, "Хандах эрхгүй байна. Файл ачаалагдсангүй! " + ex.Message);
                        }
                    }
                }
            }
        }

        // Each copy gets the same header row and the same `rows` list, so every copy shows
        // identical lines.
        for (int i = 0; i < DefaultSettings.barimt_print_count; i++)
        {
            //report
            if (paper_size == 56)
            {
                repTalon56mmOffline receipt = new repTalon56mmOffline();
                receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                receipt.row_move = HeaderRows.Rows[0];
                receipt.row_lines = rows;
                report = receipt;
            }
            if (paper_size == 76)
            {
                repTalon75mmOffline receipt = new repTalon75mmOffline();
                receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                receipt.row_move = HeaderRows.Rows[0];
                receipt.row_lines = rows;
                report = receipt;
            }

            if (report != null)
            {
                ReceiptPrintDialog printDialog = new ReceiptPrintDialog() { PrinterName = printerName, Report = report };
                printDialog.ShowDialog();
                if (report != null && !report.IsDisposed)
                {
                    report.Dispose();
                }
                printDialog.Dispose();
            }
        }
        // The flag is cleared even though no bank slips are printed here, so a pending skip is not
        // carried over to the next print.
        SkipBankTalons = false;
    }

    /// <summary>
    /// offline barimt with addition lines
    /// </summary>
    /// <param name="print_width"></param>
    private void PrintOfflineLines(int print_width)
    {
        // Prints the same offline receipts as `PrintOfflineVatReceipt`, but never contacts the
        // server and never writes the header file.
        if (this.HeaderRows == null || this.HeaderRows.Rows.Count == 0)
        {
            return;
        }
        string printerName = GetDefaultPrinterName();
        if (printerName == string.Empty)
        {
            return;
        }
        XtraReport report = null;
        int paper_size = print_width;
        if (paper_size == -1)
        {
            paper_size = DefaultSettings.PrinterPaperWidth;
        }

        if (paper_size == 5)
        {
            MessageBox.Show(this, "Баримт хэвлэх бичгийн цаас дэмжигдээгүй байна. 56мм, 75мм -тэй хэвлэгчрүү хэвлэнэ үү");
            return;
        }

        for (int i = 0; i < DefaultSettings.barimt_print_count; i++)
        {
            //report
            if (paper_size == 56)
            {
                repTalon56mmOffline receipt = new repTalon56mmOffline();
                receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                receipt.row_move = HeaderRows.Rows[0];
                // Here the rows are appended to each new report's own `row_lines` collection, not
                // assigned as a shared list.
                foreach (DataRow dr in LineRows.Rows)
                {
                    receipt.row_lines.Add(dr);
                }
                report = receipt;
            }
            if (paper_size == 76)
            {
                repTalon75mmOffline receipt = new repTalon75mmOffline();
                receipt.Margins.Left = DefaultSettings.BarimtMarginLeft;
                receipt.Margins.Right = DefaultSettings.BarimtMarginRight;
                receipt.row_move = HeaderRows.Rows[0];
                foreach (DataRow dr in LineRows.Rows)
                {
                    receipt.row_lines.Add(dr);
                }
                report = receipt;
            }

            if (report != null)
            {
                ReceiptPrintDialog printDialog = new ReceiptPrintDialog() { PrinterName = printerName, Report = report };
                printDialog.ShowDialog();
                if (report != null && !report.IsDisposed)
                {
                    report.Dispose();
                }
                printDialog.Dispose();
            }
        }
        SkipBankTalons = false;
    }


    /// <summary>
    /// unit price
    /// </summary>
    /// <param name="print_width"></param>
    private void PrintPriceLabels(int print_width)
    {
        // Prints a single price-label report built from `PriceTable`. Only widths 76 and 56
        // produce output; width 5 prints nothing.
        string printerName = GetDefaultPrinterName();
        if (printerName == string.Empty)
        {
            return;
        }
        XtraReport report = null;
        int paper_size = print_width;
        if (paper_size == -1)
        {
            paper_size = DefaultSettings.PrinterPaperWidth;
        }

        if (paper_size == 76)
        {
            repPrice75mm priceLabel = new repPrice75mm();
            priceLabel.Margins.Left = DefaultSettings.BarimtMarginLeft;
            priceLabel.Margins.Right = DefaultSettings.BarimtMarginRight;
            // `DataSet.Tables.Add` throws if the table already belongs to another `DataSet`, so
            // `PriceTable` must not be attached to one when this runs.
            priceLabel.ds.Tables.Add(PriceTable);
            report = priceLabel;
        }
        if (paper_size == 56)
        {
            repPrice56mm priceLabel = new repPrice56mm();
            priceLabel.Margins.Left = DefaultSettings.BarimtMarginLeft;
            priceLabel.Margins.Right = DefaultSettings.BarimtMarginRight;
            priceLabel.ds.Tables.Add(PriceTable);
            report = priceLabel;
        }

        if (report != null)
        {
            ReceiptPrintDialog printDialog = new ReceiptPrintDialog() { PrinterName = printerName, Report = report };
            printDialog.ShowDialog();
            if (report != null && !report.IsDisposed)
            {
                report.Dispose();
            }
            printDialog.Dispose();
        }
    }

    private void OnQtyKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            // Enter adds the line only for a quantity above zero. Zero or negative quantities show
            // a message and select the field's text so it can be retyped.
            if (Convert.ToDecimal(quantityEdit.Value) > 0)
            {
                // The entry mode is passed on as the line's remark and decides where focus goes next.
                AddProductByBarcode(barcodeEdit.Text, quantityEdit.Value, IsItemTextEntry ? "text" : "barcode");
                if (IsItemTextEntry)
                {
                    barcodeEdit.Focus();
                }
                else
                {
                    productLookup.Focus();
                }
            }
            else
            {
                MessageBox.Show(this, "Тоо хэмжээ 0-ээс их байна!", PluginInterface._static.words.caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                quantityEdit.SelectAll();
            }
        }
    }

    private void OnQtyEnterSelectAll(object sender, EventArgs e)
    {
        // Selecting all on entry lets a typed quantity replace the old one.
        quantityEdit.SelectAll();
    }

    private void OnProductChanged(object sender, EventArgs e)
    {
        // The price is filled from the product row only when it is still 0 and a product is
        // selected, so a price typed by the user is not overwritten.
        if (priceEdit.Value == 0 && !NULL.Contains(productLookup.EditValue))
        {
            int id = -1;
            try
            {
                // A selection that is not an integer leaves the method at once, and the total is
                // not recalculated.
                id = Convert.ToInt32(productLookup.EditValue);
            }
            catch { return; }
            // The product id is expected to be in `ProductTableName`; an empty `Select` result
            // makes `drs[0]` throw.
            System.Data.DataRow[] drs = dataSet.Tables[ProductTableName].Select("id = " + id.ToString());
            UpdatePriceFromRow(drs[0]);
        }
        // The total is always quantity times price. For example, 2 × 1500 gives 3000.
        TotalEdit.Value = quantityEdit.Value * priceEdit.Value;
    }

    private void OnQtyChanged(object sender, EventArgs e)
    {
        // Recalculates the total on every quantity change, using the current price.
        TotalEdit.Value = quantityEdit.Value * priceEdit.Value;
    }

    private void OnPriceKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            // Enter on the price moves to the quantity field and selects its text, ready for the
            // next value.
            quantityEdit.Select();
            quantityEdit.SelectAll();
        }
    }

    private void OnPriceEnterSelectAll(object sender, EventArgs e)
    {
        priceEdit.SelectAll();
    }

    private void OnProductQtyDialog(object sender, EventArgs e)
    {
        // The dialog needs a selected product; without one the user is told and nothing opens.
        if (NULL.Contains(productLookup.EditValue))
        {
            MessageBox.Show(this, "Барааны нэр сонгогдоогүй байна");
            return;
        }
        int id = -1;
        try
        {
            id = Convert.ToInt32(productLookup.EditValue);
        }
        catch { return; }

        System.Data.DataRow row = dataSet.Tables[ProductTableName].Select("id = " + id.ToString())[0];
        // `qty_config` defaults to 1 when the product row has no value, which allows the scaled
        // path below.
        decimal qty_config = 1;
        if (!NULL.Contains(row["qty_config"]))
        {
            qty_config = Convert.ToDecimal(row["qty_config"]);
        }

        FQty f = new FQty();
        if (!NULL.Contains(row["qty_warehouse"]))
        {
            // The dialog's in-quantity is prefilled with the product's `qty_warehouse` when that
            // value is present.
            f.tbInQty.EditValue = row["qty_warehouse"];
        }
        if (f.ShowDialog() == DialogResult.OK)
        {
            if (qty_config == 1 && f.tbInQty.Value != 0)
            {
                // The entered quantity is scaled by the ratio against the dialog's in-quantity:
                // tbQty 3 with tbInQty 10 gives 0.3. A zero in-quantity takes the entered quantity
                // as it is.
                quantityEdit.Value = 1 / f.tbInQty.Value * f.tbQty.Value;
            }
            else
            {
                // This branch is also used whenever `qty_config` is not 1, for example 6, so the
                // entered quantity is then used without scaling.
                quantityEdit.Value = f.tbQty.Value;
            }
            quantityEdit.Select();
            quantityEdit.SelectAll();
        }
        f.Dispose();
    }

    private void OnProductQtyButtonClick(object sender, EventArgs e)
    {
        // The button reuses the dialog handler. The null arguments do no harm because that handler
        // never reads them.
        OnProductQtyDialog(null, null);
    }

    /// <summary>
    /// Sets the unit price from a product row. With a non-zero `qty_config` other than 1, the pack
    /// price is divided by it. For example, a `sale_price` of 6000 with a `qty_config` of 12 gives
    /// 500. A non-zero `sale_price_unit` is used instead when `is_use_sale_price_unit` is on.
    /// </summary>
    private void UpdatePriceFromRow(DataRow row)
    {
        if (!NULL.Contains(row["qty_config"]) && Convert.ToDecimal(row["qty_config"]) != 0)
        {
            if (!NULL.Contains(row["sale_price"]))
            {
                if (Convert.ToDecimal(row["qty_config"]) != 1)
                {
                    if (DefaultSettings.is_use_sale_price_unit && !NULL.Contains(row["sale_price_unit"]) && Convert.ToDecimal(row["sale_price_unit"]) != 0)
                    {
                        priceEdit.Value = Convert.ToDecimal(row["sale_price_unit"]);
                    }
                    else
                    {
                        priceEdit.Value = Convert.ToDecimal(row["sale_price"]) / Convert.ToDecimal(row["qty_config"]);
                    }
                }
                else
                {
                    // A `qty_config` of exactly 1 means no division, so `sale_price` is used as it
                    // is.
                    priceEdit.Value = Convert.ToDecimal(row["sale_price"]);
                }
            }
            else
            {
                // A missing `sale_price` gives 0 even when `qty_config` is set, so
                // `OnProductChanged` will try to fill the price again on the next change.
                priceEdit.Value = 0;
            }
        }
        else
        {
            // When qty_config is null or zero, sale_price is used directly, and a null sale_price
            // gives 0.
            priceEdit.Value = NULL.Contains(row["sale_price"]) ? 0 : Convert.ToDecimal(row["sale_price"]);
        }
    }
}
