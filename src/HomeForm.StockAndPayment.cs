/*
 * Holds the home form's menu handlers for stock, order, payment and log dialogs. It also shows
 * status messages, logs errors to the database, reloads the product and barcode tables, and runs
 * checkout. Each dialog handler sets isDialogOpen, hands over base.Conn, shows the dialog modally
 * and disposes it. Some handlers then reload stock through AutoLoadStockData when the dialog
 * reports a database change. ReloadStockData fills dataSet online and caches it as XML, reads
 * those caches when offline, and copies the tables into the lookup and photo grid. ConfirmPayment
 * checks the basket with ValidatePayment, pays online or offline, and ends a successful sale with
 * ResetDocument.
 */
using PluginInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

/// <summary>
/// Гол хуудас
/// </summary>
public sealed partial class HomeForm : PluginInterface.FormPlugin
{
	/// <summary>
	/// isDialogOpen stays true for the whole modal session. After closing, stock is reloaded behind
	/// the loading screen only when the dialog reports a database change and the IsCalcMinus
	/// setting is on. IsDBChanged is read before the dialog is disposed.
	/// </summary>
	private void OpenStockBalance(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Sto_EhniiUldegdel.PMain pMain = new Sto_EhniiUldegdel.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		if (pMain.IsDBChanged && PluginInterface.FormPlugin.DefaultSettings.IsCalcMinus)
		{
			PluginInterface.FormPlugin.ShowLoading(new PluginInterface.FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.Get(-737741330));
		}
		pMain.Dispose();
		isDialogOpen = false;
	}

	/// <summary>
	/// Plain modal dialog on the shared connection; the home tables are not reloaded afterwards,
	/// whatever was changed inside.
	/// </summary>
	private void OpenPartnerAccounts(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Acc_Partner.PMain pMain = new Acc_Partner.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	/// <summary>
	/// Same flow as OpenStockBalance: a reported change reloads stock only while IsCalcMinus is on.
	/// </summary>
	private void OpenStockHyamdral(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Sto_Hyamdral.PMain pMain = new Sto_Hyamdral.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		if (pMain.IsDBChanged && PluginInterface.FormPlugin.DefaultSettings.IsCalcMinus)
		{
			PluginInterface.FormPlugin.ShowLoading(new PluginInterface.FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.Get(-737741330));
		}
		pMain.Dispose();
		isDialogOpen = false;
	}

	/// <summary>
	/// Plain modal dialog with no reload afterwards, like OpenPartnerAccounts.
	/// </summary>
	private void OpenCart(object sender, EventArgs e)
	{
		isDialogOpen = true;
		tCart.PMain pMain = new tCart.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	private void OpenProductBags(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Sto_Product_Bagts.PMain pMain = new Sto_Product_Bagts.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	/// <summary>
	/// Plain modal dialog; even if costs change inside it, the home product table is not reloaded
	/// here.
	/// </summary>
	private void OpenCostRefresh(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Sto_Refresh_Cost.PMain pMain = new Sto_Refresh_Cost.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	private void OpenUserActionLog(object sender, EventArgs e)
	{
		isDialogOpen = true;
		tUserActionLog.PMain pMain = new tUserActionLog.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	private void OpenPosMachines(object sender, EventArgs e)
	{
		isDialogOpen = true;
		tPosMachine.PMain pMain = new tPosMachine.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	/// <summary>
	/// Unlike the stock balance dialogs, the reload after a reported change is gated by
	/// is_refresh_home_auto, not IsCalcMinus.
	/// </summary>
	private void OpenPosMoveButsaalt(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Pos_Move_Butsaalt.PMain pMain = new Pos_Move_Butsaalt.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		if (pMain.IsDBChanged && PluginInterface.FormPlugin.DefaultSettings.is_refresh_home_auto)
		{
			PluginInterface.FormPlugin.ShowLoading(new PluginInterface.FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.Get(-737741330));
		}
		pMain.Dispose();
		isDialogOpen = false;
	}

	/// <summary>
	/// Same gate as OpenPosMoveButsaalt: reload on a reported change only when is_refresh_home_auto
	/// is on.
	/// </summary>
	private void OpenStockMoveButsaalt(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Sto_Move_Butsaalt.PMain pMain = new Sto_Move_Butsaalt.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		if (pMain.IsDBChanged && PluginInterface.FormPlugin.DefaultSettings.is_refresh_home_auto)
		{
			PluginInterface.FormPlugin.ShowLoading(new PluginInterface.FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.Get(-737741330));
		}
		pMain.Dispose();
		isDialogOpen = false;
	}

	private void OpenKass(object sender, EventArgs e)
	{
		isDialogOpen = true;
		tKass.PMain pMain = new tKass.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	private void OpenStockMoveHistory(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Sto_Move_History.PMain pMain = new Sto_Move_History.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	/// <summary>
	/// The field is reused if it already holds an instance. It is disposed and set to null after
	/// the dialog closes, so the next call here builds a fresh one.
	/// </summary>
	private void OpenBuyOrders(object sender, EventArgs e)
	{
		isDialogOpen = true;
		if (buyMainForm == null)
		{
			buyMainForm = new Sto_Order_Buy.PMain();
		}
		buyMainForm.Conn = base.Conn;
		buyMainForm.ShowDialog();
		buyMainForm.Dispose();
		buyMainForm = null;
		isDialogOpen = false;
	}

	private void OpenSentOrders(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Sto_Order_Sent.PMain pMain = new Sto_Order_Sent.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	private void OpenSellOrders(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Sto_Order_Sell.PMain pMain = new Sto_Order_Sell.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	/// <summary>
	/// Same lifetime as buyMainForm: the field is cleared after each use, so each opening after the
	/// first starts from a new dialog.
	/// </summary>
	private void OpenOfferOrders(object sender, EventArgs e)
	{
		isDialogOpen = true;
		if (offerDialog == null)
		{
			offerDialog = new Sto_Order_Offer.PMain();
		}
		offerDialog.Conn = base.Conn;
		offerDialog.ShowDialog();
		offerDialog.Dispose();
		offerDialog = null;
		isDialogOpen = false;
	}

	private void OpenJournal(object sender, EventArgs e)
	{
		isDialogOpen = true;
		Journal_Jor.PMain pMain = new Journal_Jor.PMain
		{
			Conn = base.Conn
		};
		pMain.ShowDialog();
		pMain.Dispose();
		isDialogOpen = false;
	}

	/// <summary>
	/// The two flags act independently. makesVisible shows the text as a label and makesInvisible
	/// stores it through LogToInnerDb. Both true does both, and both false does nothing.
	/// </summary>
	private void ShowHomeMessage(string msg, FormPlugin.HomeMessageType homeMessageType, Color color, bool bold, bool makesVisible, bool makesInvisible, TOnCustomMsgClick onCustomMsgClick, string customMsgKey, Font font)
	{
		if (makesVisible)
		{
			ShowHomeMessageFull(msg, homeMessageType, color, bold, onCustomMsgClick, customMsgKey, font);
		}
		if (makesInvisible)
		{
			LogToInnerDb(msg);
		}
	}

	/// <summary>
	/// Shorthand for a black, non-bold, non-clickable label.
	/// </summary>
	private void ShowHomeMessage(string msg, FormPlugin.HomeMessageType homeMessageType)
	{
		ShowHomeMessage(msg, homeMessageType, Color.Black, false, null);
	}

	private void ShowHomeMessage(string msg, FormPlugin.HomeMessageType homeMessageType, Color color)
	{
		ShowHomeMessage(msg, homeMessageType, color, false, null);
	}

	/// <summary>
	/// Passes an empty custom key and a null font, so the label keys on the message type alone and
	/// uses the font from settings.
	/// </summary>
	private void ShowHomeMessage(string msg, FormPlugin.HomeMessageType homeMessageType, Color color, bool bold, TOnCustomMsgClick onCustomMsgClick)
	{
		ShowHomeMessageFull(msg, homeMessageType, color, bold, onCustomMsgClick, string.Empty, null);
	}

	/// <summary>
	/// Does nothing once Program.IsInitialized is true. Otherwise there is one label per message
	/// type plus customMsgKey: an existing one is updated in place, and a new one is created only
	/// when none matches. All control changes go through BeginInvoke, so they run on the panel's UI
	/// thread. Exceptions thrown by BeginInvoke itself are swallowed, which drops the message.
	/// </summary>
	private void ShowHomeMessageFull(string msg, FormPlugin.HomeMessageType homeMessageType, Color color, bool bold, TOnCustomMsgClick onCustomMsgClick, string customMsgKey, Font font)
	{
		if (Program.IsInitialized)
		{
			return;
		}
		LabelControl label = null;
		foreach (Control control in messagePanel.Controls)
		{
			// Controls whose Tag is null or DBNull are skipped before ToString is called. For
			// example, type Info with key "" matches Tag "Info", while key "x" needs "Infox".
			if (!FormPlugin.NULL.Contains(control.Tag) && control.Tag.ToString() == homeMessageType.ToString() + customMsgKey)
			{
				label = (LabelControl)control;
				break;
			}
		}
		if (label != null)
		{
			// Restyles only on a change. That means a different colour, or a different explicit
			// font when both fonts are set, or, with no explicit font, a change in boldness.
			if (label.ForeColor != color || (label.Font != null && font != null && label.Font != font) || (font == null && label.Font.Bold != bold))
			{
				messagePanel.BeginInvoke((Action)delegate
				{
					label.ForeColor = color;
					// A hand cursor marks labels that react to clicks: those with a handler and
					// every notification.
					label.Cursor = ((onCustomMsgClick != null || homeMessageType == FormPlugin.HomeMessageType.Notification) ? Cursors.Hand : Cursors.Default);
					if (font == null)
					{
						// Only the Bold bit is toggled; underline and other style bits of the
						// current font are kept.
						label.Font = new Font(label.Font, bold ? (label.Font.Style | FontStyle.Bold) : (label.Font.Style & ~FontStyle.Bold));
					}
					else
					{
						label.Font = font;
					}
				});
			}
			// The text is posted separately and only when it differs, so a style-only change does
			// not rewrite it.
			if (label.Text != msg)
			{
				try
				{
					messagePanel.BeginInvoke((Action)delegate
					{
						label.Text = msg;
					});
				}
				catch
				{
				}
			}
			return;
		}
		try
		{
			messagePanel.BeginInvoke((Action)delegate
			{
				// The fixed width of 400 with auto-size off and AutoEllipsis means long text is
				// cut with an ellipsis. Without an explicit font the label is underlined and
				// optionally bold. AllowHtmlString lets msg carry the label's HTML-style
				// formatting tags.
				LabelControl newLabel = new LabelControl
				{
					Appearance = 
					{
						ForeColor = color,
						BackColor = Color.Transparent
					},
					AutoSizeMode = LabelAutoSizeMode.None,
					Width = 400,
					Font = ((font == null) ? new Font(DefaultSettings.App_MsgLabel_Font1, FontStyle.Underline | (bold ? FontStyle.Bold : FontStyle.Regular)) : font),
					Cursor = ((onCustomMsgClick != null || homeMessageType == FormPlugin.HomeMessageType.Notification) ? Cursors.Hand : Cursors.Default),
					Anchor = AnchorStyles.Right,
					AutoEllipsis = true,
					AllowHtmlString = true,
					Tag = (homeMessageType.ToString() + customMsgKey),
					Name = (homeMessageType.ToString() + customMsgKey),
					Text = msg
				};
				// Kind code passed on: 2 for a notification (even if it also has a click handler),
				// 1 for a clickable message, 0 otherwise.
				CreateHomeMsgLabel(newLabel, (homeMessageType == FormPlugin.HomeMessageType.Notification) ? 2 : ((onCustomMsgClick != null) ? 1 : 0), customMsgKey, onCustomMsgClick);
			});
		}
		catch
		{
		}
	}

	/// <summary>
	/// Аппын хувилбарын алдааны тухай мэдээллийг байрлуулна, өгөгдлийн санд хадгална
	/// </summary>
	private void LogToInnerDb(string message)
	{
		// Opens its own connection through ConnectToInnerDB instead of using base.Conn. On failure
		// it reports in red under VersionNum, shown only when the error text is non-empty. These
		// reports use the display-only overload, so they never loop back into this method.
		Common_Output connectResult = FormPlugin.ConnectToInnerDB("SELECT MAX(iID) iID FROM tProgramVersionNum WITH(NOLOCK)");
		if (!connectResult.is_succeeded)
		{
			if (connectResult.msg != string.Empty)
			{
				ShowHomeMessage(connectResult.msg, FormPlugin.HomeMessageType.VersionNum, System.Drawing.Color.Red);
			}
			return;
		}
		// A successful call with no connection object still stops here and asks the user to reload
		// the data.
		if (connectResult.object_result == null)
		{
			ShowHomeMessage("Өгөгдлийг дахин татна уу, хэрэв дахин татаж чадахгүй бол Администратороос лавлана уу.", FormPlugin.HomeMessageType.VersionNum, System.Drawing.Color.Red);
			return;
		}
		SqlConnection sqlConnection = (SqlConnection)connectResult.object_result;
		// The entry is written as a non-restart record. The connection is closed afterwards, and
		// any error from Close is ignored.
		WriteLog(message, sqlConnection, false);
		try
		{
			sqlConnection.Close();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Аппын хувилбарын алдааны тухай мэдээллийг байрлуулна, өгөгдлийн санд хадгална
	/// </summary>
	private void WriteLog(string message, SqlConnection Conn)
	{
		WriteLog(message, Conn, isRestart: false);
	}

	/// <summary>
	/// Аппын хувилбарын алдааны тухай мэдээллийг байрлуулна, өгөгдлийн санд хадгална
	/// </summary>
	private void WriteLog(string message, SqlConnection Conn, bool isRestart)
	{
		// In offline mode nothing is inserted; the text is shown as an Error label instead.
		if (GetOfflineMode())
		{
			ShowHomeMessage(message, FormPlugin.HomeMessageType.Error);
			return;
		}
		SqlCommand sqlCommand = new SqlCommand("INSERT INTO tProgramErrLog(fShowPartner1_ID,vErrorMessage,dtDateTime,bIsRestart) VALUES(@fShowPartner1_ID,@vErrorMessage,@dtDateTime,@bIsRestart)", Conn);
		// Each row is tagged with the suulgats_id setting and the local time from DateTime.Now.
		// The message parameter is declared as NVarChar with size 1000.
		sqlCommand.Parameters.Add("@fShowPartner1_ID", SqlDbType.Int).Value = PluginInterface.FormPlugin.DefaultSettings.suulgats_id;
		sqlCommand.Parameters.Add("@vErrorMessage", SqlDbType.NVarChar, 1000).Value = message;
		sqlCommand.Parameters.Add("@dtDateTime", SqlDbType.DateTime).Value = DateTime.Now;
		sqlCommand.Parameters.Add("@bIsRestart", SqlDbType.Bit).Value = isRestart;
		try
		{
			// Only SqlException is caught and reported on the home panel; any other exception from
			// ExecuteNonQuery reaches the caller.
			sqlCommand.ExecuteNonQuery();
		}
		catch (SqlException ex)
		{
			ShowHomeMessage("Аппын алдааны тухай мэдээллийг SQL-рүү илгээхэд алдаа гарлаа. " + ex.Message, FormPlugin.HomeMessageType.Error);
		}
	}

	private void OpenInformDialog(object sender, EventArgs e)
	{
		// The dialog works on a copy of the product table, so its filters and edits do not touch
		// the home data. Both grids bind that one copy: the first hides rows with iID -99, and the
		// second hides rows with fProduct_ID 0.
		FInform.FInform fInform = new FInform.FInform();
		fInform.Is_In_Offline_Mode = GetOfflineMode();
		fInform.ds.Tables.Add(dataSet.Tables[ProductTableName].Copy());
		fInform.gcGridByProduct.DataSource = fInform.ds.Tables[ProductTableName];
		fInform.gvGridByProduct.ActiveFilterString = "iID <> -99";
		fInform.gcGridZahialah.DataSource = fInform.ds.Tables[ProductTableName];
		fInform.gvGridZahialah.ActiveFilterString = "fProduct_ID <> 0";
		fInform.Conn = base.Conn;
		fInform.ShowDialog();
		// The home stock is reloaded only if the dialog asked for it through
		// refresh_parent_product_uld.
		if (fInform.refresh_parent_product_uld)
		{
			PluginInterface.FormPlugin.ShowLoading(new PluginInterface.FLoadingForm.TheProcess(AutoLoadStockData), StringLookup.Get(-737741330));
		}
		fInform.Dispose();
	}

	/// <summary>
	/// A full reload (empty addTulsunDun) whose truee flag is taken from the IsAutoLoadUldegdel
	/// setting.
	/// </summary>
	private void AutoLoadStockData()
	{
		if (PluginInterface.FormPlugin.DefaultSettings.IsAutoLoadUldegdel)
		{
			ReloadStockData(null, null, string.Empty, truee: true);
			return;
		}
		ReloadStockData(null, null, string.Empty, truee: false);
	}

	/// <summary>
	/// Button handler: always a full reload with truee true.
	/// </summary>
	private void ReloadStockDataAuto(object sender, EventArgs e)
	{
		ReloadStockData(sender, e, "", truee: true);
	}

	/// <summary>
	/// An empty addTulsunDun triggers a full reload. A non-empty value, used online only, subtracts
	/// that sale's ordered quantities from the balances already loaded. The barcode table is
	/// refreshed first in both cases. Online fills are cached to XML, and offline mode reads those
	/// files back if they exist.
	/// </summary>
	private void ReloadStockData(object sender, EventArgs e, string addTulsunDun, bool truee)
	{
		if (!GetOfflineMode())
		{
			if (PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.Get(-737741877), barcodeTableName))
			{
				try
				{
					// The schema is written along with the rows so that the offline ReadXml
					// restores the column types. A failed write is ignored.
					dataSet.Tables[barcodeTableName].WriteXml(barcodeCachePath, XmlWriteMode.WriteSchema);
				}
				catch
				{
				}
			}
		}
		else if (File.Exists(barcodeCachePath))
		{
			// Offline, the table is created empty if it is missing so ReadXml has a target. Only
			// IOException is reported; other read errors propagate.
			if (dataSet.Tables.IndexOf(barcodeTableName) < 0)
			{
				dataSet.Tables.Add(new DataTable(barcodeTableName));
			}
			try
			{
				dataSet.Tables[barcodeTableName].ReadXml(barcodeCachePath);
			}
			catch (IOException ex)
			{
				PluginInterface.FormPlugin.SetOrShowErrMsg($"{ex.Message}");
			}
		}
		// Clears the current barcode and product selection, since the rows they pointed at are
		// about to change.
		barcodeEdit.EditValue = null;
		productLookup.EditValue = null;
		if (addTulsunDun == string.Empty)
		{
			if (dataSet.Tables.IndexOf(ProductTableName) >= 0)
			{
				// Old rows are cleared so the fill replaces the list instead of adding to it.
				// Offline, a missing cache file therefore leaves the product table empty.
				dataSet.Tables[ProductTableName].Rows.Clear();
			}
			if (!GetOfflineMode())
			{
				List<SqlParameter> list = new List<SqlParameter>();
				FormPlugin.AddParam(list, new SqlParameter("@iWarehouse_ID", SqlDbType.Int)).Value = PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id;
				FormPlugin.AddParam(list, new SqlParameter("@Truee", SqlDbType.Bit)).Value = truee;
				// The procedure gets the active warehouse id and the truee bit. The cache is
				// written only when the fill succeeds.
				if (PluginInterface.FormPlugin.fillQuery12(dataSet, "EXEC sp_Pos_Product_Uldegdel13 0,0,0, @iWarehouse_ID,0,0,0,0,0,0,@Truee", ProductTableName, base.Conn, list, null, CommandType.StoredProcedure))
				{
					try
					{
						dataSet.Tables[ProductTableName].WriteXml(mainCachePath, XmlWriteMode.WriteSchema);
					}
					catch
					{
					}
				}
			}
			else if (File.Exists(mainCachePath))
			{
				if (dataSet.Tables.IndexOf(ProductTableName) < 0)
				{
					dataSet.Tables.Add(new DataTable(ProductTableName));
				}
				try
				{
					dataSet.Tables[ProductTableName].ReadXml(mainCachePath);
				}
				catch (IOException ex2)
				{
					PluginInterface.FormPlugin.SetOrShowErrMsg($"{ex2.Message}");
				}
			}
			// Resetting DataSource to null before assigning the same table forces the lookup to
			// rebind to the new rows.
			productLookup.Properties.DataSource = null;
			productLookup.Properties.DataSource = dataSet.Tables[ProductTableName];
			// The photo grid keeps its own copies under its own table names. Existing tables with
			// those names are removed first, because a DataSet rejects two tables with the same
			// name.
			if (productPhotoGrid != null)
			{
				productPhotoGrid.warehouse_id = PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id;
				System.Data.DataTable productsCopy = dataSet.Tables[ProductTableName].Copy();
				productsCopy.TableName = productPhotoGrid.tProductList;
				System.Data.DataTable barcodesCopy = dataSet.Tables[barcodeTableName].Copy();
				barcodesCopy.TableName = productPhotoGrid.tBarcodes;
				if (productPhotoGrid.ds.Tables.IndexOf(productPhotoGrid.tProductList) >= 0)
				{
					productPhotoGrid.ds.Tables.Remove(productPhotoGrid.tProductList);
				}
				if (productPhotoGrid.ds.Tables.IndexOf(productPhotoGrid.tBarcodes) >= 0)
				{
					productPhotoGrid.ds.Tables.Remove(productPhotoGrid.tBarcodes);
				}
				productPhotoGrid.ds.Tables.Add(productsCopy);
				productPhotoGrid.ds.Tables.Add(barcodesCopy);
				productPhotoGrid.RefreshGrid();
			}
		}
		else if (!GetOfflineMode())
		{
			// The document id is concatenated into the statement text. If the fill fails, the
			// method returns before the row-count message is updated.
			if (!PluginInterface.FormPlugin.DBRes.Fill(dataSet, "EXEC sp_POS_Zahialgiin_unit " + addTulsunDun + ",0,0,0", "tZahialgiin_Unit"))
			{
				return;
			}
			foreach (DataRow row in dataSet.Tables["tZahialgiin_Unit"].Rows)
			{
				// Only the first product row with iID=1 is adjusted. For example, Uldegdel 10 with
				// tooshoo 3 becomes 7.
				DataRow[] productRows = dataSet.Tables[ProductTableName].Select("fProduct_ID = " + row["fProduct_ID"].ToString() + " AND iID=1");
				if (productRows.Length != 0)
				{
					productRows[0]["Uldegdel"] = Convert.ToDecimal(productRows[0]["Uldegdel"]) - Convert.ToDecimal(row["tooshoo"]);
				}
				if (productPhotoGrid != null)
				{
					// The photo grid holds a separate copy, so the same subtraction is applied
					// there before only its balances are refreshed.
					DataRow[] photoGridRows = productPhotoGrid.ds.Tables[productPhotoGrid.tProductList].Select("fProduct_ID = " + row["fProduct_ID"].ToString() + " AND iID=1");
					if (photoGridRows.Length != 0)
					{
						photoGridRows[0]["Uldegdel"] = Convert.ToDecimal(photoGridRows[0]["Uldegdel"]) - Convert.ToDecimal(row["tooshoo"]);
					}
				}
			}
			if (productPhotoGrid != null)
			{
				productPhotoGrid.RefreshOnlyUldegdel();
			}
		}
		// Counts rows with a non-zero fProduct_ID. Zero rows posts an empty Info message, which
		// blanks an existing Info label.
		int productCount = dataSet.Tables[ProductTableName].Select("fProduct_ID <> 0").Length;
		if (productCount > 0)
		{
			ShowHomeMessage("Нийт мөр: " + productCount.ToString(), FormPlugin.HomeMessageType.Info);
		}
		else
		{
			ShowHomeMessage(string.Empty, FormPlugin.HomeMessageType.Info);
		}
	}

	/// <summary>
	/// Sends one log entry per visible grid row, reading the code, name, size and balance group
	/// columns, then resets the document. Nothing is done while the ads panel forbids this key
	/// action.
	/// </summary>
	private void LogAndClearAllRows(object sender, EventArgs e)
	{
		if (AdsPanel.AdsPanel.is_forbid_posmain_f8)
		{
			return;
		}
		// Row indexes follow the view's current sort and filter, so the rows logged are the ones
		// the grid shows.
		for (int i = 0; i < gridView.RowCount; i++)
		{
			WriteLogEntry(gridView.GetDataRow(i)["vProduct_Code"].ToString(), gridView.GetDataRow(i)["sProductName"].ToString(), gridView.GetDataRow(i)["vProduct_Size"].ToString(), gridView.GetDataRow(i)["UldegdelBuleg"]);
		}
		ResetDocument();
	}

	private void ConfirmPayment(object sender, EventArgs e)
	{
		// Refocuses and selects the barcode text, so the next scan replaces it whether or not
		// payment goes ahead.
		barcodeEdit.Select();
		barcodeEdit.SelectAll();
		// An empty string means every check passed. Otherwise all problems found are shown
		// together in one box.
		string errors = ValidatePayment();
		if (errors != string.Empty)
		{
			MessageBox.Show(this, errors, "ЗАРЛАГА ӨГӨХ АЛДАА", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			// After a failed check with an active e-prescription receipt, the document is
			// reset so the basket does not stay half-loaded.
			if (EMD_Staffs.Actions.emd_receipt != null)
			{
				ResetDocument();
			}
			return;
		}
		isDialogOpen = true;
		if (!GetOfflineMode())
		{
			// Online payment starts with no guid and no journal key.
			ShowPaymentForm(string.Empty, string.Empty);
		}
		else
		{
			FTulult.FTulbur_Offline fTulbur_Offline = new FTulult.FTulbur_Offline();
			// The offline dialog receives itemsTable itself, not a copy.
			fTulbur_Offline.dt_grid = itemsTable;
			fTulbur_Offline.Owner = this;
			if (fTulbur_Offline.ShowDialog() == DialogResult.OK)
			{
				// On OK, the header and line tables are copied out before the dialog is disposed.
				// The sale date passes through ReviseDateTime with the dialog's system date.
				HeaderRows = fTulbur_Offline.dt_moves.Copy();
				LineRows = fTulbur_Offline.dt_move_lines.Copy();
				offlineSaleDate = base.ReviseDateTime(fTulbur_Offline.deDate.DateTime, fTulbur_Offline.systemdate, false);
				paidEdit.Value = fTulbur_Offline.tbTulsunDun.Value;
				changeEdit.Value = fTulbur_Offline.tbHariult.Value;
				fTulbur_Offline.Dispose();
				isPaymentDone = true;
				if (PluginInterface.FormPlugin.DefaultSettings.IsPrintBarimt)
				{
					// The offline VAT receipt is printed only when IsPrintBarimt is on, and the
					// basket is then reset.
					PrintOfflineVatReceipt(-1);
				}
				ResetDocument();
			}
			else
			{
				fTulbur_Offline.Dispose();
			}
		}
		isDialogOpen = false;
	}

	/// <summary>
	/// Checks the basket and builds one string of errors. An empty basket yields only the selection
	/// message; otherwise the stock checks (when StockEnabled) and the store check all add to it.
	/// </summary>
	private string ValidatePayment()
	{
		string errors = "";
		if (itemsTable.Rows.Count <= 0)
		{
			errors += "Та бараагаа сонгоно уу!";
		}
		else
		{
			if (StockEnabled)
			{
				foreach (DataRow row in itemsTable.Rows)
				{
					decimal quantity = System.Convert.ToDecimal(row["fCount"]);
					// A ratio of 0 is treated as 1, so quantities and balances are compared in the
					// same unit.
					decimal ratio = System.Convert.ToDecimal(row["iConvertRatio"]);
					if (ratio == 0m)
					{
						ratio = 1m;
					}
					decimal available = 0m;
					// Without PriceEnabled, the available amount is the product's balance times
					// the ratio; e.g. Uldegdel 2, ratio 12 gives 24. fCount 20 passes and fCount
					// 25 fails. The product must have a row in the product table, because the
					// first Select match is read directly.
					if (!PriceEnabled)
					{
						available = System.Convert.ToDecimal(dataSet.Tables[ProductTableName].Select("fProduct_ID=" + row["fProduct_ID"].ToString())[0]["Uldegdel"]) * ratio;
					}
					else if (!FormPlugin.NULL.Contains(row["fCountOld"]))
					{
						available = System.Convert.ToDecimal(row["fCountOld"]);
					}
					// Both sides are rounded to 4 decimals before comparison, so tiny fractional
					// differences do not block the sale.
					if (Math.Round(available, 4) - Math.Round(quantity, 4) < 0m)
					{
						errors = errors + "Барааны нөөц хүрэлцээгүй байна: /" + row["eCommonName"].ToString() + "/.";
					}
					// The card balance check is skipped while an e-prescription receipt is active,
					// and also when the card number is empty or null.
					if ((EMD_Staffs.Actions.emd_receipt == null) && !FormPlugin.NULL.Contains(row["vCard"]) && row["vCard"].ToString() != string.Empty && Convert.ToDecimal(row["dBalance"]) < Convert.ToDecimal(row["fAmount"]))
					{
						errors = errors + "Гишүүн /" + row["eCommonName"].ToString() + "/ карт дээр үлдэгдэл хүрэлцээгүй байна!";
					}
				}
			}
			string firstStoreId = "0";
			if (itemsTable.Rows.Count > 0)
			{
				firstStoreId = itemsTable.Rows[0]["fStore_ID"].ToString();
			}
			// Every line must carry the first line's fStore_ID, compared as text; each mismatching
			// line adds one message.
			foreach (DataRow row in itemsTable.Rows)
			{
				if (row["fStore_ID"].ToString() != firstStoreId)
				{
					errors = errors + "Барааны агуулах адилхан байх шаардлагатай: /" + row["eCommonName"].ToString() + "/.";
				}
			}
		}
		return errors;
	}

	/// <summary>
	/// The payment dialog receives a copy of the basket. A non-empty full_id afterwards means the
	/// sale was saved, and leads to clearing, an optional stock subtraction and printing. An empty
	/// full_id counts as cancelled.
	/// </summary>
	private void ShowPaymentForm(string guid, string ehealth_jor_key)
	{
		FTulult.PMain fTulbur = new FTulult.PMain();
		fTulbur.Conn = base.Conn;
		fTulbur.Owner = this;
		fTulbur.guid = guid;
		fTulbur.ehealth_jor_key = ehealth_jor_key;
		fTulbur.dt_grid = itemsTable.Copy();
		fTulbur.IsPartner1 = CostEnabled;
		// When the sale comes from an e-prescription or a journal key, the order lines are cleared
		// before payment and the receipt is kept; the dialog already holds its copy of the lines.
		if (EMD_Staffs.Actions.emd_receipt != null || ehealth_jor_key != string.Empty)
		{
			ResetDocument(false);
		}
		fTulbur.ShowDialog();
		if (fTulbur.full_id != string.Empty)
		{
			DocumentFullId = fTulbur.full_id;
			// IsForcePrint and the paid and change amounts are read before the dialog is disposed.
			bool isForcePrint = fTulbur.IsForcePrint;
			paidEdit.Value = fTulbur.tbTulsunDun.Value;
			changeEdit.Value = fTulbur.tbHariult.Value;
			fTulbur.Dispose();
			isPaymentDone = true;
			// The e-prescription receipt is cleared after a saved sale, so it does not carry over
			// to the next basket.
			if (EMD_Staffs.Actions.emd_receipt != null)
			{
				if (EMD_Staffs.Actions.emd_receipt.receiptDetails != null)
				{
					EMD_Staffs.Actions.emd_receipt.receiptDetails.Clear();
				}
				EMD_Staffs.Actions.emd_receipt = null;
			}
			ResetDocument();
			if (PluginInterface.FormPlugin.DefaultSettings.IsCalcMinus)
			{
				// Passes the new sale id, so ReloadStockData subtracts the sold quantities instead
				// of reloading every product.
				ReloadStockData(null, null, DocumentFullId, truee: true);
			}
			// With receipt printing off and no forced print, only bank slips are printed, one per
			// open card-terminal row for this sale. The method then returns without printing the
			// VAT receipt.
			if (!PluginInterface.FormPlugin.DefaultSettings.IsPrintBarimt && !isForcePrint)
			{
				PluginInterface.FormPlugin.DBRes.Fill(dataSet, "SELECT fPOS_ID FROM tPos WITH(NOLOCK) WHERE fSale_ID=" + DocumentFullId + " AND fClosed_Bool_ID = 0 AND iState=2", "tPos");
				{
					foreach (DataRow row in dataSet.Tables["tPos"].Rows)
					{
						// Without a default printer the loop stops, and the remaining slips are
						// not printed.
						string printerName = GetDefaultPrinterName();
						if (printerName == string.Empty)
						{
							break;
						}
						// Paper width 76 uses the 75 mm layout and 56 uses the 56 mm one; any
						// other width prints no slip.
						if (PluginInterface.FormPlugin.DefaultSettings.PrinterPaperWidth == 76)
						{
							PluginForms.repBankTalon75 slip = new PluginForms.repBankTalon75();
							slip.Margins.Left = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginLeft;
							slip.Margins.Right = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginRight;
							slip.epos_id = System.Convert.ToInt32(row["fPOS_ID"]);
							ReceiptPrintDialog printDialog = new ReceiptPrintDialog
							{
								_project = printerName,
								_complex = slip
							};
							printDialog.ShowDialog();
							if (slip != null && !slip.IsDisposed)
							{
								slip.Dispose();
							}
							printDialog.Dispose();
						}
						if (PluginInterface.FormPlugin.DefaultSettings.PrinterPaperWidth == 56)
						{
							PluginForms.repBankTalon56 slip = new PluginForms.repBankTalon56();
							slip.Margins.Left = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginLeft;
							slip.Margins.Right = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginRight;
							slip.epos_id = System.Convert.ToInt32(row["fPOS_ID"]);
							ReceiptPrintDialog printDialog = new ReceiptPrintDialog
							{
								_project = printerName,
								_complex = slip
							};
							printDialog.ShowDialog();
							if (slip != null && !slip.IsDisposed)
							{
								slip.Dispose();
							}
							printDialog.Dispose();
						}
					}
					return;
				}
			}
			PrintTalonsWithVat(-1);
		}
		else
		{
			// On cancel the basket is cleared only when the dialog asks for it. The e-prescription
			// receipt is dropped either way.
			if (fTulbur.is_deleteposmove_grid)
			{
				ResetDocument();
			}
			fTulbur.Dispose();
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
		// Works offline, or online once a sale id exists; online with no previous sale it does
		// nothing. SkipBankTalons is set before printing.
		if (GetOfflineMode() || !(DocumentFullId == string.Empty))
		{
			SkipBankTalons = true;
			if (!GetOfflineMode())
			{
				PrintTalonsWithVat(-1);
			}
			else
			{
				PrintOfflineVatReceipt(-1);
			}
		}
	}

	private void OnEditQtyClick(object sender, EventArgs e)
	{
		EditFocusedQty(null, null);
	}

	private void OnDeleteRowClick(object sender, EventArgs e)
	{
		DeleteFocusedRow(null, null);
	}

	private void OpenNdJournal(object sender, EventArgs e)
	{
		// Both credentials must be non-blank after trimming; otherwise a settings message is shown
		// and no dialog opens.
		if (DefaultSettings.nd_username.Trim().Length == 0 || DefaultSettings.nd_password.Trim().Length == 0)
		{
			MessageBox.Show(this, "ТОХИРГОО -> ЕРӨНХИЙ хувилбарт НӨАТ төлөгчийн мэдээлэл ДУТУУ байна");
			return;
		}
		isDialogOpen = true;
		ND_Jor.PMain pMain = new ND_Jor.PMain();
		pMain.Conn = base.Conn;
		// The dialog gets copies of the product and barcode tables under the same names.
		System.Data.DataTable productsCopy = dataSet.Tables[ProductTableName].Copy();
		productsCopy.TableName = ProductTableName;
		pMain.ds.Tables.Add(productsCopy);
		System.Data.DataTable barcodesCopy = dataSet.Tables[barcodeTableName].Copy();
		barcodesCopy.TableName = barcodeTableName;
		pMain.ds.Tables.Add(barcodesCopy);
		if (pMain.ShowDialog() == DialogResult.OK)
		{
			// When the dialog changed data, its barcode table replaces the home one, so codes
			// added there can be found when the lines are rebuilt below.
			if (pMain.IsDBChanged)
			{
				if (dataSet.Tables.IndexOf(barcodeTableName) >= 0)
				{
					dataSet.Tables.Remove(barcodeTableName);
				}
				System.Data.DataTable changedBarcodes = pMain.ds.Tables[barcodeTableName].Copy();
				changedBarcodes.TableName = barcodeTableName;
				dataSet.Tables.Add(changedBarcodes);
			}
			// The basket is emptied without the full reset, then refilled from the dialog's detail
			// rows that have a product id and a non-zero count.
			ResetDocument(false);
			foreach (System.Data.DataRow dataRow in pMain.ds.Tables[pMain.tDetails].Rows)
			{
				if (!FormPlugin.NULL.Contains(dataRow["fProduct_ID"]))
				{
					decimal count = 0m;
					decimal salePrice = 0m;
					decimal vatPrice = 0m;
					decimal ratio = 1m;
					if (!FormPlugin.NULL.Contains(dataRow["Count"]))
					{
						count = System.Convert.ToDecimal(dataRow["Count"]);
					}
					if (count != 0m)
					{
						if (!FormPlugin.NULL.Contains(dataRow["realSalePrice"]))
						{
							salePrice = System.Convert.ToDecimal(dataRow["realSalePrice"]);
						}
						if (!FormPlugin.NULL.Contains(dataRow["realVatPrice"]))
						{
							vatPrice = System.Convert.ToDecimal(dataRow["realVatPrice"]);
						}
						if (!FormPlugin.NULL.Contains(dataRow["iConvertRatio"]))
						{
							ratio = System.Convert.ToDecimal(dataRow["iConvertRatio"]);
						}
						if (ratio == 0m)
						{
							ratio = 1m;
						}
						barcodeEdit.EditValue = dataRow["vProduct_Code"].ToString();
						priceEdit.Value = salePrice;
						quantityEdit.Value = count * ratio;
						// Example: Count 2, ratio 6, realSalePrice 500, realVatPrice 100 gives
						// quantity 12, price 3000 and VAT 100/(2/6) = 300.
						AddProductByBarcode(dataRow["vProduct_Code"].ToString(), count, -1m, salePrice * ratio, vatPrice / (count / ratio), false, System.DBNull.Value);
					}
				}
			}
			// Payment starts only if some line was added. Otherwise, as on cancel, the
			// e-prescription receipt is cleared.
			if (itemsTable.Rows.Count > 0)
			{
				pMain.Dispose();
				ConfirmPayment(null, null);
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
		// The dialog may already be disposed on the payment path, so it is disposed here only if
		// still open.
		if (pMain != null && !pMain.IsDisposed)
		{
			pMain.Dispose();
		}
		isDialogOpen = false;
	}
}
