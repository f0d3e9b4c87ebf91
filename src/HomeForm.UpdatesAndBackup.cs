/*
 * Holds the home form's handlers for sales-row price edits, fiscal data sending, update downloads,
 * database backup, offline sales and parked ("split") receipts. The update path runs in a fixed
 * order. RunUpdateWorker calls DownloadUpdateManifest, which fills ActivationItems with pending
 * updates. DownloadAndExtractUpdates then fetches and unpacks them and moves the successful ones
 * into appliedUpdates. OnUpdateCompleted resets the byte counters that CountDownloadedBytes
 * advances during downloads. AddSplitTableButton and RestoreSplitTable share splitTables and
 * splitButtons, kept aligned so each button's Tag is its table's index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using PluginInterface;
using FOnlineFileStaffs;
using EBarimt_Staffs;


public sealed partial class HomeForm : PluginInterface.FormPlugin
{
    /// <summary>
    /// Treats e.NewValue as the new unit price and recomputes the focused row from the discount and
    /// quantity stored in it. Example: price 200, discount 30, quantity 3 gives a discount percent
    /// of 15, a net price of 170 and a line total of 510. Values listed in NULL, and a non-numeric
    /// new price, count as 0.
    /// </summary>
    private void RecalculateRowAmounts(object sender, ChangingEventArgs e)
    {
        decimal discount = 0, price = 0, quantity = 0;
        if (!NULL.Contains(e.NewValue) && MiniFunc.isFloat(e.NewValue.ToString())) price = Convert.ToDecimal(e.NewValue);

        DataRow focusedRow = gridView.GetFocusedDataRow();
        if (!NULL.Contains(focusedRow[StringLookup.gk(-737748792)])) discount = Convert.ToDecimal(focusedRow[StringLookup.gk(-737748792)]);
        if (!NULL.Contains(focusedRow[StringLookup.gk(-737748819)])) quantity = Convert.ToDecimal(focusedRow[StringLookup.gk(-737748819)]);

        gridView.SetRowCellValue(gridView.FocusedRowHandle, StringLookup.gk(-737748825), price);
        // A zero price would divide by zero, so the percent is set to 0 instead.
        if (price > 0)
            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringLookup.gk(-737748196), discount / price * 100);
        else
            gridView.SetRowCellValue(gridView.FocusedRowHandle, StringLookup.gk(-737748196), 0);
        gridView.SetRowCellValue(gridView.FocusedRowHandle, StringLookup.gk(-737748187), price - discount);
        gridView.SetRowCellValue(gridView.FocusedRowHandle, StringLookup.gk(-737748175), (price - discount) * quantity);
        // Totals depend on the line total just written, so they are refreshed last.
        RefreshTotals();
    }

    /// <summary>
    /// Runs as a background-worker step that sends the collected fiscal data through
    /// EBarimt_Staffs.Actions.SendData. It reports the outcome both to the log and to the home
    /// message area.
    /// </summary>
    private void SendDataToServer(object sender, DoWorkEventArgs e)
    {
        SendData_Output result = EBarimt_Staffs.Actions.SendData();
        if (!result.success)
        {
            // The log receives the full error text before it is shortened for display.
            WriteLog(StringLookup.gk(-737802610) + result.errorCode.ToString() + StringLookup.gk(-737744688) + result.message, Conn, true);
            // Only the first 30 characters of the message are shown on screen. Shorter messages
            // are kept whole.
            if (result.message.Length > 30) result.message = result.message.Substring(0, 30);
            ShowHomeMessage(StringLookup.gk(-737802610) + result.errorCode.ToString() + StringLookup.gk(-737744688) + result.message, HomeMessageType.Error);
            return;
        }
        ShowHomeMessage(StringLookup.gk(-737802517), HomeMessageType.Success);
        WriteLog(StringLookup.gk(-737802517), Conn, true);
    }

    /// <summary>
    /// Unpacks every entry of the archive, replacing existing files without asking. Only
    /// IOException is caught and reported here; other exceptions reach the caller.
    /// </summary>
    private void ExtractZipArchive(string zipPath, string targetDirectory)
    {
        try
        {
            using (ZipFile zip = ZipFile.Read(zipPath))
            {
                zip.ExtractAll(targetDirectory, ExtractExistingFileAction.OverwriteSilently);
            }
        }
        catch (IOException ex)
        {
            ShowHomeMessage(StringLookup.gk(-737803976) + ex.Message, HomeMessageType.Error);
            LogToInnerDb(StringLookup.gk(-737803976) + ex.Message);
        }
    }

    /// <summary>
    /// Called per download progress event. It accumulates bytes for the current file in bytesDone.
    /// Once a chunk would push past args.total, the count is treated as a finished file and a new
    /// one begins.
    /// </summary>
    private void CountDownloadedBytes(ByteArgs args)
    {
        bytesTotal = args.total;
        if (bytesDone + args.downloaded <= bytesTotal)
        {
            bytesDone += args.downloaded;
            return;
        }
        // Example: with total 1000 and bytesDone 900, a chunk of 200 gives 1100 > 1000. That adds
        // 900 to completedBytes, resets bytesDone to 0 and increments fileCount. The 200 from that
        // chunk is not added to either counter.
        completedBytes += bytesDone;
        bytesDone = 0;
        fileCount++;
    }

    /// <summary>
    /// Rebuilds ActivationItems from the remote manifest. It skips any entry already in
    /// appliedUpdates and, when a history file exists, any entry numbered at or below the last
    /// recorded update.
    /// </summary>
    private void DownloadUpdateManifest()
    {
        string manifestPath = Application.StartupPath + StringLookup.gk(-737759654);
        string updateDirectory = Application.StartupPath + StringLookup.gk(-737759698);
        if (File.Exists(manifestPath))
        {
            try { File.Delete(manifestPath); }
            catch { }
        }

        // The update directory is removed only when appliedUpdates is empty, so files unpacked
        // earlier in this session are kept.
        if (Directory.Exists(updateDirectory) && appliedUpdates.Count == 0)
        {
            DirectoryInfo directory = new DirectoryInfo(updateDirectory);
            try
            {
                directory.Delete(true);
            }
            catch (IOException ex)
            {
                MessageBox.Show(this, StringLookup.gk(-737761622) + ex.Message, StringLookup.gk(-737763009));
                LogToInnerDb(StringLookup.gk(-737803857) + ex.Message);
                return;
            }
        }

        // The list is cleared before the connectivity check, so with no connection it stays empty.
        ActivationItems.Items.Clear();
        if (!CheckForInternetConnection()) return;

        string url = DefaultSettings.UpdateURL;
        // Ensures a trailing separator so the file name can be appended to the base address.
        if (url.Length > 0 && url[url.Length - 1] != '/') url += StringLookup.gk(-737761842);
        bool downloaded = webdata.downloadFromWeb(url, StringLookup.gk(-737762911), manifestPath, false);
        // If the first download fails and the address contains the given substring, it is replaced
        // and the download is tried exactly once more. The same fallback is used per update file.
        if (!downloaded && url.Contains(StringLookup.gk(-737761850)))
        {
            url = url.Replace(StringLookup.gk(-737761850), StringLookup.gk(-737761838));
            downloaded = webdata.downloadFromWeb(url, StringLookup.gk(-737762911), manifestPath, false);
        }
        if (!downloaded) return;

        DataSet manifest = new DataSet();
        try
        {
            // The manifest comes from the network, so DTD processing is prohibited and no external
            // resolver is used while parsing.
            XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(manifestPath, readerSettings))
            {
                manifest.ReadXml(reader, XmlReadMode.Auto);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, StringLookup.gk(-737762890) + ex.Message, StringLookup.gk(-737763009));
            LogToInnerDb(StringLookup.gk(-737762890) + ex.Message);
            return;
        }

        string historyPath = Application.StartupPath + StringLookup.gk(-737763273);
        string updatesTableName = StringLookup.gk(-737759682);
        string numberColumn = StringLookup.gk(-737763120);
        string flagColumn = StringLookup.gk(-737763082);
        DataTable updatesTable = manifest.Tables[updatesTableName];

        if (File.Exists(historyPath))
        {
            DataSet history = new DataSet();
            try
            {
                history.ReadXml(historyPath, XmlReadMode.Auto);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, StringLookup.gk(-737763245) + ex.Message, StringLookup.gk(-737763009));
                LogToInnerDb(StringLookup.gk(-737763245) + ex.Message);
                return;
            }

            // The last row of the first history table gives the highest update number already
            // installed. Manifest rows must be numbered above it.
            last_successfull_update_no = history.Tables[0].Rows[history.Tables[0].Rows.Count - 1][numberColumn].ToString();
            foreach (DataRow row in updatesTable.Rows)
            {
                int updateNo = -1;
                // Rows whose number is not an integer are skipped rather than aborting the whole
                // list.
                try
                {
                    updateNo = Convert.ToInt32(row[numberColumn]);
                }
                catch
                {
                    continue;
                }
                if (Convert.ToInt32(last_successfull_update_no) >= updateNo) continue;

                bool alreadyApplied = false;
                foreach (ActivationRecord applied in appliedUpdates)
                {
                    if (applied.io() == updateNo)
                    {
                        alreadyApplied = true;
                        break;
                    }
                }
                if (alreadyApplied) continue;

                ActivationRecord record = new ActivationRecord();
                record.io(Convert.ToInt32(row[numberColumn]));
                record.io(row[StringLookup.gk(-737763093)].ToString().Trim());
                record.ip(row[StringLookup.gk(-737759667)].ToString().Trim());
                record.iq(row[StringLookup.gk(-737763075)].ToString().Trim());
                // The optional flag column is read only when the manifest has it and the row's
                // value is not in NULL.
                if (updatesTable.Columns.Contains(flagColumn) && !NULL.Contains(row[flagColumn]))
                    record.ip(Convert.ToInt32(row[flagColumn]));
                ActivationItems.Items.Add(record);
            }
        }
        else
        {
            // With no history file, the number filter is skipped, so every manifest row not
            // already applied is offered. The match here compares trimmed text instead of
            // integers.
            foreach (DataRow row in updatesTable.Rows)
            {
                bool alreadyApplied = false;
                foreach (ActivationRecord applied in appliedUpdates)
                {
                    if (applied.io().ToString() == row[numberColumn].ToString().Trim())
                    {
                        alreadyApplied = true;
                        break;
                    }
                }
                if (alreadyApplied) continue;

                ActivationRecord record = new ActivationRecord();
                record.io(Convert.ToInt32(row[numberColumn]));
                record.io(row[StringLookup.gk(-737763093)].ToString().Trim());
                record.ip(row[StringLookup.gk(-737759667)].ToString().Trim());
                record.iq(row[StringLookup.gk(-737763075)].ToString().Trim());
                if (updatesTable.Columns.Contains(flagColumn) && !NULL.Contains(row[flagColumn]))
                    record.ip(Convert.ToInt32(row[flagColumn]));
                ActivationItems.Items.Add(record);
            }
        }

        // A manifest that produced nothing to do, with nothing pending, is deleted so it is not
        // left behind.
        if (ActivationItems.Items.Count == 0 && appliedUpdates.Count == 0 && File.Exists(manifestPath))
        {
            try { File.Delete(manifestPath); }
            catch { }
        }
    }

    /// <summary>
    /// Downloads and unpacks each entry in ActivationItems, then writes a list covering the earlier
    /// applied updates plus the newly unpacked ones. Failed downloads go into failedUpdates, so
    /// they are left out of that list and of appliedUpdates. A later manifest check can therefore
    /// offer them again.
    /// </summary>
    private void DownloadAndExtractUpdates()
    {
        // Sorting uses the records' own default comparison and sets the order in which updates are
        // downloaded and listed.
        ActivationItems.Items.Sort();
        StringBuilder updateList = new StringBuilder(StringLookup.gk(-737761947));
        string updateDirectory = Application.StartupPath + StringLookup.gk(-737759698);

        // Updates applied earlier in the session are written first, so the list stays complete
        // across repeated runs.
        foreach (ActivationRecord applied in appliedUpdates)
        {
            updateList.Append(StringLookup.gk(-737762249));
            updateList.Append(StringLookup.gk(-737762233) + applied.io().ToString() + StringLookup.gk(-737762224));
            updateList.Append(StringLookup.gk(-737762193) + applied.xq() + StringLookup.gk(-737762189));
            updateList.Append(StringLookup.gk(-737762151) + applied.ip() + StringLookup.gk(-737762136));
            updateList.Append(StringLookup.gk(-737762115) + applied.iq() + StringLookup.gk(-737762104));
            updateList.Append(StringLookup.gk(-737762087) + applied.xr().ToString() + StringLookup.gk(-737762090));
            updateList.Append(StringLookup.gk(-737762055));
        }

        List<ActivationRecord> failedUpdates = new List<ActivationRecord>();
        foreach (ActivationRecord update in ActivationItems.Items)
        {
            string url = DefaultSettings.UpdateURL;
            if (url.Length > 0 && url[url.Length - 1] != '/') url += StringLookup.gk(-737761842);
            bool downloaded = webdata.downloadFromWeb(url, update.ip(), updateDirectory + update.ip(), false);
            if (!downloaded && url.Contains(StringLookup.gk(-737761850)))
            {
                url = url.Replace(StringLookup.gk(-737761850), StringLookup.gk(-737761838));
                downloaded = webdata.downloadFromWeb(url, update.ip(), updateDirectory + update.ip(), false);
            }
            if (!downloaded)
            {
                failedUpdates.Add(update);
                continue;
            }

            // The extraction folder is named after the file name minus its last four characters.
            // For example, "pack.zip" becomes "pack" plus the suffix.
            string extractDirectory = updateDirectory + update.ip().Substring(0, update.ip().Length - 4) + StringLookup.gk(-737762276);
            if (!Directory.Exists(extractDirectory)) Directory.CreateDirectory(extractDirectory);
            string archivePath = updateDirectory + StringLookup.gk(-737762276) + update.ip();
            ExtractZipArchive(archivePath, extractDirectory);
            Thread.Sleep(100);
            File.Delete(archivePath);

            updateList.Append(StringLookup.gk(-737762249));
            updateList.Append(StringLookup.gk(-737762233) + update.io().ToString() + StringLookup.gk(-737762224));
            updateList.Append(StringLookup.gk(-737762193) + update.xq() + StringLookup.gk(-737762189));
            updateList.Append(StringLookup.gk(-737762151) + update.ip() + StringLookup.gk(-737762136));
            updateList.Append(StringLookup.gk(-737762115) + update.iq() + StringLookup.gk(-737762104));
            updateList.Append(StringLookup.gk(-737762087) + update.xr().ToString() + StringLookup.gk(-737762090));
            updateList.Append(StringLookup.gk(-737762055));

            // If the unpacked update contains this file, it is copied into the application folder,
            // overwriting any existing copy. A copy failure is shown but does not stop the loop.
            string bundledFile = extractDirectory + StringLookup.gk(-737761528);
            if (File.Exists(bundledFile))
            {
                try
                {
                    File.Copy(bundledFile, Application.StartupPath + StringLookup.gk(-737764717), true);
                }
                catch (IOException ex)
                {
                    ShowHomeMessage(StringLookup.gk(-737761519) + ex.Message, HomeMessageType.Error, Color.Red, false, null);
                }
                Thread.Sleep(100);
            }
        }

        updateList.Append(StringLookup.gk(-737761336));
        try
        {
            // If the list cannot be written, the method returns before any update is added to
            // appliedUpdates.
            File.WriteAllText(updateDirectory + StringLookup.gk(-737761318), updateList.ToString());
        }
        catch
        {
            ShowHomeMessage(StringLookup.gk(-737804238), HomeMessageType.Error);
            return;
        }

        // Fresh copies of the successful records are added to appliedUpdates, since
        // ActivationItems is cleared on the next manifest check.
        foreach (ActivationRecord update in ActivationItems.Items)
        {
            if (failedUpdates.Contains(update)) continue;
            ActivationRecord applied = new ActivationRecord();
            applied.io(update.io());
            applied.io(update.xq());
            applied.ip(update.ip());
            applied.iq(update.iq());
            applied.ip(update.xr());
            appliedUpdates.Add(applied);
        }
    }

    /// <summary>
    /// Background-worker entry point for the update check. It returns without doing anything while
    /// a dialog is marked open or while the ads panel's picture worker is busy.
    /// </summary>
    private void RunUpdateWorker(object sender, DoWorkEventArgs e)
    {
        if (isDialogOpen) return;
        if (adsPanel != null && adsPanel.bw_ReclamPic != null && adsPanel.bw_ReclamPic.IsBusy) return;

        hasUpdateRun = true;
        // isDialogOpen also blocks the backup worker. The finally block clears it even if the
        // update steps throw.
        isDialogOpen = true;
        try
        {
            DownloadUpdateManifest();
            if (ActivationItems.Items.Count > 0)
            {
                // If any pending record's xr() value equals 1, the ReclaimForm dialog is shown
                // instead of downloading anything in this run.
                bool needsReclaim = false;
                foreach (ActivationRecord update in ActivationItems.Items)
                {
                    if (!NULL.Contains(update.xr()) && Convert.ToInt32(update.xr()) == 1)
                    {
                        needsReclaim = true;
                        break;
                    }
                }
                if (needsReclaim)
                {
                    ReclaimForm reclaimForm = new ReclaimForm { gp = true, Conn = Conn };
                    reclaimForm.ShowDialog();
                    reclaimForm.Dispose();
                }
                else
                {
                    DownloadAndExtractUpdates();
                }
            }
        }
        finally
        {
            isDialogOpen = false;
        }
    }

    /// <summary>
    /// Shows the success message only when updates were pending and the given file exists. It then
    /// zeroes the four download counters so the next run starts its progress from scratch.
    /// </summary>
    private void OnUpdateCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (ActivationItems.Items.Count > 0 && File.Exists(Application.StartupPath + StringLookup.gk(-737759738)))
            ShowHomeMessage(StringLookup.gk(-737804055), HomeMessageType.Success);
        completedBytes = 0;
        bytesTotal = 0;
        fileCount = 0;
        bytesDone = 0;
    }

    /// <summary>
    /// Skipped while the update dialog flag is set, or when the connection's data source matches
    /// none of the three given values. Otherwise it prunes old backups and issues a backup command.
    /// Conn must already be open for ExecuteNonQuery to run.
    /// </summary>
    private void BackupDatabaseAndPruneFiles(object sender, DoWorkEventArgs e)
    {
        if (isDialogOpen) return;
        if (Conn.DataSource != StringLookup.gk(-737766363) && !Conn.DataSource.Contains(StringLookup.gk(-737803412)) && !Conn.DataSource.Contains(StringLookup.gk(-737803417))) return;

        string appDirectory = Path.GetDirectoryName(Application.ExecutablePath);
        DirectoryInfo backupDirectory = new DirectoryInfo(appDirectory + StringLookup.gk(-737747929));
        FileInfo[] backupFiles = backupDirectory.GetFiles(StringLookup.gk(-737803405), SearchOption.TopDirectoryOnly);

        string pathColumn = StringLookup.gk(-737803365);
        string createdColumn = StringLookup.gk(-737803352);
        DataTable fileTable = new DataTable(StringLookup.gk(-737803377));
        fileTable.Columns.Add(pathColumn, typeof(string));
        fileTable.Columns.Add(createdColumn, typeof(DateTime));
        foreach (FileInfo file in backupFiles)
            fileTable.Rows.Add(file.FullName, file.CreationTime);

        // Sorting by creation time puts the oldest files first, so they are deleted while more
        // than 10 remain. For example, 13 files lose the 3 oldest.
        DataView fileView = new DataView(fileTable);
        fileView.Sort = createdColumn;
        foreach (DataRowView rowView in fileView)
        {
            if (fileView.Table.Rows.Count > 10)
            {
                try
                {
                    File.Delete(rowView.Row[pathColumn].ToString());
                    // The row is removed only after a successful delete. A file that cannot be
                    // deleted keeps its row, so the count stays unchanged.
                    fileTable.Rows.Remove(rowView.Row);
                }
                catch { }
            }
        }
        fileView.Dispose();
        fileTable.Dispose();

        SqlCommand backupCommand = new SqlCommand(StringLookup.gk(-737803334) + Conn.Database + StringLookup.gk(-737803325) + appDirectory + StringLookup.gk(-737803305) + string.Format(StringLookup.gk(-737803289), DateTime.Now) + StringLookup.gk(-737803764) + Conn.Database + StringLookup.gk(-737803717), Conn);
        try
        {
            backupCommand.ExecuteNonQuery();
        }
        catch (SqlException ex)
        {
            // A failed backup is logged to the inner database and not shown to the user.
            LogToInnerDb(StringLookup.gk(-737803652) + ex.Message);
        }
    }

    public bool GetOfflineMode()
    {
        return isOfflineMode;
    }

    public void SetOfflineMode(bool value)
    {
        isOfflineMode = value;
    }

    /// <summary>
    /// Opens the offline-sales form only when the application folder contains a file matching the
    /// pattern. The form gets a copy of the product table, so its edits do not change this form's
    /// dataSet.
    /// </summary>
    private void OpenOfflineSalesForm()
    {
        DirectoryInfo appDirectory = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath));
        if (appDirectory.GetFiles(StringLookup.gk(-737803599)).Length == 0) return;

        FInform.FInform informForm = new FInform.FInform();
        informForm.Is_In_Offline_Mode = GetOfflineMode();
        DataTable products = dataSet.Tables[ProductTableName].Copy();
        informForm.ds.Tables.Add(products);
        // Both grids share the same copied table and differ only in their filter strings.
        informForm.gcGridByProduct.DataSource = informForm.ds.Tables[ProductTableName];
        informForm.gvGridByProduct.ActiveFilterString = StringLookup.gk(-737741935);
        informForm.gcGridZahialah.DataSource = informForm.ds.Tables[ProductTableName];
        informForm.gvGridZahialah.ActiveFilterString = StringLookup.gk(-737741918);
        informForm.Conn = Conn;
        informForm.IsStartByOfflineSales = true;
        informForm.ShowDialog();
        // Stock data is reloaded only when the form reports that products changed.
        if (informForm.refresh_parent_product_uld)
            ShowLoading(new FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.gk(-737741330));
        informForm.Dispose();
    }

    /// <summary>
    /// Parks the current receipt rows in splitTables, clears the document, and adds a button that
    /// restores them. At most 5 receipts can be parked.
    /// </summary>
    private void AddSplitTableButton(object sender, EventArgs e)
    {
        if (itemsTable.Rows.Count == 0)
        {
            MessageBox.Show(this, StringLookup.gk(-737803558));
            return;
        }

        int maxTables = 5;
        if (splitTables.Tables.Count >= maxTables)
        {
            MessageBox.Show(maxTables.ToString() + StringLookup.gk(-737796769));
            return;
        }

        DataTable savedTable = itemsTable.Copy();
        ResetDocument();
        splitTables.Tables.Add(savedTable);
        // A new button is created only when there are more parked tables than buttons, which keeps
        // one button per table.
        if (splitTables.Tables.Count <= splitButtons.Count) return;

        decimal total = 0;
        foreach (DataRow row in savedTable.Rows)
        {
            if (!NULL.Contains(row[StringLookup.gk(-737748175)])) total += Convert.ToDecimal(row[StringLookup.gk(-737748175)]);
        }

        SimpleButton button = new SimpleButton();
        button.Width = 25;
        button.Height = 23;
        button.ButtonStyle = BorderStyles.Flat;
        button.Appearance.BackColor = Color.Transparent;
        button.Appearance.BackColor2 = Color.Transparent;
        button.Appearance.BorderColor = Color.Transparent;
        button.Image = (Image)_static.rm.GetObject(StringLookup.gk(-737796682));
        button.Click += RestoreSplitTable;
        button.Text = string.Empty;
        button.ToolTip = StringLookup.gk(-737796667) + string.Format(StringLookup.gk(-737796652), total);
        button.Parent = buttonPanel2;
        button.Top = 5;
        button.Tag = splitButtons.Count;
        // Buttons step left from addButton by 26 pixels each (23 wide plus a 3 gap). The first
        // sits 26 to its left and the second 52.
        button.Left = addButton.Left - ((splitButtons.Count + 1) * 23 + (splitButtons.Count + 1) * 3);
        splitButtons.Add(button);
    }

    /// <summary>
    /// Restores a parked receipt only into an empty document. It copies each row by itemsTable's
    /// column names, so the parked table must still have all of those columns.
    /// </summary>
    private void RestoreSplitTable(object sender, EventArgs e)
    {
        if (itemsTable.Rows.Count > 0)
        {
            MessageBox.Show(this, StringLookup.gk(-737796637));
            return;
        }

        SimpleButton button = sender as SimpleButton;
        DataTable savedTable = splitTables.Tables[Convert.ToInt32(button.Tag)];
        foreach (DataRow savedRow in savedTable.Rows)
        {
            DataRow newRow = itemsTable.NewRow();
            foreach (DataColumn column in itemsTable.Columns)
                newRow[column.ColumnName] = savedRow[column.ColumnName];
            itemsTable.Rows.Add(newRow);
        }
        RefreshTotals();

        splitButtons.Remove(button);
        button.Dispose();
        splitTables.Tables.Remove(savedTable);
        savedTable.Dispose();

        // After a removal, the remaining buttons are re-tagged and repositioned so each Tag again
        // matches its table index. For example, with 0, 1 and 2 parked, restoring 1 turns the old
        // button 2 into Tag 1 at addButton.Left minus 52.
        for (int i = 0; i < splitButtons.Count; i++)
        {
            splitButtons[i].Tag = i;
            splitButtons[i].Left = addButton.Left - ((i + 1) * 23 + (i + 1) * 3);
        }
    }

    /// <summary>
    /// Linear, case-sensitive search of firedJobKeys. It returns false when the list is empty.
    /// </summary>
    private bool IsJobKeyFired(string key)
    {
        for (int i = 0; i < firedJobKeys.Count; i++)
        {
            if (firedJobKeys[i] == key) return true;
        }
        return false;
    }
}
