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
	private void AddReceiptLine(string barcode, decimal quantity, decimal discount, object unitPrice, object marketDiscount, bool resetEmdReceipt, object loading)
	{

		if (barcode == ".")
		{
			return;
		}
		// This reset runs before the empty-barcode check, so even a rejected empty barcode clears
		// the pending EMD receipt.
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
		// Rows tied to an order detail are excluded, so only free stock is matched.
		DataRow[] array = dataSet.Tables[BarcodeTableName].Select("barcode= " + FormPlugin.EscapeEqualOperator(barcode) + " and isnull(order_detail_id,0)<=0");
		if (array.Length == 0)
		{
			MessageBox.Show(this, barcode + " ийм илэрц/баркод байхгүй байна");
			return;
		}
		DataRow[] array2 = dataSet.Tables[ItemTableName].Select("product_id= " + FormPlugin.EscapeEqualOperator(array[0]["product_id"].ToString()) + " and isnull(order_detail_id,0)<=0");
		if (array2.Length == 0)
		{
			return;
		}
		DataRow dataRow = array2[0];
		// Items with no positive price are refused before any batch selection.
		if (((List<object>)FormPlugin.NULL).Contains(dataRow["price"]) || Convert.ToDecimal(dataRow["price"]) <= 0m)
		{
			FormPlugin.SetOrShowErrMsg("Барааны үлдэгдэл + маркеттинг байхгүй байна...");
			return;
		}
		string text = dataRow["product_id"].ToString();
		int num = Convert.ToInt32(dataRow["seq"]);
		DataTable dataTable = new DataTable();
		dataTable.Columns.Add("group_num", typeof(string));
		dataTable.Columns.Add("price", typeof(decimal));
		dataTable.Columns.Add("exp_date", typeof(DateTime));
		dataTable.Columns.Add("in_qty", typeof(decimal));
		dataTable.Columns.Add("qty", typeof(decimal));
		// One row holding only qty, so the non-batch path still adds a single line with no batch,
		// price or expiry.
		dataTable.Rows.Add(dataTable.NewRow());
		dataTable.Rows[0]["qty"] = quantity;
		if (!ReadOfflineMode())
		{
			// Batch selection runs only when online and the warehouse uses series or auto-FIFO.
			if (isAutoSync || isGroupMode)
			{
				FChooseSeriesNo fChooseSeriesNo = new FChooseSeriesNo
				{
					Conn = base.Conn,
					group_num = text,
					warehouse_id = DefaultSettings.active_warehouse_id,
					tbQtyZarlaga = {
						Value = quantity
					},
					is_choose_only_one_row = false,
					is_use_InQty = true
				};
				bool flag = false;
				if (dataSet.Tables.IndexOf(salesTableName) >= 0)
				{
					DataRow[] array3 = dataSet.Tables[salesTableName].Select("product_id= " + FormPlugin.EscapeEqualOperator(text) + " and isnull(order_detail_id,0)<=0", "exp_date");
					if (array3.Length != 0)
					{
						// When the earliest expiry batch reports a false status, the dialog is
						// refilled from the local sales table. In that case the sync below is
						// skipped.
						if (!((List<object>)FormPlugin.NULL).Contains(array3[0]["exp_date"]))
						{
							DateTime sm_start_date = Convert.ToDateTime(array3[0]["exp_date"]);
							Common_Output common_Output = QueryWarehouseStatus(text, sm_start_date);
							if (!common_Output.is_succeeded)
							{
								fChooseSeriesNo.Dispose();
								FormPlugin.SetOrShowErrMsg(common_Output.msg);
								return;
							}
							if (!common_Output.bool_result)
							{
								fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Rows.Clear();
								DataRow[] array4 = dataSet.Tables[salesTableName].Select("product_id= " + FormPlugin.EscapeEqualOperator(text) + " and isnull(order_detail_id,0)<=0");
								DataRow[] array5 = array4;
								foreach (DataRow dataRow2 in array5)
								{
									DataRow dataRow3 = fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].NewRow();
									dataRow3["seq"] = dataRow2["seq"];
									dataRow3["product_id"] = dataRow2["product_id"];
									dataRow3["group_num"] = dataRow2["group_num"];
									dataRow3["price"] = dataRow2["price"];
									dataRow3["exp_date"] = dataRow2["exp_date"];
									dataRow3["qty"] = dataRow2["qty"];
									dataRow3["used"] = false;
									fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Rows.Add(dataRow3);
								}
								flag = true;
							}
						}
					}
				}
				// Lines already on the receipt for this product are passed in so the dialog does
				// not offer the same stock twice.
				foreach (DataRow dataRow4 in itemsTable.Rows)
				{
					if (!(dataRow4["product_id"].ToString() != text))
					{
						DataRow dataRow5 = fChooseSeriesNo.dtTemp_Used_Series.NewRow();
						dataRow5["group_num"] = dataRow4["group_num"];
						dataRow5["price"] = dataRow4["et_order_num"];
						dataRow5["exp_date"] = dataRow4["exp_date"];
						dataRow5["exp_qty"] = dataRow4["in_qty"];
						dataRow5["source_table_type"] = "C";
						fChooseSeriesNo.dtTemp_Used_Series.Rows.Add(dataRow5);
					}
				}
				DialogResult dialogResult = DialogResult.None;
				// The dialog is shown only when the warehouse asks for it and the line is not a
				// market line. Otherwise a row is picked automatically.
				if (isLoaded && marketDiscount == null)
				{
					dialogResult = fChooseSeriesNo.ShowDialog();
				}
				else
				{
					if (!flag)
					{
						bool isConfirmed = false;
						fChooseSeriesNo.is_use_series = isAutoSync;
						fChooseSeriesNo.is_series_auto_fifo = isGroupMode;
						fChooseSeriesNo.is_show_series = isLoaded;
						ShowLoading(delegate
						{
							isConfirmed = !fChooseSeriesNo.LoadSeries();
						}, "Гарала шүүж байна...");
						if (isConfirmed)
						{
							fChooseSeriesNo.Dispose();
							return;
						}
					}
					fChooseSeriesNo.SelectProperRow(false);
					dialogResult = DialogResult.OK;
				}
				if (!flag)
				{
					if (!fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Columns.Contains("exp_date"))
					{
						fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Columns.Add("exp_date", typeof(DateTime));
					}
					foreach (DataRow dataRow6 in fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Rows)
					{
						// Every batch row gets the dialog's end date as its expiry before syncing.
						dataRow6["exp_date"] = fChooseSeriesNo.date_end;
					}
					Common_Output common_Output2 = SyncTableRows(text, fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Select("product_id= " + FormPlugin.EscapeEqualOperator(text) + " and isnull(order_detail_id,0)<=0"), true);
					if (!common_Output2.is_succeeded)
					{
						fChooseSeriesNo.Dispose();
						FormPlugin.SetOrShowErrMsg(common_Output2.msg);
						return;
					}
				}
				if (dialogResult == DialogResult.OK)
				{
					dataTable.Rows.Clear();
					decimal num2 = default(decimal);
					foreach (DataRow dataRow7 in fChooseSeriesNo.ds.Tables[fChooseSeriesNo.tSeries].Rows)
					{
						if (!((List<object>)FormPlugin.NULL).Contains(dataRow7["used"]) && Convert.ToBoolean(dataRow7["used"]))
						{
							DataRow dataRow8 = dataTable.NewRow();
							dataRow8["group_num"] = dataRow7["group_num"];
							dataRow8["price"] = dataRow7["price"];
							dataRow8["exp_date"] = dataRow7["exp_date"];
							// The amount taken from each batch comes from exp_qty. The batch's
							// stock qty goes to in_qty here.
							dataRow8["in_qty"] = dataRow7["qty"];
							dataRow8["qty"] = dataRow7["exp_qty"];
							if (!((List<object>)FormPlugin.NULL).Contains(dataRow7["exp_qty"]))
							{
								num2 += Convert.ToDecimal(dataRow7["exp_qty"]);
							}
							dataTable.Rows.Add(dataRow8);
						}
					}
					// The chosen batch amounts must add up to the requested quantity to 4 decimal
					// places, or nothing is added.
					if (Math.Round(num2, 4) != Math.Round(quantity, 4))
					{
						fChooseSeriesNo.Dispose();
						FormPlugin.SetOrShowErrMsg("Гарала зөрлөө.\nШүүгдсэн гаралын тоо=" + string.Format("{0:n4}", quantity) + " тэнцэхгүй байна.");
						return;
					}
				}
				else
				{
					fChooseSeriesNo.Dispose();
					return;
				}
				fChooseSeriesNo.Dispose();
			}
		}
		foreach (DataRow dataRow9 in dataTable.Rows)
		{
			decimal d = Convert.ToDecimal(dataRow9["qty"]);
			List<DataRow> list = new List<DataRow>();
			foreach (DataRow dataRow10 in itemsTable.Rows)
			{
				string a = dataRow9["group_num"].ToString();
				decimal d2 = 0m;
				if (!((List<object>)FormPlugin.NULL).Contains(dataRow9["price"]))
				{
					d2 = Convert.ToDecimal(dataRow9["price"]);
				}
				decimal d3 = 0m;
				if (!((List<object>)FormPlugin.NULL).Contains(dataRow10["et_order_num"]))
				{
					d3 = Convert.ToDecimal(dataRow10["et_order_num"]);
				}
				// Lines merge only when seq, batch group_num and batch price all match. Otherwise
				// a new line is added.
				if (Convert.ToInt32(dataRow10["seq"]) == num && dataRow10["group_num"].ToString() == a && d3 == d2)
				{
					list.Add(dataRow10);
				}
			}
			if (list.Count > 0)
			{
				// Merging adds the existing line's quantity, so the line is recalculated on the
				// combined total.
				d = Convert.ToDecimal(list[0]["in_qty"]) + d;
			}
			decimal num3 = 1m;
			if (!((List<object>)FormPlugin.NULL).Contains(array2[0]["mul_qty"]) && Convert.ToDecimal(array2[0]["mul_qty"]) > 0m)
			{
				num3 = Convert.ToDecimal(array2[0]["mul_qty"]);
			}
			// A fractional mul_qty below 1 is treated as 1.
			if (num3 < 1m)
			{
				num3 = 1m;
			}
			decimal price = 0m;
			// A caller-supplied unitPrice overrides the tiered calculation.
			if (unitPrice == null)
			{
				price = CalculateUnitPrice(d, array2[0]);
			}
			else
			{
				price = Convert.ToDecimal(unitPrice);
			}
			if (list.Count == 0)
			{
				DataRow dataRow11 = itemsTable.NewRow();
				dataRow11["seq"] = num;
				dataRow11["barcode"] = barcode;
				dataRow11["alt_barcode"] = array2[0]["alt_barcode"];
				dataRow11["serias_no"] = "PACK";
				if (!((List<object>)FormPlugin.NULL).Contains(array2[0]["user_prefix"]) && array2[0]["user_prefix"].ToString().Length > 0)
				{
					dataRow11["serias_no"] = array2[0]["user_prefix"];
				}
				dataRow11["mx_qty"] = array2[0]["mx_qty"];
				FillReceiptRow(dataRow11, d, price, array2[0], marketDiscount, discount);
				dataRow11["group_num_src"] = array2[0]["group_num_src"].ToString();
				dataRow11["mul_qty"] = num3;
				dataRow11["product_id"] = text;
				dataRow11["group_num"] = dataRow9["group_num"];
				if (!((List<object>)FormPlugin.NULL).Contains(dataRow9["price"]))
				{
					dataRow11["et_order_num"] = dataRow9["price"];
				}
				dataRow11["exp_date"] = dataRow9["exp_date"];
				if (!((List<object>)FormPlugin.NULL).Contains(dataRow9["in_qty"]))
				{
					dataRow11["fund_id"] = Convert.ToDecimal(dataRow9["in_qty"]);
				}
				dataRow11["tulbur"] = array2[0]["amt"];
				if (array2[0]["user_suffix"].ToString().Trim().Length > 0)
				{
					if (!((List<object>)FormPlugin.NULL).Contains(array2[0]["amt"]) && array2[0]["amt"].ToString().Trim().Length > 0)
					{
						dataRow11["tulbur"] = dataRow11["tulbur"]?.ToString() + "/" + array2[0]["user_suffix"].ToString().Trim();
					}
					else
					{
						dataRow11["tulbur"] = array2[0]["user_suffix"].ToString().Trim();
					}
				}
				dataRow11["vat_rate"] = array2[0]["vat_rate"];
				dataRow11["reg_no"] = array2[0]["reg_no"];
				if (marketDiscount == null)
				{
					dataRow11["warehouse_id"] = array2[0]["warehouse_id"];
				}
				else
				{
					// Market-discount lines are tagged with a fixed warehouse id instead of the
					// item's.
					dataRow11["warehouse_id"] = "MARKET";
				}
				dataRow11["loading"] = loading;
				itemsTable.Rows.Add(dataRow11);
				gridView.FocusedRowHandle = gridView.RowCount - 1;
				isDirty = false;
			}
			else
			{
				// -1 makes an existing line re-derive its discount for the new total, and ignores
				// the discount argument.
				FillReceiptRow(list[0], d, price, array2[0], marketDiscount, -1m);
				gridView.FocusedRowHandle = gridView.GetRowHandle(itemsTable.Rows.IndexOf(list[0]));
			}
		}
		RefreshTotals();
		quantityEdit.Value = 1m;
		barcodeEdit.EditValue = null;
		itemLookUp.EditValue = null;

	}

	private decimal CalculateUnitPrice(decimal quantity, DataRow row)
	{
		decimal num = 1m;
		if (!((List<object>)FormPlugin.NULL).Contains(row["mul_qty"]) && Convert.ToDecimal(row["mul_qty"]) > 0m)
		{
			num = Convert.ToDecimal(row["mul_qty"]);
		}
		if (num == 0m)
		{
			num = 1m;
		}
		decimal result = Convert.ToDecimal(row["price"]);
		if (num != 1m && quantity != 0m && FormPlugin.DefaultSettings.is_use_sale_price_unit && !((List<object>)FormPlugin.NULL).Contains(row["sale_price"]) && Convert.ToDecimal(row["sale_price"]) > 0m)
		{
			// Mixes the pack price for whole packs with the per-unit sale price for the loose
			// rest, then scales back to a pack price. With mul_qty 10, price 100, sale_price 12
			// and quantity 15: (1*100 + 5*12) / 15 * 10 = 106.67. A quantity of zero keeps the pack
			// price, since there is nothing to mix.
			result = (Math.Floor(quantity / num) * Convert.ToDecimal(row["price"]) + quantity % num * Convert.ToDecimal(row["sale_price"])) / quantity * num;
		}
		return result;
	}

	private void FillReceiptRow(DataRow dr, decimal quantity, decimal price, DataRow drMETA, object marketDiscount, decimal discount)
	{
		decimal num = 1m;
		if (!((List<object>)FormPlugin.NULL).Contains(drMETA["mul_qty"]) && Convert.ToDecimal(drMETA["mul_qty"]) > 0m)
		{
			num = Convert.ToDecimal(drMETA["mul_qty"]);
		}
		if (num == 0m)
		{
			num = 1m;
		}
		dr["in_qty"] = quantity;
		// Prices are stored per unit. A pack price of 1000 with mul_qty 10 gives 100.
		dr["price"] = price / num;
		dr["exp_qty"] = 0;
		// A discount of -1 means "derive it": from the item's warehouse data, or from
		// marketDiscount on market lines. Any other value is a discount per pack.
		if (discount == -1m)
		{
			if (marketDiscount == null)
			{
				if (!((List<object>)FormPlugin.NULL).Contains(drMETA["warehouse_id"]) && drMETA["warehouse_id"].ToString().Length > 0 && !((List<object>)FormPlugin.NULL).Contains(drMETA["exp_qty"]))
				{
					decimal num2 = 0m;
					if (!((List<object>)FormPlugin.NULL).Contains(drMETA["mx_qty"]))
					{
						num2 = Convert.ToDecimal(drMETA["mx_qty"]);
					}
					// The warehouse discount applies only when mx_qty is 0 or the quantity in
					// packs reaches mx_qty.
					if (num2 <= quantity / num || num2 == 0m)
					{
						dr["exp_qty"] = Convert.ToDecimal(drMETA["exp_qty"]) / num;
					}
				}
			}
			else
			{
				dr["exp_qty"] = Convert.ToDecimal(marketDiscount) / num;
			}
		}
		else
		{
			dr["exp_qty"] = discount / num;
		}
		// intQty keeps the first non-zero discount and is not overwritten when the line is
		// recalculated.
		if (((List<object>)FormPlugin.NULL).Contains(dr["intQty"]) || Convert.ToDecimal(dr["intQty"]) == 0m)
		{
			dr["intQty"] = dr["exp_qty"];
		}
		dr["percent"] = 0;
		if (Convert.ToDecimal(dr["price"]) != 0m)
		{
			// Discount as a share of the unit price. A discount of 5 on 100 gives 5%.
			dr["percent"] = Convert.ToDecimal(dr["exp_qty"]) / Convert.ToDecimal(dr["price"]) * 100m;
		}
		if (Convert.ToDecimal(dr["price"]) >= Convert.ToDecimal(dr["exp_qty"]))
		{
			// qty holds the net unit price, so with 3 units amt = 3 * 95 = 285.
			dr["qty"] = Convert.ToDecimal(dr["price"]) - Convert.ToDecimal(dr["exp_qty"]);
		}
		else
		{
			if (marketDiscount == null)
			{
				MessageBox.Show(this, "Гарсан гарлага зарлагын тооноос их байх ёстой...!!!");
			}
			return;
		}
		dr["amt"] = quantity * Convert.ToDecimal(dr["qty"]);
	}

	private bool LoadSettings()
	{
		SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("select * from tWarehouse(nolock) where warehouse_id=@warehouse_id", base.Conn);
		sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@warehouse_id", DefaultSettings.active_warehouse_id);
		// Drops the previous table so Fill does not merge into stale warehouse rows.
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
		// With no warehouse row the flags keep their previous values, and the method still reports
		// success.
		if (dataSet.Tables["tWarehouse"].Rows.Count > 0)
		{
			DataRow dataRow = dataSet.Tables["tWarehouse"].Rows[0];
			// Each flag is reset first, so a NULL column reads as false.
			isLocked = false;
			if (!((List<object>)FormPlugin.NULL).Contains(dataRow["is_mandatory_series_no"]))
			{
				isLocked = Convert.ToBoolean(dataRow["is_mandatory_series_no"]);
			}
			isAutoSync = false;
			if (!((List<object>)FormPlugin.NULL).Contains(dataRow["is_use_series_no"]))
			{
				isAutoSync = Convert.ToBoolean(dataRow["is_use_series_no"]);
			}
			isLoaded = false;
			if (!((List<object>)FormPlugin.NULL).Contains(dataRow["is_show_series_dialog"]))
			{
				isLoaded = Convert.ToBoolean(dataRow["is_show_series_dialog"]);
			}
			isGroupMode = false;
			if (!((List<object>)FormPlugin.NULL).Contains(dataRow["is_series_auto_fifo"]))
			{
				isGroupMode = Convert.ToBoolean(dataRow["is_series_auto_fifo"]);
			}
			canEditColumns = false;
			if (!((List<object>)FormPlugin.NULL).Contains(dataRow["is_show_used_series_cbox"]))
			{
				canEditColumns = Convert.ToBoolean(dataRow["is_show_used_series_cbox"]);
			}
			IsPartnerOne = false;
			if (!((List<object>)FormPlugin.NULL).Contains(dataRow["is_only_1_series"]))
			{
				IsPartnerOne = Convert.ToBoolean(dataRow["is_only_1_series"]);
			}
			isAutoSeries = false;
			// This column is checked for existence before use, so its absence reads as false.
			if (dataSet.Tables["tWarehouse"].Columns.Contains("is_show_data_used_many_times") && !((List<object>)FormPlugin.NULL).Contains(dataRow["is_show_data_used_many_times"]))
			{
				isAutoSeries = Convert.ToBoolean(dataRow["is_show_data_used_many_times"]);
			}
		}
		return true;
	}
	private ModuleResult RunModuleIfAllowed(string moduleName, object[] args)
	{
		ModuleResult moduleResult = new ModuleResult(ModuleResultType.None);
		string[] array = moduleName.Split(new char[]{
			'.'
		});
		
		if (array.Length == 0)
		{
			return moduleResult;
		}
		string text = array[0].ToLower().Trim();
		// On an offline database the permission check looks up "offlinejournal". The launch itself
		// still uses the name as given.
		if (FormPlugin.DefaultSettings.is_OF_DB && text == "journal")
		{
			text = "offlinejournal";
		}
		DataSet dataSet = new DataSet();
		SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("select * from com_proc_dispatcher_input (nolock) where user_id = @user_id and form_name= @form_name", FormPlugin.DBRes.conn);
		sqlDataAdapter.SelectCommand.Parameters.Add("@user_id", SqlDbType.Int).Value = FormPlugin.UserID;
		sqlDataAdapter.SelectCommand.Parameters.Add("@form_name", SqlDbType.NVarChar, 50).Value = text;
		try
		{
			sqlDataAdapter.Fill(dataSet, "com_proc_dispatcher_input");
		}
		catch (Exception ex)
		{
			sqlDataAdapter.Dispose();
			ShowHomeMessage(ex.Message, FormPlugin.HomeMessageType.Error);
			return moduleResult;
		}
		sqlDataAdapter.Dispose();
		// The user has no permission row for this form, so None is returned without any message.
		if (dataSet.Tables["com_proc_dispatcher_input"].Rows.Count == 0)
		{
			return moduleResult;
		}
		try
		{
			moduleResult = LaunchModule(moduleName, args);
		}
		catch (Exception ex2)
		{
			// This code is matched inside the wrapped launch message and ends quietly with None.
			if (ex2.Message.Contains("ERR-HO-0000"))
			{
				moduleResult = new ModuleResult(ModuleResultType.None);
			}
			else
			{
				ShowHomeMessage(ex2.Message, FormPlugin.HomeMessageType.Error);
			}
		}
		return moduleResult;
	}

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

	private ModuleResult LaunchModuleInForm(string moduleName, XtraForm parentForm, object[] args)
	{
		string[] array = moduleName.Split(new char[] { '.' });
		string name = array[0];
		// Names take the form "Assembly.Form", with Form1 used when the form part is absent.
		string text = array.Length > 1 ? array[1] : "Form1";
		try
		{
			Type type = FindFormType(name, text);
			if (type == null)
			{
				throw new InvalidOperationException("Module not found: " + name + "." + text);
			}
			// The instance is disposed in the finally block once its modal dialog returns.
			object obj = Activator.CreateInstance(type);
			try
			{
				FormPlugin formPlugin = obj as FormPlugin;
				if (formPlugin != null)
				{
					formPlugin.Conn = base.Conn;
					formPlugin._parent_form = parentForm;
					return formPlugin.ShowDialog(parentForm, args);
				}
				// Forms not derived from FormPlugin are wired up by reflection. A public Conn
				// property and ShowDialog(object, object[]) are required, plus _parent_form when a
				// parent is given.
				PropertyInfo property = type.GetProperty("Conn");
				if (property == null)
				{
					throw new InvalidOperationException(type.FullName + " has no public Conn property.");
				}
				property.SetValue(obj, base.Conn, null);
				if (parentForm != null)
				{
					PropertyInfo property2 = type.GetProperty("_parent_form");
					if (property2 == null)
					{
						throw new InvalidOperationException(type.FullName + " has no public _parent_form property.");
					}
					property2.SetValue(obj, parentForm, null);
				}
				MethodInfo method = type.GetMethod("ShowDialog", new Type[]
				{
					typeof(object),
					typeof(object[])
				});
				if (method == null)
				{
					throw new InvalidOperationException(type.FullName + " has no compatible ShowDialog method.");
				}
				return (ModuleResult)method.Invoke(obj, new object[]
				{
					parentForm,
					args
				});
			}
			finally
			{
				if (obj != null)
				{
					((IDisposable)obj).Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			// Every failure is rethrown as InvalidOperationException carrying only the message
			// text.
			throw new InvalidOperationException(name + " module launch failed: " + ex.Message);
		}
	}

	private static Type FindFormType(string left, string name)
	{
		Type type;
		string key = left + "." + name;
		// The cache key is the text as given, so names that differ only in case are cached
		// separately. Lookups that fail are not cached and are retried on every call.
		if (typeCache.TryGetValue(key, out type))
		{
			return type;
		}
		Assembly assembly;
		try
		{
			assembly = Assembly.Load(left);
		}
		catch (FileNotFoundException)
		{
			return null;
		}
		type = assembly.GetType(left + "." + name, false, true);
		if (type == null)
		{
			// Falls back to the first Form type whose simple name matches, ignoring case, in any
			// namespace.
			foreach (Type candidate in assembly.GetTypes())
			{
				if (typeof(Form).IsAssignableFrom(candidate) && string.Equals(candidate.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					type = candidate;
					break;
				}
			}
		}
		// Only Form-derived types are returned or cached. The launcher relies on this when it
		// disposes the instance.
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

	private void OnFormLoad(object sender, EventArgs e)
	{
		logoPicture.Image = global::PluginInterface._static.rm.GetObject("logo") as Image;
		gridControl.BackgroundImage = (global::PluginInterface._static.rm.GetObject("BgLogo") as Image);
		gridControl.BackgroundImageLayout = ImageLayout.Center;
		((Form)this).MinimizeBox = true;
		autoSaveTimer.Start();
		try
		{
			// This assignment replaces the process-wide protocol set with TLS 1.2 only.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			// Certificates are accepted only when there are no policy errors.
			ServicePointManager.ServerCertificateValidationCallback += (certSender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
		}
		catch
		{
		}
		global::DevExpress.XtraGrid.Localization.GridLocalizer.Active = new GridStringLocalizer();
		global::DevExpress.XtraEditors.Controls.Localizer.Active = new StringLocalizer();
		global::DevExpress.XtraBars.Localization.BarLocalizer.Active = new CustomBarLocalizer();
		// Each handler is removed before it is added, so a repeated load does not subscribe the
		// same handler twice.
		FormPlugin.onSenderCallModule -= new TOnSenderCallModule(RunModuleIfAllowed);
		FormPlugin.onSenderCallModule += new TOnSenderCallModule(RunModuleIfAllowed);
		FormPlugin.onWriteLog -= new TOnWriteLog(LogUserAction);
		FormPlugin.onWriteLog += new TOnWriteLog(LogUserAction);
		FormPlugin.onReConnectToDB -= new TonReConnectToDB(SetConnection);
		FormPlugin.onReConnectToDB += new TonReConnectToDB(SetConnection);
		AdsPanel.AdsPanel.onNDUserPassShowF10 -= new TOnNDUserPassShowF10(EnsureShowButtonVisible);
		AdsPanel.AdsPanel.onNDUserPassShowF10 += new TOnNDUserPassShowF10(EnsureShowButtonVisible);
		AdsPanel.AdsPanel.onWriteLog -= new TOnWriteLog(LogUserAction);
		AdsPanel.AdsPanel.onWriteLog += new TOnWriteLog(LogUserAction);
		AdsPanel.AdsPanel.Is_In_Offline_Mode = ReadOfflineMode();
	}
}
