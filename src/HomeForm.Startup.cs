/*
 * Runs the start-up work of the home form in two steps: the load handler and then the shown
 * handler. The load handler sets images, reads the last update revision, sets the process-wide TLS
 * settings and DevExpress localizers, and hooks static events. It then turns marker tokens in a
 * settings text into feature flags and uses those flags to set what the grid and controls show.
 * The shown handler swaps in updated helper programs and checks the VAT receipt device. It builds
 * the ad panel and queues background jobs, then, when online, shows the login dialog and enables
 * menu items from database permissions. Last, it loads stock data, resets the document, adds the
 * chat pin and starts the refresh timer.
 */
using System;
using PluginInterface;
using System.Net;
using System.Windows.Forms;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.IO.Compression;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using FOnlineFileStaffs;
using System.Data.SqlClient;

public sealed partial class HomeForm : FormPlugin
{
    /// <summary>
    /// Handles the form's load. Flags set here (PriceEnabled, StockEnabled, OfferEnabled,
    /// CostEnabled, ReclamEnabled, ExtraFlag) are only ever set to true in this method. An empty
    /// settings text returns early, which skips every later step, including setting isLoading to
    /// false.
    /// </summary>
    private void OnHomeLoad(object sender, EventArgs e)
    {
        // resources
        photoBox.Image = (System.Drawing.Image)_static.rm.GetObject("pm");
        // Each image comes from the shared resource manager by key. The cast assumes the stored
        // object is an Image.
        logoPictureEdit.Image = (System.Drawing.Image)_static.rm.GetObject("pn");
        itemsGrid.BackgroundImage = (System.Drawing.Image)_static.rm.GetObject("po");
        // Centres the background image of the items grid, so it stays in the middle when the grid
        // is resized.
        itemsGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;

        // The lookup timer starts before the update file is read, so it runs even when that read
        // fails.
        lookupTimer.Start();
        System.Data.DataSet ds = new System.Data.DataSet();
        try
        {
            // The last row of the first table gives the last successful revision. With three rows,
            // Rows[2] is read. A missing file or an empty table (Rows[-1]) throws and lands in the
            // catch below.
            ds.ReadXml(System.Windows.Forms.Application.StartupPath + "\\OnlineUpdate.xml", System.Data.XmlReadMode.Auto);
            last_successfull_update_no = ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1]["RevisionNo"].ToString();

        }
        catch (Exception ex)
        {
            // A read failure only shows a message, and last_successfull_update_no keeps its
            // previous value.
            ShowHomeMessage("Оффлайн хувилбар уншихад алдаа гарлаа." + ex.Message + StringLookup.gk(-737750114), HomeMessageType.Success, System.Drawing.Color.Red);
        }
        // The DataSet is disposed on both paths, because the catch does not rethrow.
        ds.Dispose();
        try
        {
            // Assigning SecurityProtocol replaces the protocol set for the whole process instead
            // of adding to it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Adds a callback that accepts a server certificate only when there are no SSL policy
            // errors. Because it uses +=, each run of this handler adds another delegate. Failures
            // in either line are swallowed by the empty catch.
            ServicePointManager.ServerCertificateValidationCallback += (s, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
        } catch { }
        // These localizers are global, so every DevExpress grid, editor and bar in the process
        // uses them from this point on.
        DevExpress.XtraGrid.Localization.GridLocalizer.Active = new AppGridLocalizer();
        DevExpress.XtraEditors.Controls.Localizer.Active = new StringLocalizer();
        DevExpress.XtraBars.Localization.BarLocalizer.Active = new AppBarLocalizer();

        // Removing each handler before adding it keeps exactly one subscription, even if this
        // handler runs more than once. Removing a handler that is not attached does nothing.
        onSenderCallModule -= OpenModule;
        onSenderCallModule += OpenModule;
        onCallModuleWithParent -= OpenChildModule;
        onCallModuleWithParent += OpenChildModule;
        onWriteLog -= WriteLog;
        onWriteLog += WriteLog;
        onReConnectToDB -= SetConnection;
        onReConnectToDB += SetConnection;

        // The same remove-then-add pattern applies to the static AdsPanel events. Being static,
        // they outlive this form instance.
        AdsPanel.AdsPanel.onNDUserPassShowF10 -= ShowNdJournalButton;
        AdsPanel.AdsPanel.onNDUserPassShowF10 += ShowNdJournalButton;
        AdsPanel.AdsPanel.onWriteLog -= WriteLog;
        AdsPanel.AdsPanel.onWriteLog += WriteLog;

        // Copies the offline state into a static field, so AdsPanel code can read it without a
        // reference to this form.
        AdsPanel.AdsPanel.Is_In_Offline_Mode = GetOfflineMode();

        // The settings text is the only input to the six feature flags below.
        string settingsText = AdsPanel.AdsPanel.LoadTohirgoo();
        if (settingsText == string.Empty)
        {
            return;
        }
        // Each switch uses the same pattern: split on a marker, then require that the text right
        // after the first occurrence, once trimmed, begins with the same token. For "a de.save
        // D3CTS3KF b", offerParts[1] trims to "D3CTS3KF b", so OfferEnabled becomes true. If the
        // marker is absent there is a single part, and the switch stays false.
        string[] priceParts = settingsText.Split(new string[] { "de.openUTF" }, StringSplitOptions.None);
        if (priceParts.Length > 1)
        {
            if (priceParts[1].Trim().IndexOf("D3CTS3KF") == 0)
            {
                PriceEnabled = true;
            }
        }
        // Each marker is tested on its own, so any mix of the six flags can end up true. Only the
        // text after the first occurrence of each marker counts.
        string[] stockParts = settingsText.Split(new string[] { "de.del" }, StringSplitOptions.None);
        if (stockParts.Length > 1)
        {
            if (stockParts[1].Trim().IndexOf("D3CTS3KF") == 0)
            {
                StockEnabled = true;
            }
        }
        string[] offerParts = settingsText.Split(new string[] { "de.save" }, StringSplitOptions.None);
        if (offerParts.Length > 1)
        {
            if (offerParts[1].Trim().IndexOf("D3CTS3KF") == 0)
            {
                OfferEnabled = true;
            }
        }
        string[] costParts = settingsText.Split(new string[] { "de.print" }, StringSplitOptions.None);
        if (costParts.Length > 1)
        {
            if (costParts[1].Trim().IndexOf("D3CTS3KF") == 0)
            {
                CostEnabled = true;
            }
        }
        string[] reclamParts = settingsText.Split(new string[] { "nd.print" }, StringSplitOptions.None);
        if (reclamParts.Length > 1)
        {
            if (reclamParts[1].Trim().IndexOf("D3CTS3KF") == 0)
            {
                ReclamEnabled = true;
            }
        }
        string[] extraParts = settingsText.Split(new string[] { "nd.show" }, StringSplitOptions.None);
        if (extraParts.Length > 1)
        {
            if (extraParts[1].Trim().IndexOf("D3CTS3KF") == 0)
            {
                ExtraFlag = true;
            }
        }

        // The ND journal button is shown only when an nd user name is configured.
        if (DefaultSettings.nd_username.Length > 0)
        {
            ndJournalButton.Visible = true;
        }
        else
        {
            ndJournalButton.Visible = false;
        }

        // HasJor governs the discount button and the summary menu item together.
        if (DefaultSettings.HasJor)
        {
            applyDiscountButton.Visible = true;
            summaryMenuItem.Enabled = true;
        }
        else
        {
            applyDiscountButton.Visible = false;
            summaryMenuItem.Enabled = false;
        }
        // These columns start hidden and add_description starts read-only. The OfferEnabled branch
        // below undoes part of this.
        gridView.Columns["price_price"].Visible = false;
        gridView.Columns["Column1"].Visible = false;
        gridView.Columns["address"].Visible = false;
        gridView.Columns["add_description"].OptionsColumn.AllowEdit = false;

        // The reclam amount, profit and margin editors and their labels all start hidden. Nothing
        // further down this handler shows them again.
        reclamAmountEdit.Visible = false;
        profitPercentEdit.Visible = false;
        marginPercentEdit.Visible = false;
        profitPercentLabel.Visible = false;
        reclamNoteLabel.Visible = false;
        reclamAmountLabel.Visible = false;

        // The product lookup popup matches only rows that begin with the typed text, not rows that
        // merely contain it.
        productLookup.Properties.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.StartsWith;

        // A static forbid flag turns off both save and confirm, whatever the other settings are.
        if (AdsPanel.AdsPanel.is_forbid_posmain_f8)
        {
            saveButton.Enabled = false;
            confirmButton.Enabled = false;
        }

        if (!DefaultSettings.is_show_reclampanel)
        {
            reclamPanel.Visible = false;
        }

        // The barcode lookup menu item depends on is_OF_DB. The offline branch in the shown
        // handler also disables it.
        if (!DefaultSettings.is_OF_DB)
        {
            lookupBarcodeMenuItem.Enabled = false;
        }

        // When the offer flag is set, cost columns are shown and Column1, address and
        // add_description become editable. Whether Column1 and address become visible depends on
        // SetCostColumnsVisible.
        if (OfferEnabled)
        {
            SetCostColumnsVisible(true);
            gridView.Columns["Column1"].OptionsColumn.AllowEdit = true;
            gridView.Columns["address"].OptionsColumn.AllowEdit = true;
            gridView.Columns["add_description"].OptionsColumn.AllowEdit = true;
        }

        // Focusing the barcode box and selecting its text lets the first scan or keystroke replace
        // what is there.
        barcodeEdit.Select();
        barcodeEdit.SelectAll();

        if (!GetOfflineMode())
        {
            // An empty folder, "None" or "-" all count as no export folder, so the export and fit
            // items are hidden.
            if (DefaultSettings.ExportImport_Folder.Trim() == string.Empty || DefaultSettings.ExportImport_Folder.Trim() == "None" || DefaultSettings.ExportImport_Folder.Trim() == "-")
            {
                exportMenuItem2.Visible = false;
                fitMenuItem.Visible = false;
            }
            else if (!DefaultSettings.is_do_export_import)
            {
                exportMenuItem2.Visible = false;
                fitMenuItem.Visible = false;
            }
            else
            {
                // EnableTriggers returns an empty string on success. Any other text is shown as a
                // message in black.
                string errorText = EnableTriggers();
                if (errorText != string.Empty)
                {
                    ShowHomeMessage(errorText, HomeMessageType.Success, System.Drawing.Color.Black);
                }
            }
        }

        // Reached only when the settings text was not empty. It marks the end of loading.
        isLoading = false;
    }

    /// <summary>
    /// Handles the form's first display. In WinForms this comes after Load, so the flags and
    /// settings above are already in place. Several early returns (login cancelled, no inner DB
    /// connection, failed permission or warehouse queries) skip the stock load, the document reset,
    /// the chat pin, the start-finished flag and the refresh timer.
    /// </summary>
    private void OnHomeShown(object sender, EventArgs e)
    {
        // resources
        actionButton.Image = (System.Drawing.Image)_static.rm.GetObject("pp");
        lookupSearchButton.Image = (System.Drawing.Image)_static.rm.GetObject("pq");
        // Some keys are used twice ("pr", "pv", "px"), so those items share an image.
        lookupMenuItemRoot.Image = (System.Drawing.Image)_static.rm.GetObject("pr");
        // ImageScaling None draws each menu image at its own size instead of fitting it to the
        // item height.
        lookupMenuItemRoot.ImageScaling = ToolStripItemImageScaling.None;
        moveUpButton.Image = (System.Drawing.Image)_static.rm.GetObject("ps");
        detailsButton.Image = (System.Drawing.Image)_static.rm.GetObject("pr");
        addButton.Image = (System.Drawing.Image)_static.rm.GetObject("pt");
        moveDownButton.Image = (System.Drawing.Image)_static.rm.GetObject("pu");
        contextQuantityMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject("pv");
        contextQuantityMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        logClearMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject("pw");
        logClearMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        contextNoteMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject("px");
        contextNoteMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        currencyMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject("pv");
        currencyMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        contextLockMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject("px");
        contextLockMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        contextHistoryMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject("py");
        contextHistoryMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        toolbarMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject("pz");
        toolbarMenuItem.ImageScaling = ToolStripItemImageScaling.None;

        // costupdater
        if (System.IO.File.Exists(Application.StartupPath + "\\costupdater_new.exe"))
        {
            // The helper is swapped by deleting the old copy, copying the new one over it, then
            // deleting the new file. Any file error, access denied included, is caught here.
            try
            {
                // if exists costupdater.exe file, then delete.
                if (System.IO.File.Exists(Application.StartupPath + "\\costupdater.exe"))
                {
                    System.IO.File.Delete(Application.StartupPath + "\\costupdater.exe");
                }
                // Copying with overwrite set to true still succeeds if the old file was not
                // deleted. The new file is removed only after the copy succeeds.
                System.IO.File.Copy(Application.StartupPath + "\\costupdater_new.exe", Application.StartupPath + "\\costupdater.exe", true);
                System.IO.File.Delete(Application.StartupPath + "\\costupdater_new.exe");
            }
            catch (Exception iox)
            {
                ShowHomeMessage("Өртөг тооцоолох модул хуулж шинэчлэхэд алдаа гарсан." + iox.Message, HomeMessageType.Success);
            }
        }
        // ALSARIO ebarimt updater
        if (System.IO.File.Exists(Application.StartupPath + "\\ebarimt_new_alsario.exe"))
        {
            // Same swap as above, for the VAT receipt helper. On failure, both files stay as they
            // were and only a message is shown.
            try
            {
                // if exists ebarimt_alsario.exe file, then delete.
                if (System.IO.File.Exists(Application.StartupPath + "\\ebarimt_alsario.exe"))
                {
                    System.IO.File.Delete(Application.StartupPath + "\\ebarimt_alsario.exe");
                }
                System.IO.File.Copy(Application.StartupPath + "\\ebarimt_new_alsario.exe", Application.StartupPath + "\\ebarimt_alsario.exe", true);
                System.IO.File.Delete(Application.StartupPath + "\\ebarimt_new_alsario.exe");
            }
            catch (Exception iox)
            {
                ShowHomeMessage("ebarimt_alsario modul хуулж шинэчлэхэд алдаа гарсан." + iox.Message, HomeMessageType.Success);
            }
        }
        // All device checks run only when VAT is enabled in the settings.
        if (DefaultSettings.is_enable_VAT)
        {

            // The helper's path comes from a string lookup. If the file is missing, a message box
            // is shown and the device is not queried.
            if (!System.IO.File.Exists(Application.StartupPath + StringLookup.gk(-737743859)))
            {
                System.Windows.Forms.MessageBox.Show(this, "Е-баримт төхөөрөмжийн файл (ebarimt_alsario.exe) олдсонгүй.");
            }
            else
            {
                // The device query result decides between the error path and copying branch, POS
                // id and register number into DefaultSettings.
                EBarimt_Staffs.API_Info apinfo = EBarimt_Staffs.Actions.API_getInformation();
                if (!apinfo.is_succeeded)
                {
                    // On failure, posapi_id is set to "99" before the device's error message is
                    // shown.
                    DefaultSettings.posapi_id = "99";
                    System.Windows.Forms.MessageBox.Show(this, apinfo.errmsg);
                }
                else
                {
                    DefaultSettings.posapi_branchNo = apinfo.branchNo;
                    DefaultSettings.posapi_id = apinfo.posId;
                    DefaultSettings.posapi_regno = apinfo.registerNo;
                    string lottery_mess = string.Empty;
                    if (apinfo.extraInfo != null)
                    {
                        if (apinfo.extraInfo.lastSentDate != null && apinfo.extraInfo.lastSentDate != string.Empty)
                        {
                            // ts.Days counts whole days only. Sent 3 days and 5 hours ago gives 3
                            // and the first message. Sent 4 days ago gives the second message,
                            // which replaces the first. Under 3 days, no date message is set.
                            TimeSpan ts = DateTime.Now - Convert.ToDateTime(apinfo.extraInfo.lastSentDate);
                            if (ts.Days == 3)
                            {
                                lottery_mess = "Е-баримт 3 хоногт илгээгээгүй байна.";
                            }
                            if (ts.Days > 3)
                            {
                                lottery_mess = "Е-баримт 3 хоногоос олон хоногт илгээгээгүй байна.";
                            }
                        }
                        else
                        {
                            lottery_mess = "Е-баримт төхөөрөмж дээр энэ өдрийн хэрэглэгчийн тоо хэмжээ илгээгдээгүй байна.";
                        }
                        // Both lottery checks add to any date message. A count of 0 meets both
                        // conditions, so both the low-lottery and no-lottery texts are appended. A
                        // count of 50 appends only the low one.
                        if (System.Convert.ToInt32(apinfo.extraInfo.countLottery) < 100)
                        {
                            lottery_mess += "Е-баримт төхөөрөмж дээр сугалаа бага үлдсэн байна..";
                        }
                        if (System.Convert.ToInt32(apinfo.extraInfo.countLottery) <= 0)
                        {
                            lottery_mess += "Е-баримт төхөөрөмж дээр сугалаа огт үлдээгүй байна.";
                        }
                    }
                    else
                    {
                        lottery_mess = "Е-баримт төхөөрөмжийн 'extraInfo' мэдээлэл алга байна.";
                    }
                    // Any warning asks a Yes/No question. Yes runs SyncWithVat with a null sender
                    // and null arguments.
                    if (lottery_mess != string.Empty)
                    {
                        if (MessageBox.Show(this, lottery_mess, "ANHAAR", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            SyncWithVat(null, null);
                        }
                    }
                }
            }
        }
        //
        adsPanel = new AdsPanel.AdsPanel();
        adsPanel.LoadStaffs();
        adsPanel.Parent = reclamPanel;
        adsPanel.Left = 0;
        adsPanel.Top = 0;
        // The worker is only added to jobQueue here, not started. It runs CreateForms whenever the
        // queue processes it.
        BackgroundWorker bw = new BackgroundWorker();
        bw.DoWork += CreateForms;
        jobQueue.Add(new BackgroundTaskEntry(bw, "Цонхны параметрүүд"));
        //
        if (!GetOfflineMode())
        {
            // web update
            webdata.bytesDownloaded -= new BytesDownloadedEventHandler(CountDownloadedBytes);
            // Remove-then-add again keeps a single subscription for download progress and logging.
            webdata.bytesDownloaded += new BytesDownloadedEventHandler(CountDownloadedBytes);
            webdata.onWriteLog -= new TOnWriteLog(WriteLog);
            webdata.onWriteLog += new TOnWriteLog(WriteLog);
            //
            ActivationItems.Items.Clear();
            //
            if (!IsWorkerQueued(loadWorker))
            {
                jobQueue.Add(new BackgroundTaskEntry(loadWorker, "Шинэчлэл татах"));
            }
            // TopMost is cleared before the modal login, so the dialog is not hidden behind this
            // form.
            this.TopMost = false;
            LauncherForm login_form = new LauncherForm();
            login_form.Conn = Conn;
            // If login does not return OK, both connections are closed (DBRes.conn only if open),
            // the application exits, and the rest of this handler is skipped.
            if (login_form.ShowDialog() != DialogResult.OK)
            {
                base.Conn.Close();
                if (DBRes.conn != null && DBRes.conn.State == ConnectionState.Open)
                {
                    DBRes.conn.Close();
                }
                Application.Exit();
                return;
            }
            // The window title gains the logged-in user's name after a dash.
            this.Text = this.Text + " - " + UserLoginName;
            //
            login_form.Dispose();
            //
            // is_OF_DB
            if (DefaultSettings.is_OF_DB)
            {
                exitMenuItem.Visible = true;
                exitMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject("pa");
            }

            // get function access rights

            Common_Output connectResult = ConnectToInnerDB("begin transaction");
            if (!connectResult.is_succeeded)
            {
                System.Windows.Forms.MessageBox.Show(this, connectResult.msg);
                return;
            }

            // The connection comes back in object_result and is shared by the three queries below.
            // Every failure path closes it and ignores errors from the close.
            SqlConnection wh_conn = (SqlConnection)connectResult.object_result;
            if (!DBRes.Fill(dataSet, "select active_status_id,menu_item_classname from tVisual_Menu_Item with (nolock) where is_window=0 and del_date is null", "tVisual_Menu_Item", CommandType.Text, false, wh_conn, null))
            {
                try
                {
                    wh_conn.Close();
                }
                catch { }
                return;
            }

            // Rows in tVisual_Menu_Item (non-window items that are not deleted) pick the newer
            // permission procedure. With no rows, the older one is used. Both fill the same table
            // name, so the loop below reads either result.
            if (dataSet.Tables["tVisual_Menu_Item"].Rows.Count > 0)
            {
                if (!DBRes.Fill(dataSet, "exec spVisual_Menu_RoleModulePermission " + UserID.ToString(), "spRoleModulePermission", CommandType.Text, false, wh_conn, null))
                {
                    try
                    {
                        wh_conn.Close();
                    }
                    catch { }
                    return;
                }
            }
            else
            {
                if (!DBRes.Fill(dataSet, "exec spRoleModulePermission " + UserID.ToString(), "spRoleModulePermission", CommandType.Text, false, wh_conn, null))
                {
                    try
                    {
                        wh_conn.Close();
                    }
                    catch { }
                    return;
                }
            }

            foreach (DataRow permissionRow in dataSet.Tables["spRoleModulePermission"].Rows)
            {
                // autoOpenModule keeps the first active class name in lower case. It is set only
                // while it is still empty.
                if (autoOpenModule == string.Empty && !NULL.Contains(permissionRow["active_status_id"]) && Convert.ToBoolean(permissionRow["active_status_id"]))
                {
                    autoOpenModule = permissionRow["menu_item_classname"].ToString().ToLower();
                }
                //
                string className = permissionRow["menu_item_classname"].ToString().ToLower();
                // The class name is hashed to choose a case quickly. Each case then compares the
                // full string, so a hash match alone never enables an item.
                uint classNameHash = Fnv1aHasher.ComputeHash(className);
                // Permissions only ever enable items here and never disable them. Items missing
                // from the result keep their initial state. contextNoteMenuItem can be enabled by
                // two different classes, and toolsMenuItem by three.
                switch (classNameHash)
                {
                    case 39533999:
                        if (className == StringLookup.gk(-737745446))
                        {
                            contextPriceMenuItem.Enabled = true;
                        }
                        break;
                    case 278983881:
                        if (className == StringLookup.gk(-737745426))
                        {
                            contextLockMenuItem.Enabled = true;
                        }
                        break;
                    case 61277476:
                        if (className == StringLookup.gk(-737745420))
                        {
                            importMenuItem.Enabled = true;
                        }
                        break;
                    case 1497409299:
                        if (className == StringLookup.gk(-737745892))
                        {
                            contextNoteMenuItem.Enabled = true;
                        }
                        break;
                    case 652245818:
                        if (className == StringLookup.gk(-737745885))
                        {
                            contextNoteMenuItem.Enabled = true;
                        }
                        break;
                    case 859934597:
                        if (className == StringLookup.gk(-737745869))
                        {
                            newDocumentMenuItem.Enabled = true;
                        }
                        break;
                    case 2945437499:
                        if (className == StringLookup.gk(-737745852))
                        {
                            fileMenu.Enabled = true;
                        }
                        break;
                    case 700753336:
                        if (className == StringLookup.gk(-737745811))
                        {
                            updateMenuItem.Enabled = true;
                        }
                        break;
                    case 4102161615:
                        if (className == StringLookup.gk(-737745806))
                        {
                            openDocumentMenuItem.Enabled = true;
                        }
                        break;
                    case 3029028735:
                        if (className == StringLookup.gk(-737745785))
                        {
                            duplicateMenuItem.Enabled = true;
                        }
                        break;
                    case 443226490:
                        if (className == StringLookup.gk(-737745759))
                        {
                            helpMenu.Enabled = true;
                        }
                        break;
                    case 781137410:
                        if (className == StringLookup.gk(-737745720))
                        {
                            aboutMenuItem.Enabled = true;
                        }
                        break;
                    case 3061990958:
                        if (className == StringLookup.gk(-737745705))
                        {
                            printPreviewMenuItem.Enabled = true;
                        }
                        break;
                    case 1169125533:
                        if (className == StringLookup.gk(-737745680))
                        {
                            printMenuItem.Enabled = true;
                        }
                        break;
                    case 485153786:
                        if (className == StringLookup.gk(-737745146))
                        {
                            exportMenuItem.Enabled = true;
                        }
                        break;
                    case 1573671907:
                        if (className == StringLookup.gk(-737745113))
                        {
                            manualMenuItem.Enabled = true;
                        }
                        break;
                    case 4128202344:
                        if (className == StringLookup.gk(-737745084))
                        {
                            reportMenuItem.Enabled = true;
                        }
                        break;
                    case 2781020556:
                        if (className == StringLookup.gk(-737745053))
                        {
                            logFilterMenuItem.Enabled = true;
                        }
                        break;
                    case 3404376995:
                        if (className == StringLookup.gk(-737745010))
                        {
                            reportPrintMenuItem.Enabled = true;
                        }
                        break;
                    case 1253938767:
                        if (className == StringLookup.gk(-737744980))
                        {
                            shortcutsMenuItem.Enabled = true;
                        }
                        break;
                    case 3563363402:
                        if (className == StringLookup.gk(-737744964))
                        {
                            currencyMenuItem.Enabled = true;
                        }
                        break;
                    case 1513273757:
                        if (className == StringLookup.gk(-737744936))
                        {
                            taxMenuItem.Enabled = true;
                        }
                        break;
                    case 3308167603:
                        if (className == StringLookup.gk(-737744920))
                        {
                            contextHistoryMenuItem.Enabled = true;
                        }
                        break;
                    case 1543002868:
                        if (className == StringLookup.gk(-737744907))
                        {
                            contextQuantityMenuItem.Enabled = true;
                        }
                        break;
                    case 1673168648:
                        if (className == StringLookup.gk(-737745382))
                        {
                            deleteMenuItem.Enabled = true;
                        }
                        break;
                    case 634362275:
                        if (className == StringLookup.gk(-737745375))
                        {
                            lookupCodeMenuItem.Enabled = true;
                        }
                        break;
                    case 1468566442:
                        if (className == StringLookup.gk(-737745329))
                        {
                            lookupHistoryMenuItem.Enabled = true;
                        }
                        break;
                    case 3380928717:
                        if (className == StringLookup.gk(-737745322))
                        {
                            lookupFilterMenuItem.Enabled = true;
                        }
                        break;
                    case 609924716:
                        if (className == StringLookup.gk(-737745294))
                        {
                            lookupMenuItemRoot.Enabled = true;
                        }
                        break;
                    case 812051434:
                        if (className == StringLookup.gk(-737745249))
                        {
                            logMenuItem.Enabled = true;
                        }
                        break;
                    case 485214608:
                        if (className == StringLookup.gk(-737745243))
                        {
                            logViewMenuItem.Enabled = true;
                        }
                        break;
                    case 234942946:
                        if (className == StringLookup.gk(-737745215))
                        {
                            logSortMenuItem.Enabled = true;
                        }
                        break;
                    case 239040363:
                        if (className == StringLookup.gk(-737745171))
                        {
                            // This class also shows the close-tab button, with the same image as
                            // the exit item, when is_OF_DB is set.
                            exitMenuItem.Enabled = true;
                            // is_OF_DB
                            if (DefaultSettings.is_OF_DB)
                            {
                                closeTabButton.Visible = true;
                                closeTabButton.Image = (System.Drawing.Image)_static.rm.GetObject("pa");
                            }
                        }
                        break;
                    case 167541129:
                        if (className == StringLookup.gk(-737745155))
                        {
                            toolsMenuItem.Enabled = true;
                            settingsMenuItem.Enabled = true;
                        }
                        break;
                    case 1092999287:
                        if (className == StringLookup.gk(-737746683))
                        {
                            toolsMenuItem.Enabled = true;
                            restoreMenuItem.Enabled = true;
                        }
                        break;
                    case 2379149693:
                        if (className == StringLookup.gk(-737746644))
                        {
                            toolsMenuItem.Enabled = true;
                            backupMenuItem.Enabled = true;
                        }
                        break;
                    case 3110896447:
                        if (className == StringLookup.gk(-737746633))
                        {
                            statusBarMenuItem.Enabled = true;
                        }
                        break;
                    case 3711803958:
                        if (className == StringLookup.gk(-737746607))
                        {
                            fullScreenMenuItem.Enabled = true;
                        }
                        break;
                    case 3910466074:
                        if (className == StringLookup.gk(-737746585))
                        {
                            toolbarMenuItem.Enabled = true;
                        }
                        break;
                }
            }

            // A role of "nerd", in any letter case, enables delete whether or not the permission
            // rows allow it.
            if (UserRole.ToLower() == "nerd")
            {
                deleteMenuItem.Enabled = true;
            }

            // Lists distinct pairs of warehouse and sales flag. This is the last query on wh_conn,
            // which is closed right after.
            if (!DBRes.Fill(dataSet, "select distinct warehouse_id,is_sales from tsal_sett_staffs with (nolock) where del_date is null and mtype_id <> 160", "tsal_sett_staffs", CommandType.Text, false, wh_conn, null))
            {
                try
                {
                    wh_conn.Close();
                }
                catch { }
                return;
            }
            try
            {
                wh_conn.Close();
            }
            catch { }
            // multiple warehouse ehlj bga esehiig shalgana
            if (dataSet.Tables["tsal_sett_staffs"].Rows.Count > 1)
            {
                // The rows are distinct pairs, so a warehouse that appears with both sales values
                // counts as two rows.
                hasSeveralWarehouses = true;
            }

            if (!hasSeveralWarehouses)
            {
                logFilterMenuItem.Visible = false;
            }

            // Only the first row for the active warehouse is checked. If its is_sales is true, the
            // view menu is hidden.
            DataRow[] selectedWarehouse = dataSet.Tables["tsal_sett_staffs"].Select("warehouse_id=" + DefaultSettings.active_warehouse_id.ToString());
            if (selectedWarehouse.Length != 0 && !NULL.Contains(selectedWarehouse[0]["is_sales"]) && Convert.ToBoolean(selectedWarehouse[0]["is_sales"]))
            {
                viewMenuItem.Visible = false;
            }
        }
        else
        {
            // In offline mode, the export and fit items and the listed controls are turned off
            // together, with no database queries and no login.
            exportMenuItem2.Visible = false;
            fitMenuItem.Visible = false;
            // mode offline
            statusDropDown.Enabled = false;
            supportMenuItem.Enabled = false;
            ndJournalButton.Enabled = false;
            moveDownButton.Enabled = false;
            moveUpButton.Enabled = false;
            languageMenuItem.Enabled = false;
            nextPageButton.Enabled = false;
            lookupMenuItem.Enabled = false;
            lookupBarcodeMenuItem.Enabled = false;
            viewMenuItem.Visible = false;
        }
        // Stock data loads under the loading form with a caption, in both online and offline mode.
        ShowLoading(new PluginInterface.FLoadingForm.TheProcess(AutoLoadStockData), "Ханшийг бэлтгэж байна.");
        //
        if (!GetOfflineMode())
        {
            OpenOfflineSalesForm();
            // The task status query runs on DBRes's own connection, not on wh_conn.
            bool isTaskStatusLoaded = DBRes.Fill(dataSet, "exec spTask_Status_Is_Start_Today_New " + UserID.ToString(), "spTask_Status_Is_Start_Today_New");
            if (isTaskStatusLoaded && dataSet.Tables["spTask_Status_Is_Start_Today_New"].Rows.Count > 0)
            {
                // The reset button takes the slot of the first hidden button, checked in the order
                // discount, print label, print. If all three are visible, it keeps its current
                // position.
                if (!applyDiscountButton.Visible)
                    resetButton.Left = applyDiscountButton.Left;
                else if (!printLabelButton.Visible)
                    resetButton.Left = printLabelButton.Left;
                else if (!printButton.Visible)
                    resetButton.Left = printButton.Left;
                resetButton.Visible = true;
            }
        }
        //
        CreateItemColumns();
        // Item columns are created before the document is reset.
        ResetDocument();
        //
        reportExportMenuItem.Visible = false;
        // The report preview is enabled only when VAT is enabled.
        reportPreviewMenuItem.Enabled = DefaultSettings.is_enable_VAT;
        //
        toolsMenuItem.Visible = AdsPanel.AdsPanel.is_show_zahialga_menu;
        if (!com_is_supplier)
        {
            // The restore item stays visible only for suppliers.
            restoreMenuItem.Visible = false;
        }
        // Chat pin
        chatPin = new Chat_Staffs.Chat_Pin();
        chatPin.LoadStaffs();
        chatPin.Parent = rightSplitPanel;
        chatPin.Left = 0;
        chatPin.Top = 0;
        // Setting the static start-finished flag tells AdsPanel code that start-up is complete.
        AdsPanel.AdsPanel.is_start_finished = true;
        // The refresh timer starts last, so its first tick comes only after all of the setup
        // above.
        refreshTimer.Start();
    }
}
