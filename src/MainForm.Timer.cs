/*
 * Keeps a local batch table in step with rows from a stored procedure, runs periodic checks that
 * queue background jobs, and opens one screen for a pending command. SyncBatchTable opens
 * sqlConnection the first time it is needed and keeps it on the form for later calls. It then
 * merges the query result into the batch table in dataSet. OnTick advances tick counters, applies
 * a loaded background image once, and adds WorkerState entries to pendingJobs. DispatchJobs works
 * through pendingJobs from the head, one worker at a time. The state these methods share is
 * pendingJobs, the tick counters, lastVatRun and commandDispatched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using PluginInterface;
using System.Data.SqlClient;
using DevExpress.XtraGrid.Columns;
using System.Data;
using AdsPanel;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using System.Data.Sql;
using DevExpress.XtraReports.UI;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout;
namespace RENVERA;




#region Объявление плагина


//-------------------------------------------------------------------------------------------------------------

public sealed partial class MainForm : FormPlugin
{
    /// <summary>
    /// Merges the stored-procedure rows for tableName into the local batch table. A remote row that
    /// matches local rows lowers their quantity by its change quantity; a remote row with no match
    /// becomes a new local row. Errors are returned in the result with is_succeeded false, never
    /// thrown.
    /// </summary>
    private Common_Output SyncBatchTable(string tableName)
    {
        Common_Output result = new Common_Output();
        result.is_succeeded = true;
        result.msg = string.Empty;


        // With no local batch table there is nothing to merge into, so the method returns success
        // without opening a connection or running the query.
        if (this.dataSet.Tables.IndexOf(this.batchTableName) < 0)
        {
            return result;
        }

        // The connection is created only once and stored in sqlConnection. If connecting fails,
        // the connect message is passed back and no query runs.
        if(this.sqlConnection == null)
        {
            Common_Output connectResult = FormPlugin.ConnectToInnerDB(StringTable.Get(137640329));

            if(!connectResult.is_succeeded)
            {
                result.is_succeeded = false;
                result.msg = connectResult.msg;

                return result;
            }

            this.sqlConnection = (SqlConnection)connectResult.object_result;
        }


        SqlDataAdapter adapter = new SqlDataAdapter(StringTable.Get(137640238), this.sqlConnection);

        // The timeout is in seconds, so the procedure may run for up to ten minutes before Fill
        // throws.
        adapter.SelectCommand.CommandTimeout = 600;
        adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
        adapter.SelectCommand.Parameters.Add(StringTable.Get(137684425), System.Data.SqlDbType.NVarChar, 50).Value = tableName;

        DataSet resultSet = new DataSet();

        try
        {
            adapter.Fill(resultSet, StringTable.Get(137660828));
        }
        catch (Exception ex)
        {
            // The adapter is released on both the failure path and the success path. On failure
            // the message joins tableName, a fixed text and the exception message.
            adapter.SelectCommand.Parameters.Clear();
            adapter.Dispose();
            result.is_succeeded = false;
            result.msg = tableName + StringTable.Get(137640200) + ex.Message;

            return result;
        }

        adapter.SelectCommand.Parameters.Clear();
        adapter.Dispose();
        

        //----------------------------------------------------------------


        List<string> keys = new List<string>();

        // Collects the distinct key values in the order they are first seen, so each key group is
        // merged only once. An empty result gives no keys, and the method returns success without
        // changing anything.
        foreach(DataRow row in resultSet.Tables[StringTable.Get(137660828)].Rows)
        {
            if(! keys.Contains(row[StringTable.Get(137674950)].ToString()))
            {
                keys.Add(row[StringTable.Get(137674950)].ToString());
            }
        }

        DataRow[] localRows;
        object groupValue;
        bool found;
        decimal changeQty, remotePrice, localPrice, localQty;

        foreach (string key in keys)
        {
            DataRow[] remoteRows = resultSet.Tables[StringTable.Get(137660828)].Select(StringTable.Get(137676044) + EscapeEqualOperator(key) + StringTable.Get(137678247));
            // localRows is taken once per key, before any inserts. A row added below for this key
            // is not in it, so a later remote row with the same key cannot match that new row and
            // adds a row of its own.
            localRows = this.dataSet.Tables[this.batchTableName].Select(StringTable.Get(137676044) + EscapeEqualOperator(key) + StringTable.Get(137678247));
            // The group value comes from the first remote row of the key. It is later written to
            // every local row that already existed for that key.
            groupValue = remoteRows[0][StringTable.Get(137676114)];

            foreach (DataRow remoteRow in remoteRows)
            {
                
                // A value that NULL.Contains reports as empty counts as zero. This applies to the
                // price and the change quantity here, and to the local price and quantity below.
                remotePrice = 0;
                if (!NULL.Contains(remoteRow[StringTable.Get(137674786)]))
                {
                    remotePrice = Convert.ToDecimal(remoteRow[StringTable.Get(137674786)]);
                }

                changeQty = 0;
                if (!NULL.Contains(remoteRow[StringTable.Get(137675009)]))
                {
                    changeQty = Convert.ToDecimal(remoteRow[StringTable.Get(137675009)]);
                }

                found = false;

                foreach (DataRow localRow in localRows)
                {
                    localPrice = 0;
                    if (!NULL.Contains(localRow[StringTable.Get(137674786)]))
                    {
                        localPrice = Convert.ToDecimal(localRow[StringTable.Get(137674786)]);
                    }

                    localQty = 0;
                    if (!NULL.Contains(localRow[StringTable.Get(137676096)]))
                    {
                        localQty = Convert.ToDecimal(localRow[StringTable.Get(137676096)]);
                    }

                    // Rows match when one column agrees after trimming and the prices agree after
                    // rounding to two decimals. For example, 10.004 and 10.001 both round to 10.00
                    // and match. Every matching local row is reduced, not only the first: with
                    // localQty 5 and changeQty 2 each such row becomes 3.
                    if (remoteRow[StringTable.Get(137674806)].ToString().Trim() == localRow[StringTable.Get(137674806)].ToString().Trim() 
                        && Math.Round(remotePrice, 2) == Math.Round(localPrice, 2))
                    {
                        localRow[StringTable.Get(137676096)] = localQty - changeQty;

                        found = true;
                    }
                }

                // No local row matched, so a new row is added with the negated change. For
                // example, a changeQty of 2 is stored as -2.
                if (!found)
                {
                    DataRow newRow = this.dataSet.Tables[this.batchTableName].NewRow();

                    // The first column is filled from a remote column with a different name. The
                    // other columns are copied under the same name.
                    newRow[StringTable.Get(137661738)] = remoteRow[StringTable.Get(137640073)];
                    newRow[StringTable.Get(137674950)] = remoteRow[StringTable.Get(137674950)];
                    newRow[StringTable.Get(137674806)] = remoteRow[StringTable.Get(137674806)];
                    newRow[StringTable.Get(137674786)] = remoteRow[StringTable.Get(137674786)];
                    newRow[StringTable.Get(137660485)] = remoteRow[StringTable.Get(137660485)];
                    newRow[StringTable.Get(137676096)] = -1 * changeQty;
                    newRow[StringTable.Get(137676114)] = groupValue;

                    this.dataSet.Tables[this.batchTableName].Rows.Add(newRow);
                }
            }

            // These are only the rows that existed before this key was merged. Rows inserted above
            // already received groupValue.
            foreach (DataRow row in localRows)
            {
                row[StringTable.Get(137676114)] = groupValue;
            }
        }

        return result;
    }

    /// <summary>
    /// Each call advances all four counters before any check runs. The periodic checks below test a
    /// counter against a multiple, so how often they fire depends on how often OnTick is called.
    /// </summary>
    private void OnTick(object sender, EventArgs e)
    {
        this.backupTicks++;
        this.pollTicks++;
        this.updateTicks++;
        this.heartbeatTicks++;

        //========================================================================

        if (! ReadOfflineMode() && !this.backgroundImageApplied && AdsPanel.AdsPanel.is_Img_Main_Back_Loaded && AdsPanel.AdsPanel.img_Main_Back != null)
        {
            // The flag is set first so the image is applied only once. The grid gets a clone, then
            // the shared original is disposed and cleared, so the grid keeps its own copy.
            this.backgroundImageApplied = true;

            this.gridControl.BackgroundImage = (Image)AdsPanel.AdsPanel.img_Main_Back.Clone();

            AdsPanel.AdsPanel.img_Main_Back.Dispose();
            AdsPanel.AdsPanel.img_Main_Back = null;
        }


        //========================================================================
        
        if( ! ReadOfflineMode())
        {

            // Fires every 10800 ticks (3 * 3600). The job is queued only when HasWorker reports
            // false for backupWorker.
            if(this.backupTicks % (3600 * 3) == 0)
            {
                // The counter is reset only when the check is reached. In offline mode the counter
                // keeps growing, and the next match is the next multiple of 10800.
                this.backupTicks = 0;

                if (!this.HasWorker(this.backupWorker))
                {
                    this.pendingJobs.Add(new WorkerState(this.backupWorker, StringTable.Get(137640164)));
                }
            }
        }


        //========================================================================
        //И-Баримтад репорт илгээх.

        if(DefaultSettings.is_enable_VAT)
        {
            // auto_sync_VAT_time is read as minutes after midnight and split into an hour and a
            // minute. For example, 870 gives hour 870/60 = 14 and minute 870 % 60 = 30, so the
            // check fires at 14:30.
            int hour = Convert.ToInt32(Math.Floor(Convert.ToDecimal(DefaultSettings.auto_sync_VAT_time / 60)));
            int minute = DefaultSettings.auto_sync_VAT_time % 60;

            if (DateTime.Now.Hour == hour && DateTime.Now.Minute == minute)
            {
                // True when there was no earlier run, or when the last run was on another day or
                // at another hour:minute. The timer fires several times within the target minute,
                // but the job is queued only once.
                if (NULL.Contains(this.lastVatRun) || !(NULL.Contains(this.lastVatRun) || (
                    Convert.ToDateTime(this.lastVatRun).Date == DateTime.Today && Convert.ToDateTime(this.lastVatRun).Hour == hour && Convert.ToDateTime(this.lastVatRun).Minute == minute)))
                {
                    // The job is queued only if vatSendWorker is neither running nor already
                    // waiting in the queue.
                    if (!this.vatSendWorker.IsBusy && !this.HasWorker(this.vatSendWorker))
                    {
                        // If CheckIfOrionDisabledVAT returns true, VAT sending is switched off in
                        // the saved settings, a warning is shown and logged, and no job is queued.
                        // Because is_enable_VAT is now false, later ticks skip this whole block.
                        if (base.CheckIfOrionDisabledVAT())
                        {
                            DefaultSettings.is_enable_VAT = false;
                            DefaultSettings.CreateOrSaveParamsFile();

                            this.ShowHomeMessage(StringTable.Get(137640135), HomeMessageType.Warning);
                            LogWithInnerConnection(StringTable.Get(137640135));
                        }
                        else
                        {
                            // lastVatRun is set before queueing, so the other ticks within the
                            // same minute fail the check above.
                            this.lastVatRun = DateTime.Now;
                            pendingJobs.Add(new WorkerState(this.vatSendWorker, StringTable.Get(137640932)));
                        }
                    }
                }
            }
        }



        //========================================================================


        if(! ReadOfflineMode())
        {

            // update_interval is multiplied by 60 ticks. For example, an interval of 5 fires every
            // 300 ticks. It must be nonzero, because the tick count is taken modulo this product.
            if (this.updateTicks % (FormPlugin.DefaultSettings.update_interval * 60) == 0)
            {
                this.updateTicks = 0;

                if (!this.HasWorker(this.updateWorker))
                {
                    this.pendingJobs.Add(new WorkerState(this.updateWorker, StringTable.Get(137640761)));
                }
            }
        }

        //========================================================================

        if (! this.commandDispatched)
        {
            // The flag is set before the command is handled, so pendingCommand is acted on only on
            // the first tick. It is not run again on later ticks, even if the opener throws.
            this.commandDispatched = true;

            // pendingCommand is compared with fixed strings, and each match opens one screen with
            // a null sender and null arguments. A null or unknown command does nothing. Two
            // different strings both lead to OpenUserManagement.
            string command = this.pendingCommand;

            if (command == StringTable.Get(137685567))
            {
                this.OpenManagement(null, null);
            }
            else if (command == StringTable.Get(137685547))
            {
                this.OpenPartners(null, null);
            }
            else if (command == StringTable.Get(137686461))
            {
                this.OpenPurchaseOrderSettings(null, null);
            }
            else if (command == StringTable.Get(137686501) || command == StringTable.Get(137686475))
            {
                this.OpenUserManagement(null, null);
            }
            else if (command == StringTable.Get(137686315))
            {
                this.OpenRoleManagement(null, null);
            }
            else if (command == StringTable.Get(137686802))
            {
                this.OpenModulePermissions(null, null);
            }
            else if (command == StringTable.Get(137686283))
            {
                this.OpenPosMove(null, null);
            }
            else if (command == StringTable.Get(137686357))
            {
                this.OpenStockCounting(null, null);
            }
            else if (command == StringTable.Get(137686350))
            {
                this.OpenHyamdral(null, null);
            }
            else if (command == StringTable.Get(137686392))
            {
                this.OpenStockMove(null, null);
            }
            else if (command == StringTable.Get(137686160))
            {
                this.OpenDotoodMove(null, null);
            }
            else if (command == StringTable.Get(137686945))
            {
                this.OpenZarlagaMove(null, null);
            }
            else if (command == StringTable.Get(137686252))
            {
                this.OpenSolioMove(null, null);
            }
            else if (command == StringTable.Get(137686024))
            {
                this.OpenSolioReport(null, null);
            }
            else if (command == StringTable.Get(137685509))
            {
                this.OpenProductEditor(null, null);
            }
            else if (command == StringTable.Get(137686992))
            {
                this.OpenProductCategories(null, null);
            }
            else if (command == StringTable.Get(137686833))
            {
                this.OpenMinusProductReport(null, null);
            }
            else if (command == StringTable.Get(137686123))
            {
                this.OpenProductReport(null, null);
            }
            else if (command == StringTable.Get(137686094))
            {
                this.OpenAllProductReport(null, null);
            }
            else if (command == StringTable.Get(137686331))
            {
                this.OpenCart(null, null);
            }
            else if (command == StringTable.Get(137686918))
            {
                this.OpenCostRefresh(null, null);
            }
            else if (command == StringTable.Get(137686183))
            {
                this.OpenWarehouseSetup(null, null);
            }
            else if (command == StringTable.Get(137686480))
            {
                this.OpenOpeningBalance(null, null);
            }
            else if (command == StringTable.Get(137686690))
            {
                this.OpenZarlagaSummary(null, null);
            }
            else if (command == StringTable.Get(137686211))
            {
                this.OpenUserActionLog(null, null);
            }
            else if (command == StringTable.Get(137686902))
            {
                this.OpenProductBags(null, null);
            }
            else if (command == StringTable.Get(137687035))
            {
                this.OpenStockMoveHistory(null, null);
            }
            else if (command == StringTable.Get(137685609))
            {
                this.OpenPosMachines(null, null);
            }
            else if (command == StringTable.Get(137686862))
            {
                this.OpenPosMoveButsaalt(null, null);
            }
            else if (command == StringTable.Get(137686890))
            {
                this.OpenStockMoveButsaalt(null, null);
            }
            else if (command == StringTable.Get(137686299))
            {
                this.OpenCashRegisters(null, null);
            }
            else if (command == StringTable.Get(137686413))
            {
                this.OpenBuyOrders(null, null);
            }
            else if (command == StringTable.Get(137686074))
            {
                this.OpenSellOrders(null, null);
            }
            else if (command == StringTable.Get(137686033))
            {
                this.OpenSentOrders(null, null);
            }
        }
    }

    /// <summary>
    /// Runs only the head of pendingJobs, so jobs execute one at a time in queue order. IsStarted
    /// marks a job whose worker has already been started.
    /// </summary>
    private void DispatchJobs(object sender, EventArgs e)
    {
        // With an empty queue there is nothing to start or remove.
        if (this.pendingJobs.Count == 0)
        {
            return;
        }

        if (! this.pendingJobs[0].IsStarted)
        {
            // If the head's worker is busy with work from elsewhere, the job waits for a later
            // call rather than being skipped.
            if (!this.pendingJobs[0].Worker.IsBusy)
            {
                this.pendingJobs[0].IsStarted = true;
                this.pendingJobs[0].Worker.RunWorkerAsync();
            }
        }
        else
        {
            // A started job whose worker is no longer busy is treated as finished.
            if (!this.pendingJobs[0].Worker.IsBusy)
            {
                // Finished jobs are removed, except updateWorker. It is started again until
                // updateWorkRan is true.
                if (this.pendingJobs[0].Worker != this.updateWorker)
                {
                    this.pendingJobs.Remove(this.pendingJobs[0]);
                }
                else
                {
                    if (this.updateWorkRan)
                    {
                        this.pendingJobs.Remove(this.pendingJobs[0]);
                    }
                    else
                    {
                        // The update job stays at the head and is started again. Every job behind
                        // it waits until updateWorkRan becomes true.
                        this.pendingJobs[0].IsStarted = true;
                        this.pendingJobs[0].Worker.RunWorkerAsync();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The designer components container is disposed only on an explicit dispose, not during
    /// finalization. The base form's cleanup follows.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }
}

//-------------------------------------------------------------------------------------------------------------

#endregion
