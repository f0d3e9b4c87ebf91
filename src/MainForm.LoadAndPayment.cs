/*
 * Opens the shop's modal sub-forms, posts and logs status labels on the home message panel, loads
 * the product and barcode tables, and drives the receipt flow. Each form opener passes the shared
 * Conn and keeps isDialogOpen true while the dialog is up. ReloadGridData loads data through
 * LoadDataTables or LoadRequest.LoadData. It then rebinds the item lookup and the optional
 * photoGrid, which hold copies of the tables in dataSet. The receipt path runs validation, then
 * the online or offline payment form, then clears the order and prints. The static
 * EMD_Staffs.Actions.emd_receipt is cleared along each of these exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;

using System.IO;
using PluginInterface;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Views.Grid;

using EMD_Staffs;
using AdsPanel;
using PluginForms;
using System.Management;

using IO = System.IO;
using Encode = System.Text.Encoding;

using Ionic.Zip;
namespace RENVERA;

public sealed partial class MainForm : FormPlugin
{
	private void OpenProductBags(object sender, EventArgs e)
	{
		// ShowDialog blocks until the child closes, so the flag stays true for the dialog's whole
		// lifetime and drops only after Dispose; the other openers below follow the same pattern.
		this.isDialogOpen = true;
		Sto_Product_Bagts.PMain f = new Sto_Product_Bagts.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenCostRefresh(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		Sto_Refresh_Cost.PMain f = new Sto_Refresh_Cost.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenUserActionLog(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		tUserActionLog.PMain f = new tUserActionLog.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenPosMachines(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		tPosMachine.PMain f = new tPosMachine.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenPosMoveButsaalt(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		Pos_Move_Butsaalt.PMain f = new Pos_Move_Butsaalt.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		// The home grid reloads only when the dialog reports a database change and the
		// auto-refresh setting is on; both conditions must hold.
		if (f.IsDBChanged)
		{
			if (PluginInterface.FormPlugin.DefaultSettings.is_refresh_home_auto)
			{
				this.ReloadWithAutoLoad();
			}
		}
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenStockMoveButsaalt(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		Sto_Move_Butsaalt.PMain f = new Sto_Move_Butsaalt.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		if (f.IsDBChanged)
		{
			if (PluginInterface.FormPlugin.DefaultSettings.is_refresh_home_auto)
			{
				this.ReloadWithAutoLoad();
			}
		}
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenCashRegisters(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		tKass.PMain f = new tKass.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenStockMoveHistory(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		Sto_Move_History.PMain f = new Sto_Move_History.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenBuyOrders(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		// The field is set to null after Dispose below, so each call normally builds a fresh form
		// instead of reusing a disposed one.
		if (this.buyOrderForm == null)
		{
			this.buyOrderForm = new Sto_Order_Buy.PMain();
		}
		
		this.buyOrderForm.Conn = this.Conn;
		this.buyOrderForm.ShowDialog();
		this.buyOrderForm.Dispose();
		this.buyOrderForm = null;
		this.isDialogOpen = false;
	}

	private void OpenSentOrders(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		Sto_Order_Sent.PMain f = new Sto_Order_Sent.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenSellOrders(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		Sto_Order_Sell.PMain f = new Sto_Order_Sell.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenOfferOrders(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		// Same lifecycle as the buy order form: created on demand, disposed and nulled once the
		// dialog closes.
		if (this.offerOrderForm == null)
		{
			this.offerOrderForm = new Sto_Order_Offer.PMain();
		}
		
		this.offerOrderForm.Conn = this.Conn;
		this.offerOrderForm.ShowDialog();
		this.offerOrderForm.Dispose();
		this.offerOrderForm = null;
		this.isDialogOpen = false;
	}

	private void OpenJournal(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		Journal_Jor.PMain f = new Journal_Jor.PMain();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	private void OpenDataSend(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		FSendDataToEMYaam f = new FSendDataToEMYaam();
		f.Conn = this.Conn;
		f.ShowDialog();
		f.Dispose();
		this.isDialogOpen = false;
	}

	/// <summary>
	/// Lets a caller show the message, log it, do both or do neither; logging opens its own
	/// connection through LogWithInnerConnection rather than using Conn.
	/// </summary>
	private void ShowHomeMessage(string text, FormPlugin.HomeMessageType messageType, Color color, bool isBold, bool showOnHome, bool logToDb, TOnCustomMsgClick clickHandler, string hint, Font font)
	{
		if (showOnHome)
		{
			this.ShowHomeMessage(text, messageType, color, isBold, clickHandler, hint, font);
		}

		if (logToDb)
		{
			this.LogWithInnerConnection(text);
		}
	}

	/// <summary>
	/// The shorter overloads fill in defaults: black text, not bold, no click handler, an empty
	/// hint and no font.
	/// </summary>
	private void ShowHomeMessage(string text, FormPlugin.HomeMessageType messageType)
	{
		this.ShowHomeMessage(text, messageType, Color.Black, false, null);
	}

	private void ShowHomeMessage(string text, FormPlugin.HomeMessageType messageType, Color color)
	{
		this.ShowHomeMessage(text, messageType, color, false, null);
	}

	private void ShowHomeMessage(string text, FormPlugin.HomeMessageType messageType, Color color, bool isBold, TOnCustomMsgClick clickHandler)
	{
		this.ShowHomeMessage(text, messageType, color, isBold, clickHandler, String.Empty, null);
	}

	private void ShowHomeMessage(string text, FormPlugin.HomeMessageType messageType, Color color, bool isBold, TOnCustomMsgClick clickHandler, string hint, Font font)
	{
		// Caption carries the visible text, while MessageText (the hint) becomes part of the
		// label's identity in the Tag match below.
		HomeMessageItem item = new HomeMessageItem();
		item.HintColor = color;
		item.HintFont = font;
		item.IsBold = isBold;
		item.Caption = text;
		item.Owner = this;
		item.MessageType = messageType;
		item.MessageText = hint;
		item.ClickHandler = clickHandler;
		
		// When Program.IsLoaded is true the method returns here, and nothing is posted to the
		// panel.
		if (Program.IsLoaded)
		{
			return;
		}

		item.HintLabel = null;
		// An existing label is found by Tag equal to the type name plus the hint. For example,
		// type Zar with an empty hint matches Tag "Zar", so repeated Zar messages update one label
		// instead of adding another. Controls with a null-like Tag are skipped.
		foreach (Control control in this.messagePanel.Controls)
		{
			if (!FormPlugin.NULL.Contains(control.Tag))
			{
				if (control.Tag.ToString() == item.MessageType.ToString() + item.MessageText)
				{
					item.HintLabel = (LabelControl)control;					
					break;
				}
			}
		}

		if (item.HintLabel != null)
		{
			// && binds tighter than ||. The style is reapplied when the colour differs, when both
			// fonts are set and differ, or when no font is given and the label's boldness differs
			// from IsBold.
			if (item.HintLabel.ForeColor != item.HintColor || (item.HintLabel.Font != null && item.HintFont !=null && item.HintLabel.Font != item.HintFont || (item.HintFont==null && item.HintLabel.Font.Bold != item.IsBold))) 
			{
				// BeginInvoke queues the change on the panel's UI thread, so this method can run
				// off that thread. Any exception from posting, such as a panel with no handle yet,
				// is dropped.
				try
				{
					this.messagePanel.BeginInvoke(new Action(item.SetNewStyles));
				}
				catch { }
			}

			// Text is checked separately from style, so a label can get a new style, new text,
			// both or neither.
			if (item.HintLabel.Text != item.Caption)
			{
				try
				{
					this.messagePanel.BeginInvoke(new Action(item.SetNewText));
				}
				catch { }
			}
		}
		else
		{
			try
			{
				// No matching label exists, so the item adds a new one on the UI thread.
				this.messagePanel.BeginInvoke(new Action(item.AddHomeMessage));
			}
			catch {}
		}
	}

	private void LogWithInnerConnection(string str)
	{
		// A failed connect shows its message in red only when the message is non-empty. These
		// error calls use the three-argument overload, which never logs, so a logging failure
		// cannot recurse back into this method.
		FormPlugin.Common_Output result = ConnectToInnerDB("xs");
		if (!result.is_succeeded)
		{
			if (result.msg != String.Empty)
			{
				this.ShowHomeMessage(result.msg, FormPlugin.HomeMessageType.Text, Color.Red);
			}

			return;
		}

		if (result.object_result == null)
		{
			this.ShowHomeMessage("Conn aldaatai.", FormPlugin.HomeMessageType.Text, Color.Red);
			return;
		}

		SqlConnection conn=(SqlConnection)result.object_result;
		// The entry is always written with the notify flag false. The connection is closed
		// afterwards, and any error from Close is ignored.
		this.LogUserAction(str, conn, false);
		try
		{
			conn.Close();
		}
		catch{}
	}

	private void LogUserAction(string str, SqlConnection scon)
	{
		this.LogUserAction(str,scon,false);
	}

	private void LogUserAction(string str, SqlConnection scon, bool is_notify_item)
	{
		// In offline mode no database write happens; the text is shown on the home panel as a Log
		// message instead.
		if (this.ReadOfflineMode())
		{
			this.ShowHomeMessage(str, FormPlugin.HomeMessageType.Log);
			return;
		}

		SqlCommand scom = new SqlCommand("cSetHomeMessages", scon);
		scom.CommandType = CommandType.StoredProcedure;
		scom.Parameters.Add("mlabel_type", SqlDbType.NVarChar, 1000).Value = str;
		scom.Parameters.Add("mlabel_date", SqlDbType.DateTime).Value = DateTime.Now;
		scom.Parameters.Add("mis_notify_item", SqlDbType.Bit).Value = is_notify_item;
		scom.Parameters.Add("user_id", SqlDbType.Int).Value = PluginInterface.FormPlugin.DefaultSettings.suulgats_id;
		// Only SqlException is caught and shown as a Log message; any other exception from
		// ExecuteNonQuery leaves this method.
		try
		{
			scom.ExecuteNonQuery();
		}
		catch (SqlException se)
		{
			this.ShowHomeMessage("Refresh Home message aldaa" + se.Message, FormPlugin.HomeMessageType.Log);
		}
	}

	private void OpenInformForm(object sender, EventArgs e)
	{
		FInform.FInform f = new FInform.FInform();
		f.Is_In_Offline_Mode = this.ReadOfflineMode();
		// The form works on a copy of the item table, so its filters and edits do not touch
		// this.dataSet. Both of its grids share that one copy under different row filters.
		DataTable products = this.dataSet.Tables[this.ItemTableName].Copy();
		f.ds.Tables.Add(products);

		f.gcGridByProduct.DataSource = f.ds.Tables[this.ItemTableName];
		f.gvGridByProduct.ActiveFilterString = "IsNull(tulName,'')<>''";

		f.gcGridZahialah.DataSource = f.ds.Tables[this.ItemTableName];
		f.gvGridZahialah.ActiveFilterString = "IsNull(zahialahName,'')<>''";
					   
		f.Conn = this.Conn;
		f.ShowDialog();
		// The main grid reloads only if the form asks for it.
		if (f.refresh_parent_product_uld)
		{
			this.ReloadWithAutoLoad();
		}

		f.Dispose();
	}

	private void ReloadWithAutoLoad()
	{
		// The auto-load setting only decides the is_all flag; both branches do a full reload with
		// an empty key through the loading form.
		if (FormPlugin.DefaultSettings.IsAutoLoadUldegdel)
		{
			this.ReloadGridData(String.Empty, true,false);
		}
		else
		{
			this.ReloadGridData(String.Empty, false,false);
		}
	}
			
	private void ReloadGrid(object sender, EventArgs e)
	{
		this.ReloadGridData(String.Empty, true, false);
	}

	/// <summary>
	/// An empty pname means a full reload. A non-empty pname (a sale's FullId after payment)
	/// adjusts balances for that move instead. With is_load_products false, loading runs inside the
	/// loading form through LoadRequest.LoadData; with true, LoadDataTables runs directly on the
	/// calling thread.
	/// </summary>
	private void ReloadGridData(string pname, bool is_all, bool is_load_products)
	{
		LoadRequest state = new LoadRequest();
		state.Owner = this;
		state.Key = pname;
		state.LoadAll = is_all;

		if (!is_load_products)
		{
			PluginInterface.FormPlugin.ShowLoading(
					new PluginInterface.FLoadingForm.TheProcess(
						state.LoadData
					)
				, "Мэдээлэл ачааллаж байна....."
			);
		}
		else
		{
			this.LoadDataTables(state.Key, state.LoadAll);
		}				
					
		if (state.Key == String.Empty)
		{
			// The lookup is unbound first and rebound only if the item table exists, so a missing
			// table leaves it empty.
			this.itemLookUp.Properties.DataSource = null;
			if(this.dataSet.Tables.IndexOf(this.ItemTableName) >= 0)
			{
				this.itemLookUp.Properties.DataSource = this.dataSet.Tables[this.ItemTableName];
			}

			if (this.photoGrid != null)
			{
				this.photoGrid.warehouse_id = PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id;
				DataTable dt_p = new DataTable(this.photoGrid.tProductList);
				dt_p = this.dataSet.Tables[this.ItemTableName].Copy();

				DataTable dt_b = new DataTable(this.photoGrid.tBarcodes);
				dt_b = this.dataSet.Tables[this.BarcodeTableName].Copy();

				// Tables with the grid's list names are removed before the fresh copies are added,
				// because DataSet.Tables.Add throws on a duplicate table name.
				if (this.photoGrid.ds.Tables.IndexOf(this.photoGrid.tProductList) >= 0)
				{
					this.photoGrid.ds.Tables.Remove(this.photoGrid.tProductList);
				}

				if (this.photoGrid.ds.Tables.IndexOf(this.photoGrid.tBarcodes) >= 0)
				{
					this.photoGrid.ds.Tables.Remove(this.photoGrid.tBarcodes);
				}

				this.photoGrid.ds.Tables.Add(dt_p);
				this.photoGrid.ds.Tables.Add(dt_b);
				this.photoGrid.RefreshGrid();
			}

			if (this.useSeries || this.seriesAutoFifo)
			{
				// The worker is created and its handlers attached only once. It is queued in
				// pendingJobs under the job name only if HasWorker does not already find it, so
				// repeated reloads do not queue it twice.
				if (this.batchLoadWorker == null)
				{
					this.batchLoadWorker = new BackgroundWorker();
					this.batchLoadWorker.DoWork += new DoWorkEventHandler(LoadBatchTableWork);
					this.batchLoadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnBatchLoadCompleted);
				}

				if (!this.HasWorker(this.batchLoadWorker))
				{
					this.pendingJobs.Add(new WorkerState(this.batchLoadWorker, "RefreshBagtaaxMedeelel"));
				}
			}
			
		}
		else
		{
			// After a sale only the photo grid's balance figures are refreshed. The batch table is
			// synced for that move; on failure the message is logged and the row-count label below
			// is not updated.
			if (this.photoGrid != null)
			{
				this.photoGrid.RefreshOnlyUldegdel();
			}

			if (this.useSeries || this.seriesAutoFifo)
			{
				Common_Output result = this.SyncBatchTable(state.Key);
				if (!result.is_succeeded)
				{
					this.LogWithInnerConnection(result.msg);
					return;
				}
			}
		}   
		
		if (this.dataSet.Tables.IndexOf(this.ItemTableName) >= 0)
		{
			// Counts item rows whose tulName is non-empty. Three such rows give a Zar label ending
			// in 3; zero rows blank the same Zar label, because an empty hint gives the same Tag.
			int tooDt = this.dataSet.Tables[this.ItemTableName].Select("IsNull(tulName,'')<>''").Length;
			if (tooDt > 0)
			{
				this.ShowHomeMessage("Ялгаатай дата: " + tooDt.ToString(), FormPlugin.HomeMessageType.Zar);
			}
			else
			{
				this.ShowHomeMessage(String.Empty, FormPlugin.HomeMessageType.Zar);
			}
		}
	}

	private void LoadDataTables(string pname, bool is_all)
	{
		// Both editors are cleared first so no selection points at rows about to be reloaded.
		barcodeEdit.EditValue = null;
		itemLookUp.EditValue = null;

		if (!this.ReadOfflineMode())
		{
			if (pname == String.Empty)
			{
				// Online full reloads refresh the barcode table and write it with its schema to
				// barcodeCachePath. A failed write is ignored, so the cache file keeps its
				// previous contents.
				if (FormPlugin.DBRes.Fill(this.dataSet, "posma_moveDay_bizLocation_barcodeChangeList", this.BarcodeTableName))
				{
					try
					{
						this.dataSet.Tables[this.BarcodeTableName].WriteXml(this.barcodeCachePath, XmlWriteMode.WriteSchema);
					}
					catch { }
				}
			}
		}
		else
		{
			// Offline, the barcode table is read from the cache file whatever pname is. The table
			// is created first if absent, and read errors go to SetOrShowErrMsg.
			if (IO.File.Exists(this.barcodeCachePath))
			{
				if (dataSet.Tables.IndexOf(this.BarcodeTableName) < 0)
				{
					DataTable dt_b = new DataTable(this.BarcodeTableName);
					dataSet.Tables.Add(dt_b);
				}

				try
				{
					dataSet.Tables[this.BarcodeTableName].ReadXml(this.barcodeCachePath);
				}
				catch (Exception e)
				{
					FormPlugin.SetOrShowErrMsg(e.Message);
				}
			}
		}

		if (pname == String.Empty)
		{
			if (dataSet.Tables.IndexOf(this.ItemTableName) >= 0)
			{
				// Existing item rows are cleared before reloading. Offline with no cache file, the
				// table therefore stays empty.
				dataSet.Tables[this.ItemTableName].Rows.Clear();
			}

			if (this.ReadOfflineMode())
			{
				if (IO.File.Exists(this.itemCachePath))
				{
					if (dataSet.Tables.IndexOf(this.ItemTableName) < 0)
					{
						DataTable dt_p = new DataTable(this.ItemTableName);
						dataSet.Tables.Add(dt_p);
					}

					try
					{
						this.dataSet.Tables[this.ItemTableName].ReadXml(this.itemCachePath);
					}
					catch (Exception e)
					{
						FormPlugin.SetOrShowErrMsg(e.Message);
					}						
				}
			}
			else
			{
				List<SqlParameter> paramList = new List<SqlParameter>();

				// The active warehouse id is sent as see_all_products, and is_all is passed
				// through unchanged.
				FormPlugin.AddParam(paramList, new SqlParameter("see_all_products", SqlDbType.Int)).Value = PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id;
				FormPlugin.AddParam(paramList, new SqlParameter("is_all", SqlDbType.Bit)).Value = is_all;

				if (FormPlugin.fillQuery12(this.dataSet, "posma_uldegdelNUnuudur", this.ItemTableName, this.Conn, paramList, null, CommandType.StoredProcedure))
				{
					try
					{
						this.dataSet.Tables[this.ItemTableName].WriteXml(this.itemCachePath, XmlWriteMode.WriteSchema);
					}
					catch { }
				}					
			}
		}
		else
		{
			if (!this.ReadOfflineMode())
			{
				List<SqlParameter> moveParams = new List<SqlParameter>();
				FormPlugin.AddParam(moveParams, new SqlParameter("@move_type", SqlDbType.NVarChar)).Value = pname;

				// For the given move, sums too minus tooful per barcode and skips zero nets. The
				// result goes into the "pendingPayments" table, which ShowProductPhoto also fills.
				// Offline, this branch does nothing.
				if (!FormPlugin.fillQuery12(this.dataSet, "select tulult.barcode,sum(isnull(tulult.too,0)-isnull(tooful,0)) as too from tulult where tulult.move_type=@move_type and (isnull(tulult.too,0)-isnull(tooful,0))<>0 group by tulult.barcode", "pendingPayments", this.Conn, moveParams, null, CommandType.Text))
				{
					return;
				}							
				
				foreach (DataRow in_dt in this.dataSet.Tables["pendingPayments"].Rows)
				{
					// Each net is subtracted from the first matching row's uldegdel, here and in
					// the photo grid's list. For example, too 5 and tooful 2 give a net of 3, so
					// uldegdel 10 becomes 7. A barcode with no matching row is skipped.
					DataRow[] invenArr = this.dataSet.Tables[this.ItemTableName].Select(@"barcode='" + in_dt["barcode"].ToString() + @"'");
					if (invenArr.Length > 0)
					{
						invenArr[0]["uldegdel"] = System.Convert.ToDecimal(invenArr[0]["uldegdel"]) - System.Convert.ToDecimal(in_dt["too"]);
					}

					if (this.photoGrid != null)
					{
						DataRow[] grid_arr = this.photoGrid.ds.Tables[this.photoGrid.tProductList].Select(@"barcode='" + in_dt["barcode"].ToString() + @"'");
						if (grid_arr.Length > 0)
						{
							grid_arr[0]["uldegdel"] = System.Convert.ToDecimal(grid_arr[0]["uldegdel"]) - System.Convert.ToDecimal(in_dt["too"]);
						}
					}
				}
			}
		}
	}
			
	private void DeleteAllRows(object sender, EventArgs e)
	{
		// When the AdsPanel flag forbids this action, the order is left untouched.
		if (AdsPanel.AdsPanel.is_forbid_posmain_f8)
		{
			return;
		}
		
		// A log entry is written for each row the grid view currently exposes before the order is
		// cleared.
		for (int i = 0; i < this.gridView.RowCount; i++)
		{
			this.WriteLogEntry(this.gridView.GetDataRow(i)["barcode"].ToString(),
					this.gridView.GetDataRow(i)["nemeltName"].ToString(),
					this.gridView.GetDataRow(i)["zar"].ToString(),
					this.gridView.GetDataRow(i)["ehniiUldegdel"]);
		}

		this.ClearOrder();
	}

	private void ConfirmReceipt(object sender, EventArgs e)
	{
		// The barcode editor is focused and its text selected first, so scanning can resume there
		// after any message or dialog.
		this.barcodeEdit.Select();
		this.barcodeEdit.SelectAll();

		string errors = this.BuildValidationErrors();
		if (errors != String.Empty)
		{
			MessageBox.Show(this, errors, "Анхаарал татна уу", MessageBoxButtons.OK, MessageBoxIcon.Information);
			// With an active emd_receipt, a failed validation also discards the order.
			if (EMD_Staffs.Actions.emd_receipt != null)
			{
				this.ClearOrder();
			}

			return;
		}

		this.isDialogOpen = true;
		if (!this.ReadOfflineMode())
		{
			this.OpenReceiptForm(String.Empty, String.Empty);
		}
		else
		{
			FTulult.FTulbur_Offline f = new FTulult.FTulbur_Offline();
			f.dt_grid = this.itemsTable;
			f.Owner = this;

			if (f.ShowDialog() == DialogResult.OK)
			{
				// The offline form's move tables and revised sale date are copied before the form
				// is disposed, so the offline print can still use them.
				lastOfflineMoves = f.dt_moves.Copy();
				lastOfflineMoveLines = f.dt_move_lines.Copy();
				lastOfflineSaleDate = base.ReviseDateTime(f.deDate.DateTime, f.systemdate, false);

				this.marginEdit.Value = f.tbTulsunDun.Value;
				this.changeEdit.Value = f.tbHariult.Value;
				f.Dispose();

				this.showsPaidSale = true;

				if (FormPlugin.DefaultSettings.IsPrintBarimt)
				{
					// Printing happens before ClearOrder.
					this.PrintOfflineTalons(-1);
				}

				this.ClearOrder();
			}
			else
			{
				f.Dispose();
			}
		}
		
		this.isDialogOpen = false;
	}

	private string BuildValidationErrors()
	{
		string errors = String.Empty;
		// An empty order returns this single message at once, so the later checks never see zero
		// rows.
		if (this.itemsTable.Rows.Count <= 0)
		{
			errors += StringTable.sj(137631057);
			return errors;
		}

		if (this.isLocked)
		{
			foreach (DataRow row in this.itemsTable.Rows)
			{
				// available is the product's balance times the row's ratio, with a ratio of 0
				// treated as 1. With series in use it is read from the row instead, and it stays 0
				// if that value is null. For example, a balance of 2 with ratio 6 gives 12, so a
				// quantity of 13 adds an error. Both sides are rounded to 4 places before the
				// comparison.
				decimal available = 0;
				decimal quantity = System.Convert.ToDecimal(row["too"]);
				decimal ratio = System.Convert.ToDecimal(row[StringTable.sj(137674963)]);
				if (ratio == 0)
				{
					ratio = 1;
				}

				if (!this.useSeries)
				{
					DataRow product = this.dataSet.Tables[this.ItemTableName].Select(StringTable.sj(137633465) + row[StringTable.sj(137675087)].ToString())[0];
					available = System.Convert.ToDecimal(product["uldegdel"]) * ratio;
				}
				else if (!FormPlugin.NULL.Contains(row[StringTable.sj(137674863)]))
				{
					available = System.Convert.ToDecimal(row[StringTable.sj(137674863)]);
				}

				if (Math.Round(available, 4) - Math.Round(quantity, 4) < 0)
				{
					errors = errors + StringTable.sj(137630878) + row["zar"].ToString() + StringTable.sj(137630854);
				}

				string expiryKey = StringTable.sj(137675093);
				// This second row rule applies only without an active emd_receipt and when the
				// expiryKey column holds a non-empty value. It adds an error when one named column
				// is below another.
				if (EMD_Staffs.Actions.emd_receipt == null
					&& !FormPlugin.NULL.Contains(row[expiryKey])
					&& row[expiryKey].ToString() != String.Empty
					&& System.Convert.ToDecimal(row[StringTable.sj(137674841)]) < System.Convert.ToDecimal(row[StringTable.sj(137675108)]))
				{
					errors = errors + StringTable.sj(137630878) + row["zar"].ToString() + StringTable.sj(137630737);
				}
			}
		}

		string groupColumn = StringTable.sj(137674757);
		string firstGroup = StringTable.sj(137631624);
		// Rows always exist at this point, so firstGroup always becomes the first row's value.
		// Each later row with a different group adds an error: rows A, A, B give one error, for
		// the third row.
		if (this.itemsTable.Rows.Count > 0)
		{
			firstGroup = this.itemsTable.Rows[0][groupColumn].ToString();
		}

		foreach (DataRow row in this.itemsTable.Rows)
		{
			if (row[groupColumn].ToString() != firstGroup)
			{
				errors = errors + StringTable.sj(137630878) + row["zar"].ToString() + StringTable.sj(137631743);
			}
		}

		return errors;
	}

	private void OpenReceiptForm(string guid, string ehealth_jor_key)
	{
		FTulult.PMain f = new FTulult.PMain();
		f.Conn = this.Conn;
		f.Owner = this;
		f.guid = guid;
		f.ehealth_jor_key = ehealth_jor_key;
		// The form receives a copy of the lines, so ResetOrder below can reset the order while the
		// form still holds them.
		f.dt_grid = this.itemsTable.Copy();
		f.IsPartner1 = this.IsPartnerOne;
		if (EMD_Staffs.Actions.emd_receipt != null || ehealth_jor_key != String.Empty)
		{
			this.ResetOrder(false);
		}
		
		f.ShowDialog();
		// A non-empty full_id marks a completed payment. IsForcePrint and the amounts are read
		// before Dispose.
		if (f.full_id != String.Empty)
		{
			this.FullId = f.full_id;
			bool IsForcePrint = f.IsForcePrint;
			
			this.marginEdit.Value = f.tbTulsunDun.Value;
			this.changeEdit.Value = f.tbHariult.Value;

			f.Dispose();
			this.showsPaidSale = true;

			// The emd_receipt's details are cleared and the static reference is nulled on both the
			// success and the cancel path.
			if (EMD_Staffs.Actions.emd_receipt != null)
			{
				if (EMD_Staffs.Actions.emd_receipt.receiptDetails != null)
				{
					EMD_Staffs.Actions.emd_receipt.receiptDetails.Clear();
				}

				EMD_Staffs.Actions.emd_receipt = null;
			}

			this.ClearOrder();
			// Reloading with the sale's FullId and is_load_products true takes the
			// balance-subtraction path without the loading form.
			if (FormPlugin.DefaultSettings.IsCalcMinus)
			{
				this.ReloadGridData(this.FullId, true, true);
			}

			if (FormPlugin.DefaultSettings.IsPrintBarimt || IsForcePrint)
			{
				this.PrintTalons(-1);
			}
		}
		else
		{
			// On cancel, the order is cleared only if the form asks for it.
			if (f.is_deleteposmove_grid)
			{
				this.ClearOrder();
			}
			
			f.Dispose();

			if (EMD_Staffs.Actions.emd_receipt != null)
			{
				if (EMD_Staffs.Actions.emd_receipt.receiptDetails != null)
				{
					EMD_Staffs.Actions.emd_receipt.receiptDetails.Clear();
				}

				EMD_Staffs.Actions.emd_receipt = null;
			}
		}
	}
			
	private void PrintLastReceipt(object sender, EventArgs e)
	{
		if (!this.ReadOfflineMode())
		{
			// Online, nothing prints until a sale has set FullId. Offline, the offline print runs
			// regardless.
			if (this.FullId == String.Empty)
			{
				return;
			}
		}
		
		if (!this.ReadOfflineMode())
		{
			this.PrintTalons(-1);
			return;
		}
		
		this.PrintOfflineTalons(-1);			
	}
	
	private void EditFocusedRowQtyClick(object sender, EventArgs e)
	{
		// Both forward to the real handlers with null sender and event arguments.
		EditFocusedRowQty(null, null);
	}

	private void DeleteFocusedRowClick(object sender, EventArgs e)
	{
		DeleteFocusedRow(null, null);
	}

	private void OpenDocumentEditor(object sender, EventArgs e)
	{
		// Both stored credentials must be non-blank after Trim, or the editor is not opened.
		if (FormPlugin.DefaultSettings.nd_username.Trim().Length == 0 || FormPlugin.DefaultSettings.nd_password.Trim().Length == 0)
		{
			MessageBox.Show(this, StringTable.sj(137631596));
			return;
		}

		this.isDialogOpen = true;
		ND_Jor.PMain f = new ND_Jor.PMain();
		f.Conn = this.Conn;

		// Copies are renamed explicitly so the form can find them under the main table names.
		DataTable products = this.dataSet.Tables[this.ItemTableName].Copy();
		products.TableName = this.ItemTableName;
		f.ds.Tables.Add(products);

		DataTable barcodes = this.dataSet.Tables[this.BarcodeTableName].Copy();
		barcodes.TableName = this.BarcodeTableName;
		f.ds.Tables.Add(barcodes);

		if (f.ShowDialog() == DialogResult.OK)
		{
			if (f.IsDBChanged)
			{
				// When the form changed data, the main barcode table is replaced by the form's
				// copy. The old table is removed first to avoid a duplicate name.
				if (this.dataSet.Tables.IndexOf(this.BarcodeTableName) >= 0)
				{
					this.dataSet.Tables.Remove(this.BarcodeTableName);
				}

				DataTable changed = f.ds.Tables[this.BarcodeTableName].Copy();
				changed.TableName = this.BarcodeTableName;
				this.dataSet.Tables.Add(changed);
			}

			this.ResetOrder(false);
			foreach (DataRow detail in f.ds.Tables[f.tDetails].Rows)
			{
				if (FormPlugin.NULL.Contains(detail[StringTable.sj(137675087)]))
				{
					continue;
				}

				// Details with a null key or zero quantity are skipped. A null price or amount
				// counts as 0, and a null or zero ratio as 1.
				decimal quantity = 0;
				decimal price = 0;
				decimal amount = 0;
				decimal ratio = 1;

				if (!FormPlugin.NULL.Contains(detail["too"]))
				{
					quantity = System.Convert.ToDecimal(detail["too"]);
				}

				if (quantity == 0)
				{
					continue;
				}

				string priceColumn = StringTable.sj(137674889);
				if (!FormPlugin.NULL.Contains(detail[priceColumn]))
				{
					price = System.Convert.ToDecimal(detail[priceColumn]);
				}

				string amountColumn = StringTable.sj(137631245);
				if (!FormPlugin.NULL.Contains(detail[amountColumn]))
				{
					amount = System.Convert.ToDecimal(detail[amountColumn]);
				}

				string ratioColumn = StringTable.sj(137674963);
				if (!FormPlugin.NULL.Contains(detail[ratioColumn]))
				{
					ratio = System.Convert.ToDecimal(detail[ratioColumn]);
				}

				if (ratio == 0)
				{
					ratio = 1;
				}

				this.barcodeEdit.EditValue = detail["nemeltName"].ToString();
				this.priceEdit.Value = price;
				this.quantityEdit.Value = quantity * ratio;
				// For example, quantity 2, ratio 10, price 5 and amount 100 give quantityEdit 20,
				// a unit price of 50, and 100 / (2 / 10) = 500 as the next argument.
				this.AddReceiptLine(detail["nemeltName"].ToString(), quantity, -1m, price * ratio, amount / (quantity / ratio), false, DBNull.Value);
			}

			// With lines present, the form is disposed before ConfirmReceipt reopens the payment
			// flow. Otherwise any emd_receipt is cleared.
			if (this.itemsTable.Rows.Count > 0)
			{
				f.Dispose();
				this.ConfirmReceipt(null, null);
			}
			else if (EMD_Staffs.Actions.emd_receipt != null)
			{
				if (EMD_Staffs.Actions.emd_receipt.receiptDetails != null)
				{
					EMD_Staffs.Actions.emd_receipt.receiptDetails.Clear();
				}

				EMD_Staffs.Actions.emd_receipt = null;
			}
		}
		else if (EMD_Staffs.Actions.emd_receipt != null)
		{
			if (EMD_Staffs.Actions.emd_receipt.receiptDetails != null)
			{
				EMD_Staffs.Actions.emd_receipt.receiptDetails.Clear();
			}

			EMD_Staffs.Actions.emd_receipt = null;
		}

		// The IsDisposed guard skips a second Dispose when the form was already disposed before
		// ConfirmReceipt.
		if (f != null && !f.IsDisposed)
		{
			f.Dispose();
		}

		this.isDialogOpen = false;
	}

	private void ShowPriceView(object sender, EventArgs e)
	{
		AdsPanel.FSeePrice f = new AdsPanel.FSeePrice();
		// With several warehouses, the price view gets no product table.
		if (!this.hasSeveralWarehouses)
		{
			DataTable products = this.dataSet.Tables[this.ItemTableName].Copy();
			f.ds.Tables.Add(products);
		}

		f.Conn = this.Conn;
		if (f.ShowDialog() == DialogResult.OK)
		{
			// The barcode editor is refocused only after an OK close.
			barcodeEdit.Select();
			barcodeEdit.SelectAll();
		}

		f.Dispose();
	}

	private void ShowProductPhoto(object sender, EventArgs e)
	{
		if (FormPlugin.NULL.Contains(itemLookUp.EditValue))
		{
			return;
		}

		// A value that cannot convert to an int ends the method silently.
		int key = -1;
		try
		{
			key = System.Convert.ToInt32(itemLookUp.EditValue);
		}
		catch
		{
			return;
		}

		DataRow dr = this.dataSet.Tables[this.ItemTableName].Select("barcode_id=" + key.ToString())[0];

		List<SqlParameter> paramList = new List<SqlParameter>();
		FormPlugin.AddParam(paramList, new SqlParameter("barcode", SqlDbType.NVarChar, 50)).Value = dr["barcode"];
		// The property values go into the shared "pendingPayments" table; with no rows, no viewer
		// is shown, and otherwise the first row's FileName_ is passed.
		FormPlugin.fillQuery12(this.dataSet, "posma_getCommodityPropertyValue", "pendingPayments", paramList);

		if (this.dataSet.Tables["pendingPayments"].Rows.Count == 0)
		{
			return;
		}

		FPhotoViewer f = new FPhotoViewer();
		f.Conn = this.Conn;
		f.group_num = dr["nemeltName"].ToString();
		f.file_name = this.dataSet.Tables["pendingPayments"].Rows[0]["FileName_"].ToString();
		f.ShowDialog();
		f.Dispose();
	}

	private void ToggleProductPhotoPanel(object sender, EventArgs e)
	{
		// Compact layout narrows the panel and tears down photoGrid, setting it to null, so
		// ReloadGridData's photoGrid branches are skipped until the panel is shown again.
		this.isCompactLayout = !this.isCompactLayout;

		if (this.isCompactLayout)
		{
			this.gridPanel.Width = 230;
			if (photoGrid != null)
			{
				photoGrid.ClearGrid();
				photoGrid.ds.Tables.Clear();
				photoGrid.ds.Dispose();
				photoGrid.Dispose();
				photoGrid = null;
			}
		}
		else
		{
			this.gridPanel.Width = 450;
			// A new grid gets copies of the current tables. SubmitBarcode is attached to its
			// product choice, and it is docked into gridPanel before LoadThings runs.
			photoGrid = new _ProductPhotoGrid();
			photoGrid.Conn = this.Conn;
			photoGrid.warehouse_id = PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id;
			DataTable dt_p = new DataTable(photoGrid.tProductList);
			dt_p = this.dataSet.Tables[this.ItemTableName].Copy();

			DataTable dt_b = new DataTable(photoGrid.tBarcodes);
			dt_b = this.dataSet.Tables[this.BarcodeTableName].Copy();

			photoGrid.ds.Tables.Add(dt_p);
			photoGrid.ds.Tables.Add(dt_b);

			photoGrid._productChoosed += new _ProductPhotoGrid._ProductChoosed(SubmitBarcode);
			photoGrid.Parent = this.gridPanel;
			photoGrid.BringToFront();
			photoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			photoGrid.LoadThings();
		}
	}
}
