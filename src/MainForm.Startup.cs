/*
 * Runs once the main form is shown and carries it from its design-time state to a working screen.
 * It first copies options from AdsPanel's static members and from
 * PluginInterface.FormPlugin.DefaultSettings into form fields and control states. When not in
 * offline mode, it then checks a local update log, repairs the log from a server copy if it cannot
 * be read, and closes the form if the last update is too old. Next it moves two pending files into
 * place, checks the VAT service state, queues background workers and runs the StartupForm dialog,
 * exiting the application unless that dialog returns OK. Over a separate inner connection it reads
 * permission and warehouse rows to enable menu items, and it finishes by building the grid,
 * clearing the order and starting refreshTimer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PluginInterface;
namespace RENVERA;

public sealed partial class MainForm : FormPlugin
{
    /// <summary>
    /// Handles the form's Shown event. Several steps end this handler with return or by closing the
    /// form. Any such exit skips every later step, including BuildColumns, ClearOrder and
    /// refreshTimer.Start at the end.
    /// </summary>
    private void OnFormShown(object sender, System.EventArgs e)
    {
        // LoadTohirgoo runs before the reads below, so the seven flags copied into fields reflect
        // whatever it sets on AdsPanel's static members.
        AdsPanel.AdsPanel.LoadTohirgoo();
        useSeries = AdsPanel.AdsPanel.__is_use_series;
        isLocked = AdsPanel.AdsPanel.__CanSellMinus;
        canEditColumns = AdsPanel.AdsPanel.__IsManualDiscount;
        IsPartnerOne = AdsPanel.AdsPanel.__IsPartner1;
        showSeriesDialog = AdsPanel.AdsPanel.__is_show_series;
        isAutoSeries = AdsPanel.AdsPanel.__is_use_Jin_on_active_wh;
        seriesAutoFifo = AdsPanel.AdsPanel.__is_series_auto_fifo;
        // documentEditorButton is shown only when nd_username is non-empty. The offline branch
        // further down can still disable it.
        if (PluginInterface.FormPlugin.DefaultSettings.nd_username.Length > 0)
        {
            documentEditorButton.Visible = true;
        }
        else
        {
            documentEditorButton.Visible = false;
        }
        // HasJor controls both the toolbar button and the menu entry, so the two stay in step. A
        // hidden fixedDiscountButton also frees its slot for eJorButton near the end of this
        // handler.
        if (PluginInterface.FormPlugin.DefaultSettings.HasJor)
        {
            fixedDiscountButton.Visible = true;
            fixedDiscountMenuItem.Enabled = true;
        }
        else
        {
            fixedDiscountButton.Visible = false;
            fixedDiscountMenuItem.Enabled = false;
        }
        // The default layout hides three grid columns, makes a fourth read-only, and hides the
        // cost, sales and margin editors with their labels. The canEditColumns block further down
        // undoes part of this, so these lines must stay above it.
        gridView.Columns[StringTable.sj(137675127)].Visible = false;
        gridView.Columns[StringTable.sj(137675108)].Visible = false;
        gridView.Columns[StringTable.sj(137674896)].Visible = false;
        gridView.Columns[StringTable.sj(137674889)].OptionsColumn.AllowEdit = false;
        costEdit.Visible = false;
        salesEdit.Visible = false;
        marginPercentEdit.Visible = false;
        profitLabel.Visible = false;
        salesLabel.Visible = false;
        costLabel.Visible = false;
        // StartsWith makes the item lookup's popup match only entries that begin with the typed
        // text, not entries that contain it anywhere.
        itemLookUp.Properties.PopupFilterMode = PopupFilterMode.StartsWith;
        // With is_forbid_posmain_f8 set, both delete buttons are disabled, and nothing in this
        // handler enables them again.
        if (AdsPanel.AdsPanel.is_forbid_posmain_f8)
        {
            deleteAllButton.Enabled = false;
            deleteRowButton.Enabled = false;
        }
        if (!PluginInterface.FormPlugin.DefaultSettings.is_show_reclampanel)
        {
            reclaimPanel.Visible = false;
        }
        if (!PluginInterface.FormPlugin.DefaultSettings.is_OF_DB)
        {
            printCashReceiptMenuItem.Enabled = false;
        }
        // When manual discounts are allowed, totals are shown and three columns become editable,
        // including the one made read-only above. Two of these three columns stay hidden, so they
        // are editable only if something else shows them.
        if (canEditColumns)
        {
            SetTotalsVisible(true);
            gridView.Columns[StringTable.sj(137675108)].OptionsColumn.AllowEdit = true;
            gridView.Columns[StringTable.sj(137674896)].OptionsColumn.AllowEdit = true;
            gridView.Columns[StringTable.sj(137674889)].OptionsColumn.AllowEdit = true;
        }
        // Focus goes to the barcode box with its text selected, so the first scan or keystroke
        // replaces any old value.
        barcodeEdit.Select();
        barcodeEdit.SelectAll();
        // ReadOfflineMode is called again at each online/offline branch below rather than stored,
        // so each branch uses the value it returns at that moment.
        if (!ReadOfflineMode())
        {
            // Import and export menu items are hidden when the trimmed folder setting is empty or
            // equals either of two fixed values, or when is_do_export_import is off.
            // EnableTriggers runs only when both checks pass. A non-empty string it returns is
            // shown as a warning, and startup goes on.
            if (PluginInterface.FormPlugin.DefaultSettings.ExportImport_Folder.Trim() == string.Empty || PluginInterface.FormPlugin.DefaultSettings.ExportImport_Folder.Trim() == StringTable.sj(137689803) || PluginInterface.FormPlugin.DefaultSettings.ExportImport_Folder.Trim() == StringTable.sj(137689648))
            {
                importToolsMenuItem.Visible = false;
                exportToolsMenuItem.Visible = false;
            }
            else if (!PluginInterface.FormPlugin.DefaultSettings.is_do_export_import)
            {
                importToolsMenuItem.Visible = false;
                exportToolsMenuItem.Visible = false;
            }
            else
            {
                string triggerError = PluginInterface.FormPlugin.EnableTriggers();
                if (triggerError != string.Empty)
                {
                    ShowHomeMessage(triggerError, HomeMessageType.Warning, Color.Black);
                }
            }
        }
        // The update log check runs only online and only when this file exists under the startup
        // folder. With no file there, no age check is made.
        string updateLogPath = Application.StartupPath + StringTable.sj(137672241);
        if (!ReadOfflineMode() && File.Exists(updateLogPath))
        {
            DataSet updateLog = new DataSet();
            // The loop makes at most two passes. Pass 0 reads the log; if that throws, the file is
            // rebuilt from a server copy and pass 1 reads it again. A throw on pass 1 shows the
            // error and closes the form, so the repair branch below can only run on pass 0. A
            // continue on pass 0 leaves the file as it was for pass 1.
            for (int attempt = 0; attempt <= 1; attempt++)
            {
                bool readFailed = false;
                try
                {
                    updateLog.ReadXml(updateLogPath, XmlReadMode.Auto);
                }
                catch (Exception readError)
                {
                    readFailed = true;
                    if (attempt == 1)
                    {
                        MessageBox.Show(this, StringTable.sj(137689637) + readError.Message + StringTable.sj(137689690));
                        Close();
                        return;
                    }
                }
                // The repair path records the local file's last-write time before anything is
                // changed. That time is the reference for deciding which server rows to keep.
                if (readFailed)
                {
                    FileInfo updateLogInfo = new FileInfo(updateLogPath);
                    DateTime lastWriteTime = updateLogInfo.LastWriteTime;
                    string downloadPath = Path.GetDirectoryName(updateLogPath) + StringTable.sj(137690429);
                    // A leftover download from an earlier run is deleted first. If it cannot be
                    // deleted, this pass gives up, and pass 1 rereads the unrepaired log.
                    if (File.Exists(downloadPath))
                    {
                        try
                        {
                            File.Delete(downloadPath);
                        }
                        catch
                        {
                            continue;
                        }
                    }
                    string updateUrl = PluginInterface.FormPlugin.DefaultSettings.UpdateURL;
                    // A separator is appended only to a non-empty URL that does not already end in
                    // '/'. An empty URL stays empty.
                    if (updateUrl.Length > 0 && updateUrl[updateUrl.Length - 1] != '/')
                    {
                        updateUrl += StringTable.sj(137671352);
                    }
                    // If the URL contains the first marker, that marker is swapped for the second
                    // before downloading. If that download fails and the URL carries the second
                    // marker, the swap is reversed and the download is tried once more, so each
                    // pass makes at most two downloads.
                    if (updateUrl.Contains(StringTable.sj(137671328)))
                    {
                        updateUrl = updateUrl.Replace(StringTable.sj(137671328), StringTable.sj(137671316));
                    }
                    Common_Output download = FOnlineFileStaffs.webdata.downloadFromWeb(updateUrl, StringTable.sj(137672519), downloadPath);
                    if (!download.is_succeeded && updateUrl.Contains(StringTable.sj(137671316)))
                    {
                        updateUrl = updateUrl.Replace(StringTable.sj(137671316), StringTable.sj(137671328));
                        download = FOnlineFileStaffs.webdata.downloadFromWeb(updateUrl, StringTable.sj(137672519), downloadPath);
                    }
                    // A failed download is only logged, and pass 1 then rereads the unchanged
                    // local file.
                    if (!download.is_succeeded)
                    {
                        LogWithInnerConnection(StringTable.sj(137690389) + download.msg);
                    }
                    else
                    {
                        // The downloaded copy is parsed the same way as the local log. A parse
                        // failure is logged and ends this pass.
                        DataSet serverLog = new DataSet();
                        try
                        {
                            serverLog.ReadXml(downloadPath, XmlReadMode.Auto);
                        }
                        catch (Exception serverReadError)
                        {
                            LogWithInnerConnection(StringTable.sj(137690340) + serverReadError.Message);
                            continue;
                        }
                        List<LookupItem> items = new List<LookupItem>();
                        items.Clear();
                        foreach (DataRow row in serverLog.Tables[StringTable.sj(137674008)].Rows)
                        {
                            // Each date is split on '-' and read as year, month and day, and rows
                            // with fewer than three parts are skipped. A row is kept when it is at
                            // least one whole day older than the local file's last write. For
                            // example, a row dated two days before gives age.Days of 2 and is
                            // kept, while a row dated the same day gives 0 and is dropped.
                            string[] dateParts = row[StringTable.sj(137669021)].ToString().Trim().Split(new char[] { '-' });
                            if (dateParts.Length >= 3)
                            {
                                DateTime updateDate = new DateTime(Convert.ToInt32(dateParts[0]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[2]));
                                TimeSpan age = lastWriteTime - updateDate;
                                if (age.Days >= 1)
                                {
                                    LookupItem item = new LookupItem();
                                    item.SetNumber(Convert.ToInt32(row[StringTable.sj(137669014)]));
                                    item.SetCode(row[StringTable.sj(137669021)].ToString().Trim());
                                    item.SetTitle(row[StringTable.sj(137673995)].ToString().Trim());
                                    item.SetDescription(row[StringTable.sj(137669003)].ToString().Trim());
                                    // Level is set only when the server table has that column and
                                    // the row's value is not in FormPlugin.NULL. Otherwise
                                    // SetLevel is not called for that item.
                                    if (serverLog.Tables[StringTable.sj(137674008)].Columns.Contains(StringTable.sj(137669104)) && !PluginInterface.FormPlugin.NULL.Contains(row[StringTable.sj(137669104)]))
                                    {
                                        item.SetLevel(Convert.ToInt32(row[StringTable.sj(137669104)]));
                                    }
                                    items.Add(item);
                                }
                            }
                        }
                        serverLog.Tables.Clear();
                        serverLog.Dispose();
                        // After sorting by LookupItem's own ordering, the last item is removed.
                        // With a single kept row this leaves the list empty, which leads to the
                        // delete branch below.
                        if (items.Count > 0)
                        {
                            items.Sort();
                            items.RemoveAt(items.Count - 1);
                        }
                        if (items.Count > 0)
                        {
                            // The rebuilt log text starts with a header fragment. For each item it
                            // then adds a block holding the item's number, code, title,
                            // description and level between fixed fragments, and it ends with a
                            // closing fragment. This text replaces the local file in full.
                            StringBuilder logText = new StringBuilder(StringTable.sj(137671427));
                            foreach (LookupItem item in items)
                            {
                                logText.Append(StringTable.sj(137690191));
                                logText.Append(StringTable.sj(137691069) + item.GetNumber().ToString() + StringTable.sj(137671190));
                                logText.Append(StringTable.sj(137691054) + item.GetCode() + StringTable.sj(137671285));
                                logText.Append(StringTable.sj(137691014) + item.GetTitle() + StringTable.sj(137671262));
                                logText.Append(StringTable.sj(137691121) + item.GetDescription() + StringTable.sj(137672126));
                                logText.Append(StringTable.sj(137691104) + item.GetLevel().ToString() + StringTable.sj(137672080));
                                logText.Append(StringTable.sj(137691101));
                            }
                            logText.Append(StringTable.sj(137671870));
                            items.Clear();
                            try
                            {
                                // A write failure is logged and ends the pass, so pass 1 rereads
                                // the old file. On success the in-memory tables are cleared so
                                // that pass 1 reads only the new file's content.
                                File.WriteAllText(updateLogPath, logText.ToString());
                            }
                            catch (IOException writeError)
                            {
                                LogWithInnerConnection(StringTable.sj(137691082) + writeError.Message);
                                continue;
                            }
                            updateLog.Tables.Clear();
                        }
                        else
                        {
                            // With nothing left to write, the local log is deleted, any delete
                            // error is ignored, and the loop ends. Because the tables are cleared,
                            // the age check below is skipped.
                            try
                            {
                                File.Delete(updateLogPath);
                            }
                            catch
                            {
                            }
                            updateLog.Tables.Clear();
                            break;
                        }
                        // This point is reached only after a successful rewrite, and the next pass
                        // rereads the rewritten file.
                        LogWithInnerConnection(StringTable.sj(137690753));
                    }
                }
            }
            // The age check treats the last row of the first table as the latest update. Its
            // number is stored in last_successfull_update_no before the date is checked, so it is
            // set even if the form closes below.
            if (updateLog.Tables.Count > 0 && updateLog.Tables[0].Rows.Count > 0)
            {
                DataRow lastUpdate = updateLog.Tables[0].Rows[updateLog.Tables[0].Rows.Count - 1];
                PluginInterface.FormPlugin.last_successfull_update_no = lastUpdate[StringTable.sj(137669014)].ToString();
                // An empty or NULL date skips the check. A date with fewer than three '-' parts,
                // or one that cannot form a DateTime, closes the form, and so does a date more
                // than 70 days before now. Because the parsed date is at midnight and Now carries
                // the time of day, a date 70 calendar days back already gives TotalDays a little
                // over 70 and closes the form, while 69 days back passes.
                if (!PluginInterface.FormPlugin.NULL.Contains(lastUpdate[StringTable.sj(137669021)]) && lastUpdate[StringTable.sj(137669021)].ToString().Trim() != string.Empty)
                {
                    DateTime lastUpdateDate = DateTime.Now;
                    string[] lastDateParts = lastUpdate[StringTable.sj(137669021)].ToString().Trim().Split(new char[] { '-' });
                    if (lastDateParts.Length < 3)
                    {
                        MessageBox.Show(this, StringTable.sj(137690632));
                        Close();
                        return;
                    }
                    try
                    {
                        lastUpdateDate = new DateTime(Convert.ToInt32(lastDateParts[0]), Convert.ToInt32(lastDateParts[1]), Convert.ToInt32(lastDateParts[2]));
                    }
                    catch (Exception dateError)
                    {
                        MessageBox.Show(this, StringTable.sj(137687399) + dateError.Message);
                        Close();
                        return;
                    }
                    if ((DateTime.Now - lastUpdateDate).TotalDays > 70d)
                    {
                        MessageBox.Show(this, StringTable.sj(137687124));
                        Close();
                        return;
                    }
                }
            }
            updateLog.Dispose();
        }
        // Each of the two blocks below moves a pending file into place. If the source exists, any
        // existing target is deleted, the source is copied over it, and the source is deleted. An
        // IOException in any step is shown as a warning and startup goes on, possibly with the
        // source still present for the next start.
        if (File.Exists(Application.StartupPath + StringTable.sj(137662109)))
        {
            try
            {
                if (File.Exists(Application.StartupPath + StringTable.sj(137662197)))
                {
                    File.Delete(Application.StartupPath + StringTable.sj(137662197));
                }
                File.Copy(Application.StartupPath + StringTable.sj(137662109), Application.StartupPath + StringTable.sj(137662197), true);
                File.Delete(Application.StartupPath + StringTable.sj(137662109));
            }
            catch (IOException copyError)
            {
                ShowHomeMessage(StringTable.sj(137662190) + copyError.Message, HomeMessageType.Warning);
            }
        }
        // This block makes the same move as the one above, for a second pair of files.
        if (File.Exists(Application.StartupPath + StringTable.sj(137687901)))
        {
            try
            {
                if (File.Exists(Application.StartupPath + StringTable.sj(137687730)))
                {
                    File.Delete(Application.StartupPath + StringTable.sj(137687730));
                }
                File.Copy(Application.StartupPath + StringTable.sj(137687901), Application.StartupPath + StringTable.sj(137687730), true);
                File.Delete(Application.StartupPath + StringTable.sj(137687901));
            }
            catch (IOException copyError)
            {
                ShowHomeMessage(StringTable.sj(137687720) + copyError.Message, HomeMessageType.Warning);
            }
        }
        // isLoading is cleared here, before the VAT checks, the StartupForm dialog and the menu
        // setup below.
        isLoading = false;
        // VAT checks run only when is_enable_VAT is set. For version_2, a missing file in the
        // startup folder produces only a message, and startup continues.
        if (PluginInterface.FormPlugin.DefaultSettings.is_enable_VAT)
        {
            if (PluginInterface.FormPlugin.DefaultSettings.posapi_Version == PluginInterface.FormPlugin.DefaultSettings.POSAPI_VERSION.version_2 && !File.Exists(Application.StartupPath + StringTable.sj(137687669)))
            {
                MessageBox.Show(this, StringTable.sj(137687651));
            }
            // For version_3 the POS API information is fetched. On failure posapi_id is
            // overwritten with a fixed value and the error is shown, while the other posapi
            // settings keep their values.
            if (PluginInterface.FormPlugin.DefaultSettings.posapi_Version == PluginInterface.FormPlugin.DefaultSettings.POSAPI_VERSION.version_3)
            {
                EBarimt_Staffs.API_Info apiInfo = EBarimt_Staffs.Actions.API_getInformation();
                if (!apiInfo.is_succeeded)
                {
                    PluginInterface.FormPlugin.DefaultSettings.posapi_id = StringTable.sj(137688494);
                    MessageBox.Show(this, apiInfo.errmsg);
                }
                else
                {
                    // On success, the branch number, POS id and register number from the API
                    // replace the stored settings.
                    PluginInterface.FormPlugin.DefaultSettings.posapi_branchNo = apiInfo.branchNo;
                    PluginInterface.FormPlugin.DefaultSettings.posapi_id = apiInfo.posId;
                    PluginInterface.FormPlugin.DefaultSettings.posapi_regno = apiInfo.registerNo;
                    string apiWarning = string.Empty;
                    // Warnings accumulate in apiWarning, and a missing extraInfo gives one
                    // message. Otherwise the last-sent date sets one message when it is exactly 3
                    // whole days ago, a different one when it is more than 3 days ago, and another
                    // when it is empty; at 2 days no message is set. The lottery count then
                    // appends text: a count of 50 appends one note, and a count of 0 appends both
                    // notes, since 0 is both under 100 and at most 0.
                    if (apiInfo.extraInfo != null)
                    {
                        if (apiInfo.extraInfo.lastSentDate != null && apiInfo.extraInfo.lastSentDate != string.Empty)
                        {
                            TimeSpan sinceLastSent = DateTime.Now - Convert.ToDateTime(apiInfo.extraInfo.lastSentDate);
                            if (sinceLastSent.Days == 3)
                            {
                                apiWarning = StringTable.sj(137688478);
                            }
                            if (sinceLastSent.Days > 3)
                            {
                                apiWarning = StringTable.sj(137688227);
                            }
                        }
                        else
                        {
                            apiWarning = StringTable.sj(137689012);
                        }
                        if (Convert.ToInt32(apiInfo.extraInfo.countLottery) < 100)
                        {
                            apiWarning += StringTable.sj(137689031);
                        }
                        if (Convert.ToInt32(apiInfo.extraInfo.countLottery) <= 0)
                        {
                            apiWarning += StringTable.sj(137688750);
                        }
                    }
                    else
                    {
                        apiWarning = StringTable.sj(137688577);
                    }
                    // Any non-empty warning is shown as a Yes/No question, and only Yes calls
                    // SyncWithVat, with a null sender and null arguments.
                    if (apiWarning != string.Empty && MessageBox.Show(this, apiWarning, StringTable.sj(137659905), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        SyncWithVat(null, null);
                    }
                }
            }
        }
        // The ads panel is created and placed at the top-left of reclaimPanel, even when
        // reclaimPanel was hidden above.
        adsPanel = new AdsPanel.AdsPanel();
        adsPanel.LoadStaffs();
        adsPanel.Parent = reclaimPanel;
        adsPanel.Left = 0;
        adsPanel.Top = 0;

        // Here the worker is only added to pendingJobs with a label; this handler does not start
        // it.
        BackgroundWorker orderFormsWorker = new BackgroundWorker();

        orderFormsWorker.DoWork += new DoWorkEventHandler(CreateOrderForms);
        pendingJobs.Add(new WorkerState(orderFormsWorker, StringTable.sj(137685420)));
        if (!ReadOfflineMode())
        {
            // Each handler is removed before it is added, so running this handler more than once
            // still leaves exactly one subscription of each on the shared webdata object.
            FOnlineFileStaffs.webdata.bytesDownloaded -= new FOnlineFileStaffs.BytesDownloadedEventHandler(TrackDownloadProgress);
            FOnlineFileStaffs.webdata.bytesDownloaded += new FOnlineFileStaffs.BytesDownloadedEventHandler(TrackDownloadProgress);
            FOnlineFileStaffs.webdata.onWriteLog -= new TOnWriteLog(LogUserAction);
            FOnlineFileStaffs.webdata.onWriteLog += new TOnWriteLog(LogUserAction);
            ActivationItems.Items.Clear();
            // updateWorker is queued only if it is not queued already.
            if (!HasWorker(updateWorker))
            {
                pendingJobs.Add(new WorkerState(updateWorker, StringTable.sj(137685441)));
            }
            // TopMost is turned off before the modal StartupForm is shown. Any result other than
            // OK closes Conn and, if open, DBRes.conn, then exits the application.
            TopMost = false;
            StartupForm startupForm = new StartupForm();
            if (startupForm.ShowDialog() != DialogResult.OK)
            {
                Conn.Close();
                if (PluginInterface.FormPlugin.DBRes.conn != null && PluginInterface.FormPlugin.DBRes.conn.State == ConnectionState.Open)
                {
                    PluginInterface.FormPlugin.DBRes.conn.Close();
                }
                Application.Exit();
                return;
            }
            // After OK, Conn takes the connection held by DBRes. The window title gets the user's
            // login name, preceded by the dialog's externalKey when that is non-empty, each part
            // added after the same separator fragment.
            Conn = PluginInterface.FormPlugin.DBRes.conn;
            if (startupForm.externalKey == string.Empty)
            {
                Text = Text + StringTable.sj(137659621) + PluginInterface.FormPlugin.UserLoginName;
            }
            else
            {
                Text = Text + StringTable.sj(137659621) + startupForm.externalKey + StringTable.sj(137659621) + PluginInterface.FormPlugin.UserLoginName;
            }
            startupForm.Dispose();
            // With is_OF_DB, the cash registers menu item is made visible with an image from the
            // resource manager. Only the matching permission below enables it.
            if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB)
            {
                cashRegistersMenuItem.Visible = true;
                cashRegistersMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringTable.sj(137685280));
            }
            // Permissions and warehouses are read over a separate inner connection. If connecting
            // fails, the message is shown and the handler returns, leaving every later step
            // undone. Each failed query below closes that connection, ignores any close error and
            // returns the same way.
            Common_Output innerDb = PluginInterface.FormPlugin.ConnectToInnerDB(StringTable.sj(137676840));
            if (!innerDb.is_succeeded)
            {
                MessageBox.Show(this, innerDb.msg);
                return;
            }
            SqlConnection innerConnection = (SqlConnection)innerDb.object_result;
            if (!PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringTable.sj(137685269), StringTable.sj(137685182), CommandType.Text, false, innerConnection, null))
            {
                try
                {
                    innerConnection.Close();
                }
                catch
                {
                }
                return;
            }
            // Which permission query runs depends on whether the first query returned rows. Both
            // queries append the user id to a fixed prefix and fill the same table.
            if (dataSet.Tables[StringTable.sj(137685182)].Rows.Count > 0)
            {
                if (!PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringTable.sj(137685167) + PluginInterface.FormPlugin.UserID.ToString(), StringTable.sj(137685970), CommandType.Text, false, innerConnection, null))
                {
                    try
                    {
                        innerConnection.Close();
                    }
                    catch
                    {
                    }
                    return;
                }
            }
            else if (!PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringTable.sj(137685967) + PluginInterface.FormPlugin.UserID.ToString(), StringTable.sj(137685970), CommandType.Text, false, innerConnection, null))
            {
                try
                {
                    innerConnection.Close();
                }
                catch
                {
                }
                return;
            }
            // Permission names are compared in lower case. pendingCommand takes the name of the
            // first row whose flag column is true, and only while it is still empty, so later
            // flagged rows do not replace it. Some items are enabled by more than one name, for
            // example purchaseOrderSettingsMenuItem and rolesMenuItem, and names not matched here
            // are ignored.
            foreach (DataRow permissionRow in dataSet.Tables[StringTable.sj(137685970)].Rows)
            {
                if (pendingCommand == string.Empty && !PluginInterface.FormPlugin.NULL.Contains(permissionRow[StringTable.sj(137685713)]) && Convert.ToBoolean(permissionRow[StringTable.sj(137685713)]))
                {
                    pendingCommand = permissionRow[StringTable.sj(137685696)].ToString().ToLower();
                }
                string permission = permissionRow[StringTable.sj(137685696)].ToString().ToLower();
                if (permission == StringTable.sj(137685567))
                {
                    managementMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137685547))
                {
                    partnersMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686461))
                {
                    purchaseOrderSettingsMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686421))
                {
                    purchaseOrderSettingsMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686501))
                {
                    userManagementMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686475))
                {
                    userManagementMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686283))
                {
                    posMoveMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686357))
                {
                    stockCountingMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686350))
                {
                    hyamdralMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686392))
                {
                    stockMoveMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686160))
                {
                    dotoodMoveMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686252))
                {
                    solioMoveMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686024))
                {
                    solioReportMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686945))
                {
                    zarlagaMoveMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137685509))
                {
                    productEditorMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686992))
                {
                    productCategoriesMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686833))
                {
                    minusProductReportMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686123))
                {
                    productReportMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686094))
                {
                    allProductReportMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686331))
                {
                    cartMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686802))
                {
                    modulePermissionsMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686315))
                {
                    rolesMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137685631))
                {
                    rolesMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686918))
                {
                    costRefreshMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686183))
                {
                    settingsMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686480))
                {
                    openingBalanceMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686690))
                {
                    zarlagaSummaryMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686211))
                {
                    userActionLogMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686902))
                {
                    productBagsMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137687035))
                {
                    stockMoveHistoryMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137685609))
                {
                    posMachinesMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686862))
                {
                    posMoveButsaaltMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686890))
                {
                    stockMoveButsaaltMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686299))
                {
                    // This permission enables the menu item in either database mode, but shows the
                    // toolbar button only with is_OF_DB.
                    cashRegistersMenuItem.Enabled = true;
                    if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB)
                    {
                        cashRegistersButton.Visible = true;
                        cashRegistersButton.Image = (Image)PluginInterface._static.rm.GetObject(StringTable.sj(137685280));
                    }
                }
                else if (permission == StringTable.sj(137686413))
                {
                    // Each order permission enables both the parent orders menu and its own child
                    // item, so any one of the three enables the parent.
                    ordersMenuItem.Enabled = true;
                    buyOrdersMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686074))
                {
                    ordersMenuItem.Enabled = true;
                    sellOrdersMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686033))
                {
                    ordersMenuItem.Enabled = true;
                    sentOrdersMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686262))
                {
                    offerOrdersMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137685571))
                {
                    journalMenuItem.Enabled = true;
                }
                else if (permission == StringTable.sj(137686660))
                {
                    phoneAppSettingsMenuItem.Enabled = true;
                }
            }
            // This role always gets openingBalanceMenuItem, whatever the permission rows say.
            if (PluginInterface.FormPlugin.UserRole.ToLower() == StringTable.sj(137677581))
            {
                openingBalanceMenuItem.Enabled = true;
            }
            // The inner connection is closed whether or not this query succeeds.
            if (PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringTable.sj(137686756), StringTable.sj(137660828), CommandType.Text, false, innerConnection, null))
            {
                // The connection is closed as soon as the warehouse rows are in dataSet, and the
                // rest of this block works on the in-memory table.
                try
                {
                    innerConnection.Close();
                }
                catch
                {
                }
                // More than one warehouse row sets hasSeveralWarehouses. With exactly one, the
                // duplicate menu item is hidden.
                if (dataSet.Tables[StringTable.sj(137660828)].Rows.Count > 1)
                {
                    hasSeveralWarehouses = true;
                }
                if (!hasSeveralWarehouses)
                {
                    allProductReportMenuItem.Visible = false;
                }
                // The active warehouse is found with a row filter ending in active_warehouse_id.
                // With no match, the kind checks and both menu changes below are skipped.
                DataRow[] warehouseRows = dataSet.Tables[StringTable.sj(137660828)].Select(StringTable.sj(137686595) + PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id.ToString());
                if (warehouseRows.Length != 0)
                {
                    // The kind starts at the default value, and each of three flag columns, when
                    // true, overrides it in turn, so the last true flag wins. For example, with
                    // the second and third flags both true, the kind is the third. A NULL flag
                    // counts as false.
                    string warehouseKind = StringTable.sj(137683383);
                    if (!PluginInterface.FormPlugin.NULL.Contains(warehouseRows[0][StringTable.sj(137683367)]) && Convert.ToBoolean(warehouseRows[0][StringTable.sj(137683367)]))
                    {
                        warehouseKind = StringTable.sj(137683350);
                    }
                    if (!PluginInterface.FormPlugin.NULL.Contains(warehouseRows[0][StringTable.sj(137683352)]) && Convert.ToBoolean(warehouseRows[0][StringTable.sj(137683352)]))
                    {
                        warehouseKind = StringTable.sj(137683445);
                    }
                    if (!PluginInterface.FormPlugin.NULL.Contains(warehouseRows[0][StringTable.sj(137683428)]) && Convert.ToBoolean(warehouseRows[0][StringTable.sj(137683428)]))
                    {
                        warehouseKind = StringTable.sj(137683418);
                    }
                    // journalsMenuItem stays visible only for the default kind.
                    if (warehouseKind != StringTable.sj(137683383))
                    {
                        journalsMenuItem.Visible = false;
                    }
                    // dataSendMenuItem is shown only when the kind is not the one set by the first
                    // flag and the row's send flag is true. Nothing here hides it in other cases.
                    if (warehouseKind != StringTable.sj(137683350) && !PluginInterface.FormPlugin.NULL.Contains(warehouseRows[0][StringTable.sj(137683406)]) && Convert.ToBoolean(warehouseRows[0][StringTable.sj(137683406)]))
                    {
                        dataSendMenuItem.Visible = true;
                    }
                }
            }
            else
            {
                innerConnection.Close();
            }
            // settlementMenuItem depends only on IsEPosConnected, not on the permission rows.
            if (PluginInterface.FormPlugin.DefaultSettings.IsEPosConnected)
            {
                settlementMenuItem.Visible = true;
            }
        }
        else
        {
            // Offline mode hides import, export and journals, and disables the more button, the
            // document editor, photo, price view and print commands. None of the permission or
            // warehouse queries run, so permission-gated menu items keep their design-time state.
            importToolsMenuItem.Visible = false;
            exportToolsMenuItem.Visible = false;
            moreButton.Enabled = false;
            documentEditorMenuItem.Enabled = false;
            documentEditorButton.Enabled = false;
            productPhotoButton.Enabled = false;
            photoPanelButton.Enabled = false;
            priceViewMenuItem.Enabled = false;
            priceViewButton.Enabled = false;
            printInvoiceMenuItem.Enabled = false;
            printCashReceiptMenuItem.Enabled = false;
            journalsMenuItem.Visible = false;
        }
        // ReloadWithAutoLoad runs in both modes. When online, it runs after permissions are set.
        ReloadWithAutoLoad();
        if (!ReadOfflineMode())
        {
            OpenOfflineSalesForm();
            // eJorButton takes the position of the first hidden button among fixedDiscountButton,
            // repeatLastSaleButton and printLastReceiptButton. If all three are visible, it keeps its
            // design-time position. A failed query leaves it hidden.
            if (PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringTable.sj(137683245) + PluginInterface.FormPlugin.UserID.ToString(), StringTable.sj(137683294)) && dataSet.Tables[StringTable.sj(137683294)].Rows.Count > 0)
            {
                if (!fixedDiscountButton.Visible)
                {
                    eJorButton.Left = fixedDiscountButton.Left;
                }
                else if (!repeatLastSaleButton.Visible)
                {
                    eJorButton.Left = repeatLastSaleButton.Left;
                }
                else if (!printLastReceiptButton.Visible)
                {
                    eJorButton.Left = printLastReceiptButton.Left;
                }
                eJorButton.Visible = true;
            }
        }
        // BuildColumns and ClearOrder run after the column visibility and edit rules set above.
        BuildColumns();
        ClearOrder();
        printWithoutVatMenuItem.Visible = false;
        syncVatMenuItem.Enabled = PluginInterface.FormPlugin.DefaultSettings.is_enable_VAT;
        // Orders menu visibility comes from AdsPanel's static flag and is separate from the
        // Enabled state set by the permission rows. sellOrdersMenuItem is also hidden when the
        // company is not a supplier, even if its permission enabled it.
        ordersMenuItem.Visible = AdsPanel.AdsPanel.is_show_zahialga_menu;
        if (!PluginInterface.FormPlugin.com_is_supplier)
        {
            sellOrdersMenuItem.Visible = false;
        }
        // The chat pin panel is created and placed at the top-left of bottomMainPanel in both
        // modes.
        chatPinPanel = new Chat_Staffs.Chat_Pin();
        chatPinPanel.LoadStaffs();
        chatPinPanel.Parent = bottomMainPanel;
        chatPinPanel.Left = 0;
        chatPinPanel.Top = 0;
        // is_start_finished is set and refreshTimer is started only at the very end, so neither
        // happens after any early return or close above.
        AdsPanel.AdsPanel.is_start_finished = true;
        refreshTimer.Start();
    }
}
