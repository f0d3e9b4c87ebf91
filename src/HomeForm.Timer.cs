/*
 * Drives the home form's periodic work from a timer tick. Counters decide when the advertisement
 * and load workers are due, a clock check starts the VAT job at its configured minute, and a
 * one-time dispatch opens the module picked by autoOpenModule. Workers are not run directly: they
 * are appended to jobQueue as BackgroundTaskEntry items, and ProcessJobQueue starts and retires
 * only the head entry, so queued jobs run one after another. IsWorkerQueued keeps a worker from
 * being queued twice. The file also opens the journal dialog, copies its edited tables back,
 * rebuilds the sale from its detail rows, and lazily builds the order forms on a background
 * worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PluginInterface;
using System.Windows.Forms;
using System.Drawing;
using Sto_Product;
using System.Data;
using ND_Jor;
using Sto_Order_Buy;
using Sto_Order_Offer;

public sealed partial class HomeForm : PluginInterface.FormPlugin
{
    /// <summary>
    /// Each tick advances all four counters first, so the modulo checks below see the updated
    /// values. The advertisement and update counters are reset to zero when their job comes due.
    /// </summary>
    private void OnMainTimerTick(object sender, EventArgs e)
    {
        #region Counters
        adTicks = adTicks + 1;
        tickCount = tickCount + 1;
        updateTicks = updateTicks + 1;
        heartbeatTicks = heartbeatTicks + 1;

        #endregion
        #region Advertisement Image
        // Applied at most once, since the flag stops repeats. The shared image is cloned for the
        // grid, then the source is disposed and set to null, leaving the grid with its own copy.
        if (!GetOfflineMode() && !isBackImageApplied && AdsPanel.AdsPanel.is_Img_Main_Back_Loaded && AdsPanel.AdsPanel.img_Main_Back != null)
        {
            isBackImageApplied = true;
            itemsGrid.BackgroundImage = (Image)AdsPanel.AdsPanel.img_Main_Back.Clone();
            AdsPanel.AdsPanel.img_Main_Back.Dispose();
            AdsPanel.AdsPanel.img_Main_Back = null;
        }
        #endregion
        #region Advertisement worker
        // Queued every 10800 ticks while online. If the worker is still in the queue, this turn is
        // skipped rather than queued again.
        if (!GetOfflineMode() && adTicks % 10800 == 0)
        {
            adTicks = 0;
            if (!IsWorkerQueued(adWorker))
            {
                jobQueue.Add(new BackgroundTaskEntry(adWorker, "ad_worker"));
            }
        }
        #endregion
        #region VAT
        // This block is not gated by offline mode, so it also runs offline.
        if (PluginInterface.FormPlugin.DefaultSettings.is_enable_VAT == true)
        {
            // auto_sync_VAT_time is compared with the clock as minutes since midnight. For
            // example, 135 gives hourVAT 2 and minuteVAT 15, so the job is due during 02:15.
            int hourVAT = Convert.ToInt32(Math.Floor(Convert.ToDecimal(PluginInterface.FormPlugin.DefaultSettings.auto_sync_VAT_time / 60)));
            int minuteVAT = (PluginInterface.FormPlugin.DefaultSettings.auto_sync_VAT_time % 60);
            if (DateTime.Now.Hour == hourVAT && DateTime.Now.Minute == minuteVAT)
            {
                // This check repeats on every tick within the matching minute, so the key in
                // firedJobKeys limits it to one start. It is also skipped while reclamWorker is
                // running.
                if (!reclamWorker.IsBusy && !IsJobKeyFired("1362271309"))
                {
                    firedJobKeys.Add("1362271309");
                    // When CheckIfOrionDisabledVAT reports true, VAT is switched off in the saved
                    // settings instead of queuing the worker. Later ticks then skip this whole
                    // region.
                    if (this.CheckIfOrionDisabledVAT())
                    {
                        #region Төлөв гарцыг унтраая
                        PluginInterface.FormPlugin.DefaultSettings.is_enable_VAT = false;
                        PluginInterface.FormPlugin.DefaultSettings.CreateOrSaveParamsFile();
                        ShowHomeMessage("lm1209162322", PluginInterface.FormPlugin.HomeMessageType.LoadData);
                        LogToInnerDb("lm1209162322");
                        #endregion
                    }
                    else
                    {
                        if (!IsWorkerQueued(reclamWorker))
                        {
                            jobQueue.Add(new BackgroundTaskEntry(reclamWorker, "1362271309"));
                        }
                    }
                }
            }
            else
            {
                // Outside the configured minute the key is dropped, so the job can fire again the
                // next time the clock reaches that minute.
                for (int s = 0; s < firedJobKeys.Count; s++)
                {
                    if (firedJobKeys[s] == "1362271309")
                    {
                        firedJobKeys.RemoveAt(s);
                    }
                }
            }
        }
        #endregion VAT
        #region "BW_Sync"
        // update_interval is multiplied by 60 to give the tick count between load runs. For
        // example, 5 gives a run every 300 ticks.
        if (!GetOfflineMode() && updateTicks % (PluginInterface.FormPlugin.DefaultSettings.update_interval * 60) == 0)
        {
            updateTicks = 0;
            if (!IsWorkerQueued(loadWorker))
            {
                jobQueue.Add(new BackgroundTaskEntry(loadWorker, "739995001"));
            }
        }
        #endregion
        #region Dispatch action
        // The requested module is opened only once, on the first tick after the flag is cleared.
        // The key read from autoOpenModule picks which Open method runs. Unknown keys open nothing.
        if (!isActionDispatched)
        {
            isActionDispatched = true;
            switch (autoOpenModule)
            {
                case "assets49533999":
                    OpenAccountClose(null, null);
                    break;
                case "assets61277476":
                    OpenWarehouse(null, null);
                    break;
                case "assets167541129":
                    OpenBuyOrders(null, null);
                    break;
                case "assets234942946":
                    OpenStockMoveButsaalt(null, null);
                    break;
                case "assets239040363":
                    OpenKass(null, null);
                    break;
                case "assets278983881":
                    OpenPartnerAccounts(null, null);
                    break;
                case "assets443226490":
                    OpenSolioMove(null, null);
                    break;
                case "assets485153786":
                    OpenProductCategory(null, null);
                    break;
                case "assets485214608":
                    OpenPosMoveButsaalt(null, null);
                    break;
                case "assets609924716":
                    OpenStockMoveHistory(null, null);
                    break;
                case "assets634362275":
                    OpenDisposalSummary(null, null);
                    break;
                // Both this key and assets1497409299 open the user manager.
                case "assets652245818":
                    OpenUserManager(null, null);
                    break;
                case "assets700753336":
                    OpenStockHyamdral(null, null);
                    break;
                case "assets781137410":
                    OpenSolioMoveReport(null, null);
                    break;
                case "assets812051434":
                    OpenPosMachines(null, null);
                    break;
                case "assets859934597":
                    OpenPosMove(null, null);
                    break;
                case "assets1092999287":
                    OpenSellOrders(null, null);
                    break;
                case "assets1169125533":
                    OpenProductManager(null, null);
                    break;
                case "assets1253938767":
                    OpenCart(null, null);
                    break;
                case "assets1468566442":
                    OpenUserActionLog(null, null);
                    break;
                case "assets1497409299":
                    OpenUserManager(null, null);
                    break;
                case "assets1513273757":
                    OpenRoleManager(null, null);
                    break;
                case "assets1543002868":
                    OpenSettings(null, null);
                    break;
                case "assets1573671907":
                    OpenMinusProductReport(null, null);
                    break;
                case "assets1673168648":
                    OpenStockBalance(null, null);
                    break;
                case "assets2379149693":
                    OpenSentOrders(null, null);
                    break;
                case "assets2781020556":
                    OpenAllProductReport(null, null);
                    break;
                case "assets2945437499":
                    OpenStockCounting(null, null);
                    break;
                case "assets3061990958":
                    OpenDisposalMove(null, null);
                    break;
                case "assets3308167603":
                    OpenCostRefresh(null, null);
                    break;
                case "assets3404376995":
                    OpenProductDetailReport(null, null);
                    break;
                case "assets3029028735":
                    OpenInternalStockMove(null, null);
                    break;
                case "assets3380928717":
                    OpenProductBags(null, null);
                    break;
                case "assets3563363402":
                    OpenModulePermission(null, null);
                    break;
                case "assets4102161615":
                    OpenStockMove(null, null);
                    break;
                case "assets4128202344":
                    OpenProductReport(null, null);
                    break;
            }

        }
        #endregion
    }

    /// <summary>
    /// Each call handles only the head of jobQueue. A not-yet-started entry is started once its
    /// worker is idle. A started entry whose worker is idle again has finished and is removed,
    /// which lets the next entry start on a later call.
    /// </summary>
    private void ProcessJobQueue(object sender, EventArgs e)
    {
        if (jobQueue.Count > 0)
        {
            if (!jobQueue[0].isStarted)
            {
                // A busy worker makes the entry wait, because RunWorkerAsync throws on a
                // BackgroundWorker that is already running.
                if (!jobQueue[0].BW.IsBusy)
                {
                    jobQueue[0].isStarted = true;
                    jobQueue[0].BW.RunWorkerAsync();
                }
            }
            else
            {
                if (!jobQueue[0].BW.IsBusy)
                {
                    // The exception is loadWorker: until an update run has got past its checks, it
                    // is restarted and kept at the head instead of being removed.
                    if (jobQueue[0].BW == loadWorker && !hasUpdateRun)
                    {
                        jobQueue[0].isStarted = true;
                        jobQueue[0].BW.RunWorkerAsync();
                    }
                    else
                    {
                        jobQueue.Remove(jobQueue[0]);
                    }
                }
            }
        }
    }

    private void ShowNdJournalButton()
    {
        // Makes the journal button visible; calling it again has no further effect.
        if (!ndJournalButton.Visible)
        {
            ndJournalButton.Visible = true;
        }
    }

    private void OpenJournalDialog(object sender, EventArgs e)
    {
        // isDialogOpen stays true while the journal dialog is up and is cleared on both exit paths
        // below.
        isDialogOpen = true;
        eJor.PMain p = new eJor.PMain();
        // The dialog shares this form's connection.
        p.Conn = this.Conn;
        p.Owner = this;
        // The dialog works on copies of the product and barcode tables, so the live sale stays
        // untouched unless OK is pressed.
        DataTable productsCopy = dataSet.Tables[ProductTableName].Copy();
        productsCopy.TableName = ProductTableName;
        p.ds.Tables.Add(productsCopy);
        DataTable barcodesCopy = dataSet.Tables[barcodeTableName].Copy();
        barcodesCopy.TableName = barcodeTableName;
        p.ds.Tables.Add(barcodesCopy);
        if (p.ShowDialog() == DialogResult.OK)
        {
            if (p.IsDBChanged)
            {
                // The old barcode table is removed before the edited copy is added, because a
                // DataSet rejects two tables with the same name.
                if (dataSet.Tables.IndexOf(barcodeTableName) >= 0)
                {
                    dataSet.Tables.Remove(barcodeTableName);
                }
                // The edited table is copied again, because Tables.Add rejects a table that still
                // belongs to the dialog's DataSet.
                DataTable changedBarcodes = p.ds.Tables[barcodeTableName].Copy();
                changedBarcodes.TableName = barcodeTableName;
                dataSet.Tables.Add(changedBarcodes);
            }
            // The order lines are cleared after OK, keeping the receipt, even when the database was
            // not changed.
            ResetDocument(false);

            decimal pos_order_qty;
            decimal order_qty_divisor;
            // Each detail row becomes a sale line, except rows whose key is a value listed in
            // FormPlugin.NULL and rows whose quantity is missing or zero.
            foreach (DataRow dr in p.ds.Tables[p.tDetails].Rows)
            {
                if (!FormPlugin.NULL.Contains(dr["key"]))
                {
                    pos_order_qty = 0;
                    decimal price = 0;
                    decimal amount = 0;
                    // The divisor defaults to one, and a stored zero is also replaced by one, so
                    // the multiplications below never zero out the line.
                    order_qty_divisor = Decimal.One;

                    if (!FormPlugin.NULL.Contains(dr["pos_order_qty"]))
                    {
                        pos_order_qty = Convert.ToDecimal(dr["pos_order_qty"]);
                    }
                    if (pos_order_qty != decimal.Zero)
                    {
                        if (!FormPlugin.NULL.Contains(dr["pos_unit_price"]))
                        {
                            price = Convert.ToDecimal(dr["pos_unit_price"]);
                        }

                        if (!FormPlugin.NULL.Contains(dr["order_qty_divisor"]))
                        {
                            order_qty_divisor = Convert.ToDecimal(dr["order_qty_divisor"]);
                        }
                        if (order_qty_divisor == Decimal.Zero)
                        {
                            order_qty_divisor = Decimal.One;
                        }
                        // The edit controls are filled before AddProductByBarcode runs. Example:
                        // quantity 2, divisor 12 and price 1.5 show 24 in quantityEdit and pass
                        // quantity 2 with unit price 18.
                        barcodeEdit.EditValue = dr["key"].ToString();
                        priceEdit.Value = price;
                        quantityEdit.Value = pos_order_qty * order_qty_divisor;

                        // amount is still zero here, so the fifth argument is zero. Quantity and
                        // divisor are both nonzero at this point, so the division is defined.
                        AddProductByBarcode(dr["key"].ToString(), pos_order_qty, Decimal.MinusOne, price * order_qty_divisor, amount / (pos_order_qty / order_qty_divisor), false, System.DBNull.Value);
                    }
                }
            }

            // Payment is offered only if at least one line was added. With no lines, the dialog
            // just closes.
            if (itemsTable.Rows.Count > 0)
            {
                p.Dispose();
                string message = ValidatePayment();
                // A non-empty validation message discards the whole document with a full
                // ResetDocument and returns before the payment form is shown.
                if (message != string.Empty)
                {
                    MessageBox.Show(this, message, "Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetDocument();
                    isDialogOpen = false;
                    return;
                }
                // The payment form receives the journal's guid and jor_key read from the dialog.
                ShowPaymentForm(p.guid, p.jor_key);
            }
        }
        p.Dispose();
        isDialogOpen = false;
    }

    /// <summary>
    /// Runs as a worker's DoWork handler and builds only the forms that are still null, so repeated
    /// runs reuse the existing instances.
    /// </summary>
    private void CreateForms(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
        if (this.buyMainForm == null)
        {
            buyMainForm = new Sto_Order_Buy.PMain();
        }

        if (null == this.offerDialog)
        {
            offerDialog = new Sto_Order_Offer.PMain();
        }

        if (this.buyReclaimForm == null)
        {
            buyReclaimForm = new FOneReclam();
        }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // The component container is disposed only on explicit disposal; the base class then
        // releases the form's own resources.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
