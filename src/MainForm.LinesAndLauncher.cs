/*
 * Turns a scanned barcode into receipt lines and launches other modules by name. AddReceiptLine
 * resolves the barcode to an item row and, when the warehouse flags loaded by LoadSettings call
 * for it, picks stock batches through a series dialog. It then adds or updates one receipt line
 * per batch, pricing it through CalculateUnitPrice and FillReceiptRow. RunModuleIfAllowed checks a
 * per-user permission table and then goes through LaunchModuleInForm, which uses the cached lookup
 * in FindFormType to find a form type, passes it the connection, shows it and disposes it.
 * OnFormLoad hooks RunModuleIfAllowed and the other handlers onto static plugin events.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using PluginForms;
using PluginInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using System.Net;
using System.Net.Security;
using AdsPanel; 
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
namespace RENVERA;

public sealed partial class MainForm : FormPlugin
{
	/// <summary>
	/// A null unitPrice means the price is computed from the item row. A non-null marketDiscount
	/// marks a market line: the series dialog is skipped, the discount comes from that value, and
	/// warehouse_id becomes "MARKET". The discount argument reaches only newly added lines; merged
	/// lines pass -1 so FillReceiptRow works the discount out again.
	/// </summary>
	private void AddReceiptLine(string barcode, decimal quantity, decimal discount, object unitPrice, object marketDiscount, bool resetEmdReceipt, object loading)
	{

		// A barcode of "." returns before the EMD receipt reset and before the empty check, so it
		// changes nothing.
		if (barcode == ".")
		{
			return;
		}
		// The reset runs before any check on the barcode, so an empty or unknown barcode still
		// drops the held EMD receipt. The details list is emptied on the object itself before the
		// reference is cleared.
		if (resetEmdReceipt && EMD_Staffs.Actions.emd_receipt != null)
		{
			if (EMD_Staffs.Actions.emd_receipt.receiptDetails != null)
			{
				EMD_Staffs.Actions.emd_receipt.receiptDetails.Clear();
			}
			EMD_Staffs.Actions.emd_receipt = null;
		}
		if (barcode.Length == 0)
		{
			MessageBox.Show(this, "Илэрц/Баркод хоосон байна...");
			return;
		}
		// Only barcode rows whose order_detail_id is null or not positive match, and the first
		// match decides the product.
		DataRow[] barcodeRows = dataSet.Tables[BarcodeTableName].Select("barcode= " + FormPlugin.EscapeEqualOperator(barcode) + " and isnull(order_detail_id,0)<=0");
		if (barcodeRows.Length == 0)
		{
			MessageBox.Show(this, barcode + " ийм илэрц/баркод байхгүй байна");
			return;
		}
		// An item missing from the item table returns without any message, unlike the barcode
		// checks above.
		DataRow[] itemRows = dataSet.Tables[ItemTableName].Select("product_id= " + FormPlugin.EscapeEqualOperator(barcodeRows[0]["product_id"].ToString()) + " and isnull(order_detail_id,0)<=0");
		if (itemRows.Length == 0)
		{
			return;
		}
		DataRow item = itemRows[0];
		if (FormPlugin.NULL.Contains(item["price"]) || Convert.ToDecimal(item["price"]) <= 0m)
		{
			FormPlugin.SetOrShowErrMsg("Барааны үлдэгдэл + маркеттинг байхгүй байна...");
			return;
		}
		string productId = item["product_id"].ToString();
		// seq is the key that later finds receipt lines already holding this item.
		int seq = Convert.ToInt32(item["seq"]);
		// Holds one row per batch to book. It starts as a single row carrying the requested
		// quantity with no batch, price or expiry, so without series handling the whole quantity
		// becomes one line with empty batch fields.
		DataTable batchLines = new DataTable();
		batchLines.Columns.Add("group_num", typeof(string));
		batchLines.Columns.Add("price", typeof(decimal));
		batchLines.Columns.Add("exp_date", typeof(DateTime));
		batchLines.Columns.Add("in_qty", typeof(decimal));
		batchLines.Columns.Add("qty", typeof(decimal));
		batchLines.Rows.Add(batchLines.NewRow());
		batchLines.Rows[0]["qty"] = quantity;
		// Batch selection runs only online, and only when LoadSettings enabled series use or
		// automatic FIFO for the active warehouse.
		if (!ReadOfflineMode())
		{
			if (useSeries || seriesAutoFifo)
			{
				FChooseSeriesNo fChooseSeriesNo = new FChooseSeriesNo
				{
					Conn = base.Conn,
					group_num = productId,
					warehouse_id = DefaultSettings.active_warehouse_id,
					tbQtyZarlaga = {
						Value = quantity
					},
					is_choose_only_one_row = false,
					is_use_InQty = true
				};
				bool usesLocalBatches = false;
				// Local batches are sorted by exp_date so the earliest expiry is checked first. If
				// that row has no date, the local table is ignored and the server path below is
				// used.
				if (dataSet.Tables.IndexOf(batchTableName) >= 0)
				{
					DataRow[] batchRows = dataSet.Tables[batchTableName].Select("product_id= " + FormPlugin.EscapeEqualOperator(productId) + " and isnull(order_detail_id,0)<=0", "exp_date");
					if (batchRows.Length != 0)
					{
						if (!FormPlugin.NULL.Contains(batchRows[0]["exp_date"]))
						{
							DateTime earliestExpiry = Convert.ToDateTime(batchRows[0]["exp_date"]);
							Common_Output statusResult = QueryWarehouseStatus(productId, earliestExpiry);
							// A failed status query aborts the whole add after disposing the
							// dialog.
							if (!statusResult.is_succeeded)
							{
								fChooseSeriesNo.Dispose();
								FormPlugin.SetOrShowErrMsg(statusResult.msg);
								return;
							}
							// A false status result fills the dialog's series table from the local
							// batch rows instead of the server. usesLocalBatches then skips both
							// LoadSeries and SyncTableRows later on.
							if (!statusResult.bool_result)
							{
								fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Rows.Clear();
								DataRow[] localBatches = dataSet.Tables[batchTableName].Select("product_id= " + FormPlugin.EscapeEqualOperator(productId) + " and isnull(order_detail_id,0)<=0");
								foreach (DataRow batchRow in localBatches)
								{
									DataRow seriesRow = fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].NewRow();
									seriesRow["seq"] = batchRow["seq"];
									seriesRow["product_id"] = batchRow["product_id"];
									seriesRow["group_num"] = batchRow["group_num"];
									seriesRow["price"] = batchRow["price"];
									seriesRow["exp_date"] = batchRow["exp_date"];
									seriesRow["qty"] = batchRow["qty"];
									// Rows start unused, so the selection comes from the user or
									// from SelectProperRow.
									seriesRow["used"] = false;
									fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Rows.Add(seriesRow);
								}
								usesLocalBatches = true;
							}
						}
					}
				}
				// Receipt lines that already hold this product are passed to the dialog as used
				// series, tagged "C". On receipt lines et_order_num holds the batch price and
				// in_qty holds the quantity taken.
				foreach (DataRow line in itemsTable.Rows)
				{
					if (line["product_id"].ToString() == productId)
					{
						DataRow usedRow = fChooseSeriesNo.dtTemp_Used_Series.NewRow();
						usedRow["group_num"] = line["group_num"];
						usedRow["price"] = line["et_order_num"];
						usedRow["exp_date"] = line["exp_date"];
						usedRow["exp_qty"] = line["in_qty"];
						usedRow["source_table_type"] = "C";
						fChooseSeriesNo.dtTemp_Used_Series.Rows.Add(usedRow);
					}
				}
				DialogResult dialogResult = DialogResult.None;
				// The dialog is shown only for non-market lines when the warehouse asks for it.
				// Otherwise rows are picked automatically, LoadSeries runs behind the loading
				// indicator unless local batches were used, and the outcome counts as OK.
				if (showSeriesDialog && marketDiscount == null)
				{
					dialogResult = fChooseSeriesNo.ShowDialog();
				}
				else
				{
					if (!usesLocalBatches)
					{
						bool loadFailed = false;
						fChooseSeriesNo.is_use_series = useSeries;
						fChooseSeriesNo.is_series_auto_fifo = seriesAutoFifo;
						fChooseSeriesNo.is_show_series = showSeriesDialog;
						ShowLoading(delegate
						{
							loadFailed = !fChooseSeriesNo.LoadSeries();
						}, "Гарала шүүж байна...");
						if (loadFailed)
						{
							fChooseSeriesNo.Dispose();
							return;
						}
					}
					fChooseSeriesNo.SelectProperRow(false);
					dialogResult = DialogResult.OK;
				}
				// For server-loaded series, every row takes the dialog's date_end as exp_date and
				// the product's rows go to SyncTableRows. This runs before the dialog result is
				// checked, so it happens even when the user cancels.
				if (!usesLocalBatches)
				{
					if (!fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Columns.Contains("exp_date"))
					{
						fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Columns.Add("exp_date", typeof(DateTime));
					}
					foreach (DataRow seriesRow in fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Rows)
					{
						seriesRow["exp_date"] = fChooseSeriesNo.date_end;
					}
					Common_Output syncResult = SyncTableRows(productId, fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Select("product_id= " + FormPlugin.EscapeEqualOperator(productId) + " and isnull(order_detail_id,0)<=0"), true);
					if (!syncResult.is_succeeded)
					{
						fChooseSeriesNo.Dispose();
						FormPlugin.SetOrShowErrMsg(syncResult.msg);
						return;
					}
				}
				// Each used row becomes a batch line: in_qty takes the batch's qty and qty takes
				// exp_qty, the amount taken from it. The taken amounts must add up to the
				// requested quantity at 4 decimals. For example, 3 + 2 against a request of 5
				// passes, while 3 + 1 aborts with an error.
				if (dialogResult == DialogResult.OK)
				{
					batchLines.Rows.Clear();
					decimal chosenTotal = 0m;
					foreach (DataRow chosenRow in fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Rows)
					{
						if (!FormPlugin.NULL.Contains(chosenRow["used"]) && Convert.ToBoolean(chosenRow["used"]))
						{
							DataRow batchLine = batchLines.NewRow();
							batchLine["group_num"] = chosenRow["group_num"];
							batchLine["price"] = chosenRow["price"];
							batchLine["exp_date"] = chosenRow["exp_date"];
							batchLine["in_qty"] = chosenRow["qty"];
							batchLine["qty"] = chosenRow["exp_qty"];
							if (!FormPlugin.NULL.Contains(chosenRow["exp_qty"]))
							{
								chosenTotal += Convert.ToDecimal(chosenRow["exp_qty"]);
							}
							batchLines.Rows.Add(batchLine);
						}
					}
					if (Math.Round(chosenTotal, 4) != Math.Round(quantity, 4))
					{
						fChooseSeriesNo.Dispose();
						FormPlugin.SetOrShowErrMsg("Гарала зөрлөө.\nШүүгдсэн гаралын тоо=" + string.Format("{0:n4}", quantity) + " тэнцэхгүй байна.");
						return;
					}
				}
				else
				{
					// A cancelled dialog aborts without adding anything.
					fChooseSeriesNo.Dispose();
					return;
				}
				fChooseSeriesNo.Dispose();
			}
		}
		// A batch line merges into an existing receipt line with the same seq, group_num and batch
		// price, where a null price counts as 0. Only the first match is used, and its in_qty is
		// added to the new quantity: 2 already on the line plus 3 scanned gives 5.
		foreach (DataRow batchLine in batchLines.Rows)
		{
			decimal lineQuantity = Convert.ToDecimal(batchLine["qty"]);
			List<DataRow> matchingLines = new List<DataRow>();
			foreach (DataRow line in itemsTable.Rows)
			{
				string batchGroup = batchLine["group_num"].ToString();
				decimal batchPrice = 0m;
				if (!FormPlugin.NULL.Contains(batchLine["price"]))
				{
					batchPrice = Convert.ToDecimal(batchLine["price"]);
				}
				decimal linePrice = 0m;
				if (!FormPlugin.NULL.Contains(line["et_order_num"]))
				{
					linePrice = Convert.ToDecimal(line["et_order_num"]);
				}
				if (Convert.ToInt32(line["seq"]) == seq && line["group_num"].ToString() == batchGroup && linePrice == batchPrice)
				{
					matchingLines.Add(line);
				}
			}
			if (matchingLines.Count > 0)
			{
				lineQuantity = Convert.ToDecimal(matchingLines[0]["in_qty"]) + lineQuantity;
			}
			// The pack size is only stored on new rows here; CalculateUnitPrice and FillReceiptRow
			// each read mul_qty again for themselves.
			decimal packSize = 1m;
			if (!FormPlugin.NULL.Contains(itemRows[0]["mul_qty"]) && Convert.ToDecimal(itemRows[0]["mul_qty"]) > 0m)
			{
				packSize = Convert.ToDecimal(itemRows[0]["mul_qty"]);
			}
			if (packSize < 1m)
			{
				packSize = 1m;
			}
			decimal price = 0m;
			if (unitPrice == null)
			{
				// The price is computed from the merged total, so the mix of whole packs and loose
				// units is redone for the whole line.
				price = CalculateUnitPrice(lineQuantity, itemRows[0]);
			}
			else
			{
				price = Convert.ToDecimal(unitPrice);
			}
			// A new line gets serias_no "PACK" unless the item has a non-empty user_prefix.
			// fund_id keeps the batch's stock qty, and tulbur joins amt and user_suffix with "/"
			// when both are present.
			if (matchingLines.Count == 0)
			{
				DataRow newLine = itemsTable.NewRow();
				newLine["seq"] = seq;
				newLine["barcode"] = barcode;
				newLine["alt_barcode"] = itemRows[0]["alt_barcode"];
				newLine["serias_no"] = "PACK";
				if (!FormPlugin.NULL.Contains(itemRows[0]["user_prefix"]) && itemRows[0]["user_prefix"].ToString().Length > 0)
				{
					newLine["serias_no"] = itemRows[0]["user_prefix"];
				}
				newLine["mx_qty"] = itemRows[0]["mx_qty"];
				FillReceiptRow(newLine, lineQuantity, price, itemRows[0], marketDiscount, discount);
				newLine["group_num_src"] = itemRows[0]["group_num_src"].ToString();
				newLine["mul_qty"] = packSize;
				newLine["product_id"] = productId;
				newLine["group_num"] = batchLine["group_num"];
				if (!FormPlugin.NULL.Contains(batchLine["price"]))
				{
					newLine["et_order_num"] = batchLine["price"];
				}
				newLine["exp_date"] = batchLine["exp_date"];
				if (!FormPlugin.NULL.Contains(batchLine["in_qty"]))
				{
					newLine["fund_id"] = Convert.ToDecimal(batchLine["in_qty"]);
				}
				newLine["tulbur"] = itemRows[0]["amt"];
				if (itemRows[0]["user_suffix"].ToString().Trim().Length > 0)
				{
					if (!FormPlugin.NULL.Contains(itemRows[0]["amt"]) && itemRows[0]["amt"].ToString().Trim().Length > 0)
					{
						newLine["tulbur"] = newLine["tulbur"]?.ToString() + "/" + itemRows[0]["user_suffix"].ToString().Trim();
					}
					else
					{
						newLine["tulbur"] = itemRows[0]["user_suffix"].ToString().Trim();
					}
				}
				newLine["vat_rate"] = itemRows[0]["vat_rate"];
				newLine["reg_no"] = itemRows[0]["reg_no"];
				if (marketDiscount == null)
				{
					newLine["warehouse_id"] = itemRows[0]["warehouse_id"];
				}
				else
				{
					newLine["warehouse_id"] = "MARKET";
				}
				newLine["loading"] = loading;
				itemsTable.Rows.Add(newLine);
				// Focus goes to the last grid row on the assumption that the added row is shown
				// last.
				gridView.FocusedRowHandle = gridView.RowCount - 1;
				showsPaidSale = false;
			}
			else
			{
				// Passing -1 makes FillReceiptRow take the discount from the market value or the
				// item again, so the caller's discount argument has no effect on merged lines.
				FillReceiptRow(matchingLines[0], lineQuantity, price, itemRows[0], marketDiscount, -1m);
				gridView.FocusedRowHandle = gridView.GetRowHandle(itemsTable.Rows.IndexOf(matchingLines[0]));
			}
		}
		// Totals are refreshed once after all batch lines, and the inputs are reset for the next
		// scan, with quantity back to 1.
		RefreshTotals();
		quantityEdit.Value = 1m;
		barcodeEdit.EditValue = null;
		itemLookUp.EditValue = null;

	}

	/// <summary>
	/// Returns a price per pack, since FillReceiptRow divides it by mul_qty. A null or non-positive
	/// mul_qty counts as 1. Blending with sale_price happens only when the global setting is on,
	/// sale_price is positive, the quantity is not zero and the pack size is not 1.
	/// </summary>
	private decimal CalculateUnitPrice(decimal quantity, DataRow row)
	{
		decimal packSize = 1m;
		if (!FormPlugin.NULL.Contains(row["mul_qty"]) && Convert.ToDecimal(row["mul_qty"]) > 0m)
		{
			packSize = Convert.ToDecimal(row["mul_qty"]);
		}
		if (packSize == 0m)
		{
			packSize = 1m;
		}
		decimal result = Convert.ToDecimal(row["price"]);
		if (packSize != 1m && quantity != 0m && FormPlugin.DefaultSettings.is_use_sale_price_unit && !FormPlugin.NULL.Contains(row["sale_price"]) && Convert.ToDecimal(row["sale_price"]) > 0m)
		{
			// Mixes the pack price for whole packs with the per-unit sale price for the loose
			// rest, then scales back to a pack price. With mul_qty 10, price 100, sale_price 12
			// and quantity 15: (1*100 + 5*12) / 15 * 10 = 106.67. A quantity of zero keeps the pack
			// price, since there is nothing to mix.
			result = (Math.Floor(quantity / packSize) * Convert.ToDecimal(row["price"]) + quantity % packSize * Convert.ToDecimal(row["sale_price"])) / quantity * packSize;
		}
		return result;
	}

	/// <summary>
	/// Writes in_qty as the quantity, price as the per-unit price, and exp_qty as the per-unit
	/// discount. A discount of -1 means the discount is picked here: the market value if given,
	/// otherwise the item's exp_qty. The item discount needs a non-empty warehouse_id and applies
	/// only when mx_qty is null or 0, or the quantity in packs reaches it. For example, mx_qty 2
	/// with a pack of 10 and a quantity of 15 gives 1.5 packs, so no discount.
	/// </summary>
	private void FillReceiptRow(DataRow dr, decimal quantity, decimal price, DataRow drMETA, object marketDiscount, decimal discount)
	{
		decimal packSize = 1m;
		if (!FormPlugin.NULL.Contains(drMETA["mul_qty"]) && Convert.ToDecimal(drMETA["mul_qty"]) > 0m)
		{
			packSize = Convert.ToDecimal(drMETA["mul_qty"]);
		}
		if (packSize == 0m)
		{
			packSize = 1m;
		}
		dr["in_qty"] = quantity;
		dr["price"] = price / packSize;
		dr["exp_qty"] = 0;
		if (discount == -1m)
		{
			if (marketDiscount == null)
			{
				if (!FormPlugin.NULL.Contains(drMETA["warehouse_id"]) && drMETA["warehouse_id"].ToString().Length > 0 && !FormPlugin.NULL.Contains(drMETA["exp_qty"]))
				{
					decimal minPacks = 0m;
					if (!FormPlugin.NULL.Contains(drMETA["mx_qty"]))
					{
						minPacks = Convert.ToDecimal(drMETA["mx_qty"]);
					}
					if (minPacks <= quantity / packSize || minPacks == 0m)
					{
						dr["exp_qty"] = Convert.ToDecimal(drMETA["exp_qty"]) / packSize;
					}
				}
			}
			else
			{
				dr["exp_qty"] = Convert.ToDecimal(marketDiscount) / packSize;
			}
		}
		else
		{
			dr["exp_qty"] = discount / packSize;
		}
		// intQty is filled only while it is empty or zero, so the first discount given to the line
		// stays there.
		if (FormPlugin.NULL.Contains(dr["intQty"]) || Convert.ToDecimal(dr["intQty"]) == 0m)
		{
			dr["intQty"] = dr["exp_qty"];
		}
		dr["percent"] = 0;
		// Worked example: a pack price of 100 with pack 10 gives a unit price of 10. An item
		// discount of 20 gives 2 per unit, so percent is 20, qty (the net unit price) is 8, and a
		// quantity of 15 gives an amt of 120.
		if (Convert.ToDecimal(dr["price"]) != 0m)
		{
			dr["percent"] = Convert.ToDecimal(dr["exp_qty"]) / Convert.ToDecimal(dr["price"]) * 100m;
		}
		if (Convert.ToDecimal(dr["price"]) >= Convert.ToDecimal(dr["exp_qty"]))
		{
			dr["qty"] = Convert.ToDecimal(dr["price"]) - Convert.ToDecimal(dr["exp_qty"]);
		}
		else
		{
			// When the discount is larger than the unit price, the method returns before qty and
			// amt are written, while in_qty, price and exp_qty have already changed. Market lines
			// get no message.
			if (marketDiscount == null)
			{
				MessageBox.Show(this, "Гарсан гарлага зарлагын тооноос их байх ёстой...!!!");
			}
			return;
		}
		dr["amt"] = quantity * Convert.ToDecimal(dr["qty"]);
	}

	/// <summary>
	/// Reloads the active warehouse's row into tWarehouse, replacing the previous table. A SQL
	/// error shows a message and returns false. Each flag is set to false and then taken from its
	/// column when that value is not null. With no row at all, the flags keep their old values and
	/// the method still returns true.
	/// </summary>
	private bool LoadSettings()
	{
		SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("select * from tWarehouse(nolock) where warehouse_id=@warehouse_id", base.Conn);
		sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@warehouse_id", DefaultSettings.active_warehouse_id);
		if (dataSet.Tables.IndexOf("tWarehouse") >= 0)
		{
			dataSet.Tables.Remove("tWarehouse");
		}
		try
		{
			sqlDataAdapter.Fill(dataSet, "tWarehouse");
		}
		catch (SqlException ex)
		{
			MessageBox.Show(this, "Хуучин прогромын серийг ашиглах él5 ямар нэгэн холболт хийгдээгүй байна.(1)\n" + ex.Message);
			return false;
		}
		if (dataSet.Tables["tWarehouse"].Rows.Count > 0)
		{
			DataRow warehouseRow = dataSet.Tables["tWarehouse"].Rows[0];
			isLocked = false;
			if (!FormPlugin.NULL.Contains(warehouseRow["is_mandatory_series_no"]))
			{
				isLocked = Convert.ToBoolean(warehouseRow["is_mandatory_series_no"]);
			}
			useSeries = false;
			if (!FormPlugin.NULL.Contains(warehouseRow["is_use_series_no"]))
			{
				useSeries = Convert.ToBoolean(warehouseRow["is_use_series_no"]);
			}
			showSeriesDialog = false;
			if (!FormPlugin.NULL.Contains(warehouseRow["is_show_series_dialog"]))
			{
				showSeriesDialog = Convert.ToBoolean(warehouseRow["is_show_series_dialog"]);
			}
			seriesAutoFifo = false;
			if (!FormPlugin.NULL.Contains(warehouseRow["is_series_auto_fifo"]))
			{
				seriesAutoFifo = Convert.ToBoolean(warehouseRow["is_series_auto_fifo"]);
			}
			canEditColumns = false;
			if (!FormPlugin.NULL.Contains(warehouseRow["is_show_used_series_cbox"]))
			{
				canEditColumns = Convert.ToBoolean(warehouseRow["is_show_used_series_cbox"]);
			}
			IsPartnerOne = false;
			if (!FormPlugin.NULL.Contains(warehouseRow["is_only_1_series"]))
			{
				IsPartnerOne = Convert.ToBoolean(warehouseRow["is_only_1_series"]);
			}
			isAutoSeries = false;
			// This column is checked for existence first, so a warehouse table without it leaves
			// isAutoSeries false instead of throwing.
			if (dataSet.Tables["tWarehouse"].Columns.Contains("is_show_data_used_many_times") && !FormPlugin.NULL.Contains(warehouseRow["is_show_data_used_many_times"]))
			{
				isAutoSeries = Convert.ToBoolean(warehouseRow["is_show_data_used_many_times"]);
			}
		}
		return true;
	}
	/// <summary>
	/// Handles FormPlugin.onSenderCallModule. The part of the name before the first dot, lowercased
	/// and trimmed, is looked up with the user id in com_proc_dispatcher_input, and any matching
	/// row grants access. In offline DB mode "journal" is checked as "offlinejournal". A failed
	/// query or a missing row gives a None result without launching.
	/// </summary>
	private ModuleResult RunModuleIfAllowed(string moduleName, object[] args)
	{
		ModuleResult moduleResult = new ModuleResult(ModuleResultType.None);
		string[] nameParts = moduleName.Split(new char[]{
			'.'
		});
		
		if (nameParts.Length == 0)
		{
			return moduleResult;
		}
		string formName = nameParts[0].ToLower().Trim();
		if (FormPlugin.DefaultSettings.is_OF_DB && formName == "journal")
		{
			formName = "offlinejournal";
		}
		DataSet permissionSet = new DataSet();
		SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("select * from com_proc_dispatcher_input (nolock) where user_id = @user_id and form_name= @form_name", FormPlugin.DBRes.conn);
		sqlDataAdapter.SelectCommand.Parameters.Add("@user_id", SqlDbType.Int).Value = FormPlugin.UserID;
		sqlDataAdapter.SelectCommand.Parameters.Add("@form_name", SqlDbType.NVarChar, 50).Value = formName;
		try
		{
			sqlDataAdapter.Fill(permissionSet, "com_proc_dispatcher_input");
		}
		catch (Exception ex)
		{
			sqlDataAdapter.Dispose();
			ShowHomeMessage(ex.Message, FormPlugin.HomeMessageType.Error);
			return moduleResult;
		}
		sqlDataAdapter.Dispose();
		if (permissionSet.Tables["com_proc_dispatcher_input"].Rows.Count == 0)
		{
			return moduleResult;
		}
		try
		{
			moduleResult = LaunchModule(moduleName, args);
		}
		catch (Exception launchError)
		{
			// Launch errors carrying this marker in their message give a None result without a
			// message. LaunchModuleInForm keeps the inner message in its wrapper, so the marker is
			// still found.
			if (launchError.Message.Contains("ERR-HO-0000"))
			{
				moduleResult = new ModuleResult(ModuleResultType.None);
			}
			else
			{
				ShowHomeMessage(launchError.Message, FormPlugin.HomeMessageType.Error);
			}
		}
		return moduleResult;
	}

	/// <summary>
	/// These three public entry points differ only in the parent form and arguments they pass, and
	/// none of them checks the permission table.
	/// </summary>
	public ModuleResult RunModule(string moduleName)
	{
		return LaunchModuleInForm(moduleName, null, null);
	}

	public ModuleResult LaunchModule(string moduleName, object[] args)
	{
		return LaunchModuleInForm(moduleName, null, args);
	}

	public ModuleResult LaunchModuleWithParent(string moduleName, XtraForm parentForm, object[] args)
	{
		return LaunchModuleInForm(moduleName, parentForm, args);
	}

	/// <summary>
	/// The name is "Assembly.Form". Without a second part the form name is "Form1", and any parts
	/// after the second are ignored. A FormPlugin gets Conn and _parent_form set directly. Other
	/// forms are handled through reflection: they need a public Conn property, a _parent_form
	/// property only when a parent is given, and ShowDialog(object, object[]).
	/// </summary>
	private ModuleResult LaunchModuleInForm(string moduleName, XtraForm parentForm, object[] args)
	{
		string[] nameParts = moduleName.Split(new char[] { '.' });
		string assemblyName = nameParts[0];
		string formName = nameParts.Length > 1 ? nameParts[1] : "Form1";
		try
		{
			Type type = FindFormType(assemblyName, formName);
			if (type == null)
			{
				throw new InvalidOperationException("Module not found: " + assemblyName + "." + formName);
			}
			object instance = Activator.CreateInstance(type);
			try
			{
				FormPlugin formPlugin = instance as FormPlugin;
				if (formPlugin != null)
				{
					formPlugin.Conn = base.Conn;
					formPlugin._parent_form = parentForm;
					return formPlugin.ShowDialog(parentForm, args);
				}
				PropertyInfo connProperty = type.GetProperty("Conn");
				if (connProperty == null)
				{
					throw new InvalidOperationException(type.FullName + " has no public Conn property.");
				}
				connProperty.SetValue(instance, base.Conn, null);
				if (parentForm != null)
				{
					PropertyInfo parentProperty = type.GetProperty("_parent_form");
					if (parentProperty == null)
					{
						throw new InvalidOperationException(type.FullName + " has no public _parent_form property.");
					}
					parentProperty.SetValue(instance, parentForm, null);
				}
				MethodInfo showDialog = type.GetMethod("ShowDialog", new Type[]
				{
					typeof(object),
					typeof(object[])
				});
				if (showDialog == null)
				{
					throw new InvalidOperationException(type.FullName + " has no compatible ShowDialog method.");
				}
				return (ModuleResult)showDialog.Invoke(instance, new object[]
				{
					parentForm,
					args
				});
			}
			finally
			{
				if (instance != null)
				{
					((IDisposable)instance).Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			// Every failure, including "not found", leaves as an InvalidOperationException whose
			// message is the assembly name followed by the inner message; the inner exception
			// itself is not attached.
			throw new InvalidOperationException(assemblyName + " module launch failed: " + ex.Message);
		}
	}

	/// <summary>
	/// Results are cached in the static typeCache under the name as given, including its casing,
	/// and only when a type is found, so missing modules are looked up again on each call. A
	/// missing assembly file returns null, while other load errors propagate to the caller. The
	/// namespace-qualified name is tried first, ignoring case, and then the first Form type whose
	/// simple name matches. A result that is not a Form is rejected.
	/// </summary>
	private static Type FindFormType(string assemblyName, string formName)
	{
		Type type;
		string key = assemblyName + "." + formName;
		if (typeCache.TryGetValue(key, out type))
		{
			return type;
		}
		Assembly assembly;
		try
		{
			assembly = Assembly.Load(assemblyName);
		}
		catch (FileNotFoundException)
		{
			return null;
		}
		type = assembly.GetType(assemblyName + "." + formName, false, true);
		if (type == null)
		{
			foreach (Type candidate in assembly.GetTypes())
			{
				if (typeof(Form).IsAssignableFrom(candidate) && string.Equals(candidate.Name, formName, StringComparison.OrdinalIgnoreCase))
				{
					type = candidate;
					break;
				}
			}
		}
		if (type != null && !typeof(Form).IsAssignableFrom(type))
		{
			type = null;
		}
		if (type != null)
		{
			typeCache[key] = type;
		}
		return type;
	}

	/// <summary>
	/// Loads the logo and grid background from resources and starts jobTimer. It sets TLS 1.2 and
	/// adds a certificate check that accepts a certificate only when there are no policy errors;
	/// any exception while doing so is ignored. It then installs the grid, editor and bar
	/// localizers.
	/// </summary>
	private void OnFormLoad(object sender, EventArgs e)
	{
		logoPicture.Image = global::PluginInterface._static.rm.GetObject("logo") as Image;
		gridControl.BackgroundImage = (global::PluginInterface._static.rm.GetObject("BgLogo") as Image);
		gridControl.BackgroundImageLayout = ImageLayout.Center;
		MinimizeBox = true;
		jobTimer.Start();
		try
		{
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			ServicePointManager.ServerCertificateValidationCallback += (certSender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
		}
		catch
		{
		}
		global::DevExpress.XtraGrid.Localization.GridLocalizer.Active = new GridStringLocalizer();
		global::DevExpress.XtraEditors.Controls.Localizer.Active = new StringLocalizer();
		global::DevExpress.XtraBars.Localization.BarLocalizer.Active = new CustomBarLocalizer();
		// Each handler is removed before it is added, so loading the form again still leaves one
		// subscription per static event instead of stacking duplicates.
		FormPlugin.onSenderCallModule -= new TOnSenderCallModule(RunModuleIfAllowed);
		FormPlugin.onSenderCallModule += new TOnSenderCallModule(RunModuleIfAllowed);
		FormPlugin.onWriteLog -= new TOnWriteLog(LogUserAction);
		FormPlugin.onWriteLog += new TOnWriteLog(LogUserAction);
		FormPlugin.onReConnectToDB -= new TonReConnectToDB(SetConnection);
		FormPlugin.onReConnectToDB += new TonReConnectToDB(SetConnection);
		AdsPanel.AdsPanel.onNDUserPassShowF10 -= new TOnNDUserPassShowF10(EnsureDocumentEditorButtonVisible);
		AdsPanel.AdsPanel.onNDUserPassShowF10 += new TOnNDUserPassShowF10(EnsureDocumentEditorButtonVisible);
		AdsPanel.AdsPanel.onWriteLog -= new TOnWriteLog(LogUserAction);
		AdsPanel.AdsPanel.onWriteLog += new TOnWriteLog(LogUserAction);
		// The offline flag is copied to AdsPanel once, at load, so later changes to the offline
		// mode are not reflected there.
		AdsPanel.AdsPanel.Is_In_Offline_Mode = ReadOfflineMode();
	}
}
