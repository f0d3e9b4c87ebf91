/*
 * Prints receipts, invoices, cash receipts and price tags for the current document, and handles
 * the item-entry editors that set price, quantity and line total. Each print method first gets a
 * printer name from GetDefaultPrinterName and stops if it is empty. It then picks a report class
 * by paper width, where -1 means the configured PrinterPaperWidth. The report is shown in a modal
 * ReportPreviewForm, and both the report and the form are disposed afterwards. The methods share
 * FullId, dataSet, lastOfflineMoves, lastOfflineMoveLines, priceTable and the printBankSlips flag,
 * which the receipt methods read and then clear. The entry handlers keep entryTotalEdit equal to
 * priceEdit times quantityEdit and fill the price from the selected item's row in dataSet.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PluginInterface;
using System.Data.SqlClient;
using System.Drawing.Printing;
using PluginForms;
using EBarimt_Staffs;
using System.IO;

namespace RENVERA
{
    public sealed partial class MainForm : FormPlugin
    {
        #region OWN METHODS

        /// <summary>
        /// Passes the connection currently held in Conn to the ad panel's program-closed actions
        /// once the form has closed.
        /// </summary>
        private void HandleFormClosed(object sender, FormClosedEventArgs e)
        {
            global::AdsPanel.AdsPanel.OnProgramClosedActions(Conn);
        }

        private void HandleResize(object sender, EventArgs e)
        {
            // While isLoading is set, resize events are ignored, so UpdateReclamPanel does not run
            // during loading.
            if (isLoading)
                return;
            UpdateReclamPanel();
        }

        /// <summary>
        /// Copies the shared FormPlugin.DBRes.conn into Conn. This happens only when the active
        /// form has this form's Name and the shared connection is open; in every other case Conn
        /// keeps its old value. The form is matched by Name alone, not by reference.
        /// </summary>
        private void SyncConnectionOnActivate(object sender, EventArgs e)
        {
            if (Form.ActiveForm != null && Form.ActiveForm.Name == Name && FormPlugin.DBRes.conn.State == ConnectionState.Open)
            {
                try
                {
                    Conn = FormPlugin.DBRes.conn;
                }
                catch (Exception ex)
                {
                    ShowHomeMessage(StringTable.Get(137683272) + ex.Message, FormPlugin.HomeMessageType.Error);
                }
            }
        }

        /// <summary>
        /// Sets both the shared DBRes.conn and this form's Conn to the given connection. The checks
        /// are the same as in SyncConnectionOnActivate, plus a test that the active form is not
        /// disposed. The connection must not be null, because its State is read before the try
        /// block.
        /// </summary>
        private void SetConnection(SqlConnection connection, string caption)
        {
            if (Form.ActiveForm != null && !Form.ActiveForm.IsDisposed && Form.ActiveForm.Name == Name && connection.State == ConnectionState.Open)
            {
                try
                {
                    FormPlugin.DBRes.conn = connection;
                    Conn = connection;
                }
                catch (Exception ex)
                {
                    // With an empty caption, the message is only the fixed table text plus the
                    // exception message. Otherwise it starts with the caption followed by a second
                    // table string.
                    ShowHomeMessage((caption != string.Empty ? caption + StringTable.Get(137659621) : string.Empty) + StringTable.Get(137683179) + ex.Message, FormPlugin.HomeMessageType.Error);
                }
            }
        }

        /// <summary>
        /// A configured printer_name always wins. Installed printers are scanned only when that
        /// setting is empty. If no name is found, an empty string comes back after a message box,
        /// and every print method treats that empty string as "stop".
        /// </summary>
        private string GetDefaultPrinterName()
        {
            string printer_name = string.Empty;
            if (FormPlugin.DefaultSettings.printer_name == string.Empty)
            {
                // One PrinterSettings object is reused. Each installed name is assigned to
                // PrinterName and IsDefaultPrinter is then read for it. The loop stops at the
                // first printer that reports being the default.
                PrinterSettings settings = new PrinterSettings();
                foreach (string installed in PrinterSettings.InstalledPrinters)
                {
                    settings.PrinterName = installed;
                    if (settings.IsDefaultPrinter)
                    {
                        printer_name = installed;
                        break;
                    }
                }
            }
            else
            {
                printer_name = FormPlugin.DefaultSettings.printer_name;
            }
            if (printer_name == string.Empty)
            {
                MessageBox.Show(this, StringTable.Get(137682948));
            }
            return printer_name;
        }

        /// <summary>
        /// АТП ЭЭЛ-2018 Нэхэмжлэхийг хэвлэх
        /// </summary>
        private void PrintInvoiceA5()
        {
            // The A5 invoice has no paper-width choice. It always uses repNehemjlehA5 for the
            // document in FullId.
            String printer_name = GetDefaultPrinterName();
            if (printer_name == string.Empty)
            {
                return;
            }
            repNehemjlehA5 rep = new repNehemjlehA5
            {
                full_id = FullId
            };

            ReportPreviewForm f = new ReportPreviewForm
            {
                printer_name = printer_name,
                report = rep,
            };
            // ShowDialog blocks until the preview closes. The report is disposed only if the
            // preview left it undisposed, and the preview form is disposed after it.
            f.ShowDialog();
            if (rep != null && !rep.IsDisposed)
                rep.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// АТП-60
        /// О! Борлуулалтын баримт
        /// </summary>
        private void PrintTalons(int paperwith)
        {
            // Here a missing printer produces a second error through SetOrShowErrMsg, on top of
            // the message box already shown by GetDefaultPrinterName. Returning here also leaves
            // printBankSlips set.
            string printer_name = GetDefaultPrinterName();
            if (printer_name == string.Empty)
            {
                FormPlugin.SetOrShowErrMsg("Хэвлэгч байхгүй байна");
                return;
            }
            XtraReport report = null;
            // The value -1 defers to the configured width. Widths 76 and 56 select the roll
            // layouts and 5 selects repZarlagaA5; any other width builds no receipt report.
            int paperWidth = paperwith;
            if (paperWidth == -1)
                paperWidth = FormPlugin.DefaultSettings.PrinterPaperWidth;
            bool is_org = false;
            List<SqlParameter> orgParam = new List<SqlParameter>();
            // Looks up a sys_staff row whose account_id equals FullId, with an extra table-string
            // clause appended. is_org becomes true only if a row comes back, its first column is
            // not in NULL, and its text is longer than 5 characters. For example, "123456" gives
            // true and "12345" gives false.
            AddParam(orgParam, new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = FullId;
            FormPlugin.fillQuery12(dataSet, " SELECT TOP 1 account_id FROM sys_staff WHERE account_id = @full_id" + StringTable.Get(137678247), StringTable.Get(137676491), orgParam);
            if (dataSet.Tables[StringTable.Get(137676491)].Rows.Count > 0 && !NULL.Contains(dataSet.Tables[StringTable.Get(137676491)].Rows[0][0]) && dataSet.Tables[StringTable.Get(137676491)].Rows[0][0].ToString().Length > 5)
            {
                is_org = true;
            }
            //Талоны цаас хэвлэх
            for (int i = 0; i < FormPlugin.DefaultSettings.barimt_print_count; ++i)
            {
                // Each copy in the barimt_print_count loop builds a new report, because the
                // previous copy's report was disposed after its preview. The choice goes by width,
                // then is_enable_VAT, then is_org. For example, width 56 with VAT on and is_org
                // false gives repTalon56mmVAT. With VAT off, is_org is not used.
                if (paperWidth == 76)
                {
                    if (FormPlugin.DefaultSettings.is_enable_VAT)
                    {
                        if (is_org)
                        {
                            repTalon75mmVAT_Org rep = new repTalon75mmVAT_Org();
                            rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                            rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                            rep.full_id = FullId;
                            report = rep;
                        }
                        else
                        {
                            repTalon75mmVAT rep = new repTalon75mmVAT();
                            rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                            rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                            rep.full_id = FullId;
                            report = rep;
                        }
                    }
                    else
                    {
                        repTalon75mm rep = new repTalon75mm();
                        rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                        rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                        rep.full_id = FullId;
                        report = rep;
                    }
                }
                if (paperWidth == 56)
                {
                    if (FormPlugin.DefaultSettings.is_enable_VAT)
                    {
                        if (is_org)
                        {
                            repTalon56mmVAT_Org rep = new repTalon56mmVAT_Org();
                            rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                            rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                            rep.full_id = FullId;
                            report = rep;
                        }
                        else
                        {
                            repTalon56mmVAT rep = new repTalon56mmVAT();
                            rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                            rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                            rep.full_id = FullId;
                            report = rep;
                        }
                    }
                    else
                    {
                        repTalon56mm rep = new repTalon56mm();
                        rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                        rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                        rep.full_id = FullId;
                        report = rep;
                    }
                }

                // The A5 report takes no margins from settings. It receives the VAT setting
                // through IsEBarimt instead of having separate VAT classes.
                if (paperWidth == 5)
                {
                    report = new repZarlagaA5
                    {
                        full_id = FullId,
                        IsEBarimt = FormPlugin.DefaultSettings.is_enable_VAT
                    };
                }

                // With an unsupported width, report stays null and no preview opens. A
                // barimt_print_count of 0 or less skips the loop entirely.
                if (report != null)
                {
                    ReportPreviewForm f = new ReportPreviewForm
                    {
                        printer_name = printer_name,
                        report = report,
                    };
                    f.ShowDialog();
                    if (report != null && !report.IsDisposed)
                        report.Dispose();
                    f.Dispose();
                }
            }

            #region банкны PAYMENT болон транзакцээр эсэхийг шалгаад, хэвлэнэ.
            // Bank slips print only when printBankSlips was set before the call. With no matching
            // trans rows the loop does nothing.
            if (printBankSlips)
            {
                // Энэ баримт нь тухайн баримтын төлбөр нь банкаар явагассан баримт эсэхийг шалгана.
                List<SqlParameter> bankParam = new List<SqlParameter>();
                AddParam(bankParam, new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = FullId;
                // Each trans row found is one bank payment record tied to this document. The rows
                // are printed in descending epos_id order.
                FormPlugin.fillQuery12(dataSet, " SELECT epos_id FROM trans WHERE table_name = 'epos_pos' AND action_type_id = 1 AND full_id = @full_id ORDER BY epos_id DESC ", StringTable.Get(137684433), bankParam);

                foreach (DataRow row in dataSet.Tables[StringTable.Get(137684433)].Rows)
                {
                    // Reset for each row, so an unsupported width skips the row instead of showing
                    // the report disposed in the previous pass. That includes width 5, which has
                    // no bank slip layout.
                    report = null;
                    if (paperWidth == 76)
                    {
                        repBankTalon75 rep = new repBankTalon75();
                        rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                        rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                        // epos_id comes from a table-string column. A DBNull value there makes
                        // Convert.ToInt32 throw.
                        rep.epos_id = Convert.ToInt32(row[StringTable.Get(137661738)]);
                        report = rep;
                    }
                    if (paperWidth == 56)
                    {
                        repBankTalon56 rep = new repBankTalon56();
                        rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                        rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                        rep.epos_id = Convert.ToInt32(row[StringTable.Get(137661738)]);
                        report = rep;
                    }
                    if (report != null)
                    {
                        ReportPreviewForm f = new ReportPreviewForm
                        {
                            printer_name = printer_name,
                            report = report,
                        };
                        f.ShowDialog();
                        if (report != null && !report.IsDisposed)
                            report.Dispose();
                        f.Dispose();
                    }
                }
            }
            #endregion

            // Clearing the flag makes a bank slip request apply to one print call only. It is
            // reached only when a printer name was found.
            printBankSlips = false;
        }

        /// <summary>
        /// Баримтын төлбөрийн парамааргүй баримт хэвлэх   
        /// </summary>
        private void PrintTalonsWithoutVat(int paperwith)
        {

            // Same flow as PrintTalons, but the non-VAT layouts are always used whatever
            // is_enable_VAT says, and there is no sys_staff lookup. A missing printer returns
            // silently after GetDefaultPrinterName's own message.
            string printer_name = GetDefaultPrinterName();
            if (printer_name == string.Empty)
            {
                return;
            }
            XtraReport report = null;
            int paperWidth = paperwith;
            if (paperWidth == -1)
                paperWidth = FormPlugin.DefaultSettings.PrinterPaperWidth;

            for (int i = 0; i < FormPlugin.DefaultSettings.barimt_print_count; ++i)
            {
                if (paperWidth == 76)
                {
                    repTalon75mm rep = new repTalon75mm();
                    rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                    rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                    rep.full_id = FullId;
                    report = rep;
                }
                if (paperWidth == 56)
                {
                    repTalon56mm rep = new repTalon56mm();
                    rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                    rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                    rep.full_id = FullId;
                    report = rep;
                }
                if (paperWidth == 5)
                {
                    // IsEBarimt is forced to false so the A5 layout matches the non-VAT roll
                    // layouts.
                    report = new repZarlagaA5();
                    ((repZarlagaA5)report).full_id = FullId;
                    ((repZarlagaA5)report).IsEBarimt = false;
                }

                if (report != null)
                {
                    ReportPreviewForm f = new ReportPreviewForm
                    {
                        printer_name = printer_name,
                        report = report,
                    };
                    f.ShowDialog();
                    if (report != null && !report.IsDisposed)
                        report.Dispose();
                    f.Dispose();
                }
            }

            #region банкны PAYMENT болон транзакцээр эсэхийг шалгаад, хэвлэнэ.

            // Same bank slip pass as in PrintTalons, gated by printBankSlips and keyed by FullId.
            if (printBankSlips)
            {
                // Энэ баримт нь тухайн баримтын төлбөр нь банкаар явагассан баримт эсэхийг шалгана.
                List<SqlParameter> bankParam = new List<SqlParameter>();
                AddParam(bankParam, new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = FullId;
                FormPlugin.fillQuery12(dataSet, " SELECT epos_id FROM trans WHERE table_name = 'epos_pos' AND action_type_id = 1 AND full_id = @full_id ORDER BY epos_id DESC ", StringTable.Get(137684433), bankParam);

                foreach (DataRow row in dataSet.Tables[StringTable.Get(137684433)].Rows)
                {
                    report = null;
                    if (paperWidth == 76)
                    {
                        repBankTalon75 rep = new repBankTalon75();
                        rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                        rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                        rep.epos_id = Convert.ToInt32(row[StringTable.Get(137661738)]);
                        report = rep;
                    }
                    if (paperWidth == 56)
                    {
                        repBankTalon56 rep = new repBankTalon56();
                        rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                        rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                        rep.epos_id = Convert.ToInt32(row[StringTable.Get(137661738)]);
                        report = rep;
                    }

                    if (report != null)
                    {
                        ReportPreviewForm f = new ReportPreviewForm
                        {
                            printer_name = printer_name,
                            report = report,
                        };
                        f.ShowDialog();
                        if (report != null && !report.IsDisposed)
                            report.Dispose();
                        f.Dispose();
                    }
                }
            }
            #endregion

            printBankSlips = false;
        }

        //Ордер хэвлэх
        private void PrintCashReceipt(int paperwith)
        {
            // Prints one cash receipt, not barimt_print_count copies. It loads the document's row
            // through a table-string query keyed by FullId.
            string printer_name = GetDefaultPrinterName();
            if (printer_name == string.Empty)
            {
                return;
            }

            List<SqlParameter> param = new List<SqlParameter>();
            AddParam(param, new SqlParameter(StringTable.Get(137684425), SqlDbType.NVarChar, 50)).Value = FullId;
            FormPlugin.fillQuery12(dataSet, StringTable.Get(137684282), StringTable.Get(137683976), param);
            // An empty result stops printing with a message. Only the first row is used after
            // this.
            if (dataSet.Tables[StringTable.Get(137683976)].Rows.Count == 0)
            {
                MessageBox.Show(this, "Мэдээлэл олдсонгүй");
                return;
            }
            DataRow row = dataSet.Tables[StringTable.Get(137683976)].Rows[0];
            // The row's type column must equal one specific table string; any other value stops
            // printing with a message.
            if (row[StringTable.Get(137684963)].ToString() != StringTable.Get(137684947))
            {
                MessageBox.Show(this, "Орлогын ордер биш байна.");
                return;
            }

            int line_id = Convert.ToInt32(row[StringTable.Get(137661738)]);
            int account_id_cash = Convert.ToInt32(row[StringTable.Get(137684814)]);
            // The two amount columns are added, with a null value counted as 0. The next check
            // rejects any nonzero second amount, so the printed sum always equals the first
            // amount. For example, 15000 and null give 15000.
            decimal sum_amount = Convert.ToDecimal((NULL.Contains(row[StringTable.Get(137684669)]) ? 0 : row[StringTable.Get(137684669)])) +
                Convert.ToDecimal((NULL.Contains(row[StringTable.Get(137684641)]) ? 0 : row[StringTable.Get(137684641)]));

            if (!NULL.Contains(row[StringTable.Get(137684641)]) && Convert.ToDecimal(row[StringTable.Get(137684641)]) != 0)
            {
                MessageBox.Show(this, "Энэ ордер харилцагчдаас орлоо авсан ордер байна.");
                return;
            }

            XtraReport report = null;
            int paperWidth = paperwith;
            if (paperWidth == -1)
                paperWidth = FormPlugin.DefaultSettings.PrinterPaperWidth;

            // Widths 5, 56 and 76 map to three layouts that receive the same fields, and any other
            // width prints nothing. The date column goes through Convert.ToDateTime, so a null
            // date throws.
            if (paperWidth == 5)
            {
                report = new repCashOrlogo { line_id = line_id, account_id_cash = account_id_cash, PrintAmount = sum_amount, Note = row[StringTable.Get(137674768)].ToString().Trim(), date = Convert.ToDateTime(row[StringTable.Get(137661834)]) };
            }
            if (paperWidth == 56)
            {
                report = new repCashOrlogo56 { line_id = line_id, account_id_cash = account_id_cash, PrintAmount = sum_amount, Note = row[StringTable.Get(137674768)].ToString().Trim(), date = Convert.ToDateTime(row[StringTable.Get(137661834)]) };
            }
            if (paperWidth == 76)
            {
                report = new repCashOrlogo76 { line_id = line_id, account_id_cash = account_id_cash, PrintAmount = sum_amount, Note = row[StringTable.Get(137674768)].ToString().Trim(), date = Convert.ToDateTime(row[StringTable.Get(137661834)]) };
            }

            if (report != null)
            {
                var f = new ReportPreviewForm
                {
                    printer_name = printer_name,
                    report = report,
                };
                f.ShowDialog();
                if (report != null && !report.IsDisposed)
                    report.Dispose();
                f.Dispose();
            }
        }

        /// <summary>
        /// Талоны Офлайн баримт хэвлэх
        /// </summary>
        private void PrintOfflineTalons(int paperwith)
        {
            // Prints the saved offline move, and needs at least one row in lastOfflineMoves. When
            // VAT is enabled and the move's table-string column is null or empty, PUT_VAT_Offline
            // runs first. If it fails, its message is shown and nothing prints.
            if (lastOfflineMoves == null || lastOfflineMoves.Rows.Count == 0) { return; }
            string printer_name = GetDefaultPrinterName();
            if (printer_name == string.Empty)
                return;
            XtraReport report = null;
            int paperWidth = paperwith;
            if (paperWidth == -1)
                paperWidth = FormPlugin.DefaultSettings.PrinterPaperWidth;

            // The offline receipts exist only as 56 and 76 roll layouts, so width 5 is refused
            // with a message.
            if (paperWidth == 5)
            {
                MessageBox.Show(this, "Офлайн баримат зөвхөн талоны хэвлэгчээр хэвлэх боломжтой.");
                return;
            }

            //Талоны цаас хэвлэх
            List<DataRow> rowbb = new List<DataRow>();
            // rowbb is a single list of the line rows. It is passed to PUT_VAT_Offline and shared
            // by every copy's report.
            foreach (DataRow rows in lastOfflineMoveLines.Rows)
            {
                rowbb.Add(rows);
            }
            if (FormPlugin.DefaultSettings.is_enable_VAT)
            {
                if (NULL.Contains(lastOfflineMoves.Rows[0][StringTable.Get(137632101)]) || lastOfflineMoves.Rows[0][StringTable.Get(137632101)].ToString() == string.Empty)
                {
                    VAT_Common_Output returnmessages = null;
                    returnmessages = Actions.PUT_VAT_Offline(lastOfflineMoves.Rows[0], rowbb);
                    if (returnmessages.is_succeeded == false)
                    {
                        MessageBox.Show(this, returnmessages.msg);
                        return;
                    }
                    // The column is read again after the call, so this sees any value
                    // PUT_VAT_Offline stored in the row it was given. Only then is the whole table
                    // saved.
                    if (lastOfflineMoves.Rows[0][StringTable.Get(137632101)].ToString() != string.Empty)
                    {
                        try
                        {
                            // Writes lastOfflineMoves as XML with its schema, to the path held in
                            // another column of the same row.
                            lastOfflineMoves.WriteXml(lastOfflineMoves.Rows[0][StringTable.Get(137632104)].ToString(), XmlWriteMode.WriteSchema);
                        }
                        catch (IOException ex)
                        {
                            // Only an IOException is caught. Here it shows a message and printing
                            // continues; other exceptions propagate.
                            MessageBox.Show(this, "Талоны цаас хэвлэх үед алдаа: " + ex.Message);
                        }
                    }
                }
            }

            for (int i = 0; i < FormPlugin.DefaultSettings.barimt_print_count; ++i)
            {
                if (paperWidth == 56)
                {
                    repTalon56mmOffline rep = new repTalon56mmOffline();
                    rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                    rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                    rep.row_move = lastOfflineMoves.Rows[0];
                    rep.row_lines = rowbb;
                    report = rep;
                }
                if (paperWidth == 76)
                {
                    repTalon75mmOffline rep = new repTalon75mmOffline();
                    rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                    rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                    rep.row_move = lastOfflineMoves.Rows[0];
                    rep.row_lines = rowbb;
                    report = rep;
                }

                if (report != null)
                {
                    ReportPreviewForm f = new ReportPreviewForm
                    {
                        printer_name = printer_name,
                        report = report,
                    };
                    f.ShowDialog();
                    if (report != null && !report.IsDisposed)
                        report.Dispose();
                    f.Dispose();
                }
            }
            printBankSlips = false;
        }

        /// <summary>
        /// Офлайн баримт хэвлэх
        /// </summary>
        private void PrintOfflineTalonsWithLines(int paperwith)
        {
            // Like PrintOfflineTalons, but with no VAT call and no XML save. Each copy's report
            // fills its own row_lines from lastOfflineMoveLines instead of sharing one list.
            if (lastOfflineMoves == null || lastOfflineMoves.Rows.Count == 0) { return; }
            string printer_name = GetDefaultPrinterName();
            if (printer_name == string.Empty)
                return;
            XtraReport report = null;
            int paperWidth = paperwith;
            if (paperWidth == -1)
                paperWidth = FormPlugin.DefaultSettings.PrinterPaperWidth;

            if (paperWidth == 5)
            {
                MessageBox.Show(this, "Офлайн баримат зөвхөн талоны хэвлэгчээр хэвлэх боломжтой.");
                return;
            }

            //Талоны цаас хэвлэх
            for (int i = 0; i < FormPlugin.DefaultSettings.barimt_print_count; ++i)
            {
                if (paperWidth == 56)
                {
                    repTalon56mmOffline rep = new repTalon56mmOffline();
                    rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                    rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                    rep.row_move = lastOfflineMoves.Rows[0];
                    // The rows are added to the list the new report already holds, so each copy
                    // gets one full set of lines.
                    foreach (DataRow rows in lastOfflineMoveLines.Rows)
                    {
                        rep.row_lines.Add(rows);
                    }
                    report = rep;
                }
                if (paperWidth == 76)
                {
                    repTalon75mmOffline rep = new repTalon75mmOffline();
                    rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                    rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                    rep.row_move = lastOfflineMoves.Rows[0];
                    foreach (DataRow rows in lastOfflineMoveLines.Rows)
                    {
                        rep.row_lines.Add(rows);
                    }
                    report = rep;
                }

                if (report != null)
                {
                    ReportPreviewForm f = new ReportPreviewForm
                    {
                        printer_name = printer_name,
                        report = report,
                    };
                    f.ShowDialog();
                    if (report != null && !report.IsDisposed)
                        report.Dispose();
                    f.Dispose();
                }
            }
            printBankSlips = false;
        }

        /// <summary>
        /// Prints the rows of priceTable on the 76 or 56 roll layouts; width 5 and other widths
        /// print nothing. priceTable must not already belong to another DataSet, because
        /// DataSet.Tables.Add throws for a table owned elsewhere.
        /// </summary>
        private void PrintPriceTag(int paperwith)
        {
            string printer_name = GetDefaultPrinterName();
            if (printer_name == string.Empty)
            {
                return;
            }
            XtraReport report = null;
            int paperWidth = paperwith;
            if (paperWidth == -1)
                paperWidth = FormPlugin.DefaultSettings.PrinterPaperWidth;

            if (paperWidth == 76)
            {
                repPrice75mm rep = new repPrice75mm();
                rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                rep.ds.Tables.Add(priceTable);
                report = rep;
            }
            if (paperWidth == 56)
            {
                repPrice56mm rep = new repPrice56mm();
                rep.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                rep.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                rep.ds.Tables.Add(priceTable);
                report = rep;
            }

            if (report != null)
            {
                ReportPreviewForm f = new ReportPreviewForm
                {
                    printer_name = printer_name,
                    report = report,
                };
                f.ShowDialog();
                if (report != null && !report.IsDisposed)
                    report.Dispose();
                f.Dispose();
            }
        }
        #endregion

        #region Features
        /// <summary>
        /// On Enter, a quantity above zero adds the entry through AddRow and moves focus.
        /// </summary>
        private void HandleQuantityKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (Convert.ToDecimal(quantityEdit.Value) > 0)
                {
                    // The third argument is "Enable" or "Disable" depending on enteredByBarcode, which
                    // also decides where focus goes next.
                    AddRow(barcodeEdit.Text, quantityEdit.Value, enteredByBarcode ? "Enable" : "Disable");
                    if (enteredByBarcode)
                    {
                        barcodeEdit.Focus();
                    }
                    else
                    {
                        itemLookUp.Focus();
                    }
                    return;
                }


                // Any quantity that is not positive lands here, negative values included. The
                // quantity text is reselected so the user can retype it.
                MessageBox.Show(this, "0 байж болохгүй", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                quantityEdit.SelectAll();
            }
        }

        private void SelectQuantityOnEnter(object sender, EventArgs e)
        {
            quantityEdit.SelectAll();
        }

        /// <summary>
        /// The price is filled from the item row only while priceEdit is still 0 and an item is
        /// selected, so a price already typed is kept. The total is then price times quantity; for
        /// example, 2500 × 3 = 7500.
        /// </summary>
        private void HandleQuantityChanged(object sender, EventArgs e)
        {
            if (priceEdit.Value == 0 && !NULL.Contains(itemLookUp.EditValue))
            {
                int id = -1;
                try
                {
                    id = Convert.ToInt32(itemLookUp.EditValue);
                }
                catch
                {
                    // A non-numeric item id returns before the total line, so entryTotalEdit keeps
                    // its previous value.
                    return;
                }
                // An id of no item in ItemTableName leaves the price as it is.
                DataRow[] rows = dataSet.Tables[ItemTableName].Select(StringTable.Get(137686595) + id.ToString());
                if (rows.Length > 0)
                    ApplyProductPrices(rows[0]);
            }
            entryTotalEdit.Value = priceEdit.Value * quantityEdit.Value;
        }

        /// <summary>
        /// Recomputes the line total without touching the price, so it stays equal to priceEdit
        /// times quantityEdit.
        /// </summary>
        private void RecalculateTotal(object sender, EventArgs e)
        {
            entryTotalEdit.Value = priceEdit.Value * quantityEdit.Value;
        }

        private void FocusQuantityOnReturn(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves to the quantity editor and selects its text, so the next keystrokes
                // replace the old value.
                quantityEdit.Select();
                quantityEdit.SelectAll();
            }
        }

        private void SelectUnitPriceOnEnter(object sender, EventArgs e)
        {
            priceEdit.SelectAll();
        }

        /// <summary>
        /// Opens the FQty dialog for the selected item. The dialog is prefilled from one item
        /// column, and on OK its result becomes quantityEdit.
        /// </summary>
        private void ShowQuantityDialog(object sender, EventArgs e)
        {
            if (NULL.Contains(itemLookUp.EditValue))
            {
                MessageBox.Show(this, "Эхлээд бараагаа сонгоно уу");
                return;
            }
            int id = -1;
            try
            {
                id = Convert.ToInt32(itemLookUp.EditValue);
            }
            catch
            {
                return;
            }
            // The item id must exist in ItemTableName. Unlike HandleQuantityChanged, there is no
            // length check before [0], so an unknown id throws.
            DataRow row = dataSet.Tables[ItemTableName].Select(StringTable.Get(137686595) + id.ToString())[0];
            decimal unitOfMsr = 1;
            // unitOfMsr stays 1 when its column is null, which sends the result down the division
            // branch below.
            if (!NULL.Contains(row[StringTable.Get(137674963)]))
                unitOfMsr = Convert.ToDecimal(row[StringTable.Get(137674963)]);

            FQty f = new FQty();
            if (!NULL.Contains(row[StringTable.Get(137632693)]))
                f.tbInQty.EditValue = row[StringTable.Get(137632693)];
            if (f.ShowDialog() == DialogResult.OK)
            {
                if (unitOfMsr == 1)
                {
                    // With unitOfMsr 1, the quantity is tbQty divided by tbInQty. For example,
                    // tbInQty 12 and tbQty 6 give 0.5. tbInQty must be nonzero, because decimal
                    // division by zero throws.
                    quantityEdit.Value = 1 / f.tbInQty.Value * f.tbQty.Value;
                }
                else
                {
                    // For any other unitOfMsr, the dialog's tbQty is used as entered.
                    quantityEdit.Value = f.tbQty.Value;
                }
                quantityEdit.Select();
                quantityEdit.SelectAll();
            }
            f.Dispose();
        }

        private void ShowQuantityDialogClick(object sender, EventArgs e)
        {
            // ShowQuantityDialog never reads its sender or event arguments, so passing nulls is
            // harmless.
            ShowQuantityDialog(null, null);
        }

        /// <summary>
        /// Sets priceEdit from an item row, using the unitOfMsr column read by ShowQuantityDialog
        /// as the divisor.
        /// </summary>
        private void ApplyProductPrices(DataRow row)
        {
            // A null or zero divisor takes the price column as it is, or 0 when it is null.
            if (!NULL.Contains(row[StringTable.Get(137674963)]) && Convert.ToDecimal(row[StringTable.Get(137674963)]) != 0)
            {
                if (!NULL.Contains(row[StringTable.Get(137675127)]))
                {
                    // A divisor of exactly 1 skips the division and the unit sale price, and takes
                    // the price column as it is.
                    if (Convert.ToDecimal(row[StringTable.Get(137674963)]) != 1)
                    {
                        if (FormPlugin.DefaultSettings.is_use_sale_price_unit)
                        {
                            // With is_use_sale_price_unit on, a nonzero unit sale price column
                            // wins over the computed per-unit price.
                            if (!NULL.Contains(row[StringTable.Get(137676662)]) && Convert.ToDecimal(row[StringTable.Get(137676662)]) != 0)
                            {
                                priceEdit.Value = Convert.ToDecimal(row[StringTable.Get(137676662)]);
                                return;
                            }
                        }

                        // Per-unit price is the price column divided by the divisor. For example,
                        // 6000 / 12 gives 500.
                        priceEdit.Value = Convert.ToDecimal(row[StringTable.Get(137675127)]) / Convert.ToDecimal(row[StringTable.Get(137674963)]);//one product cost
                        return;
                    }
                    priceEdit.Value = Convert.ToDecimal(row[StringTable.Get(137675127)]);
                    return;
                }
                // A nonzero divisor with a null price column gives a price of 0.
                priceEdit.Value = 0;
                return;
            }
            priceEdit.Value = NULL.Contains(row[StringTable.Get(137675127)]) ? 0 : Convert.ToDecimal(row[StringTable.Get(137675127)]);
        }
        #endregion
    }
}
