/*
 * Checks a remote server for new advertisement packages, downloads and unpacks them, and records
 * which ones this session has applied. The same part of MainForm also handles error-log pruning
 * with a database backup, the offline sales form, saved order baskets, journal import into a
 * receipt, and a cached batch-validation table. RunUpdateWork calls DownloadUpdateList to fill
 * ActivationItems with packages newer than the local baseline. It then either opens UpdateForm or
 * calls ApplyDownloadedUpdates, and ShowUpdateResult reports the results it stored in
 * updateListResult and applyResult. The shared isDialogOpen flag makes background jobs return at
 * once while a dialog or an update is running.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using PluginInterface;
using FOnlineFileStaffs;
using DevExpress.Utils.Drawing;
using eJor;
namespace RENVERA;

public sealed partial class MainForm : FormPlugin
{
	/// <summary>
	/// Builds ActivationItems from the remote list. Failures are returned as a Common_Output with
	/// is_succeeded false and a message rather than thrown, so callers check the flag.
	/// </summary>
	private FormPlugin.Common_Output DownloadUpdateList()
	{
		FormPlugin.Common_Output output = new FormPlugin.Common_Output();
		output.is_succeeded = true;
		// Any previously downloaded list is removed first so an old copy cannot be parsed if this
		// download fails. A failed delete is ignored.
		if(File.Exists(Application.StartupPath + "/p/ads_data.xml"))
		{
			try
			{
				File.Delete(Application.StartupPath + "/p/ads_data.xml");
			}
			catch
			{ }
		}
		// The unpacked package folder is wiped only while appliedUpdates is empty. Once packages
		// have been applied this session, their folders are kept.
		if(Directory.Exists(Application.StartupPath + "/p/ads") && this.appliedUpdates.Count == 0)
		{
			DirectoryInfo adsDirectory = new DirectoryInfo(Application.StartupPath + "/p/ads");
			try
			{
				adsDirectory.Delete(true);
			}
			catch(IOException ex)
			{
				output.is_succeeded = false;
				output.msg = "Плагины устгахад алдаа гарсан! " + ex.Message + " <END>";
				return output;
			}
		}
		// The list is cleared before the connectivity check, so an offline run ends with zero
		// items and RunUpdateWork and ShowUpdateResult see nothing to apply.
		ActivationItems.Items.Clear();
		if(!CheckForInternetConnection())
		{
			output.is_succeeded = false;
			output.msg = "Онлайн хэрэглэгч биш байна!";
			return output;
		}
		string url = DefaultSettings.UpdateURL;
		if(url.Length > 0 && url.Substring(url.Length - 1, 1) != "/")
		{
			url = url + "/";
		}
		// The alternate host is tried first. A second attempt on the original host is made only if
		// that download failed and the URL now contains the alternate host.
		if(url.Contains("/erp.vendor.example/"))
		{
			url = url.Replace("/erp.vendor.example/", "/erpcloud.vendor.example/");
		}
		FormPlugin.Common_Output download = webdata.downloadFromWeb(url, "ads/ads_data.xml", Application.StartupPath + "/p/ads_data.xml");
		if(!download.is_succeeded && url.Contains("/erpcloud.vendor.example/"))
		{
			url = url.Replace("/erpcloud.vendor.example/", "/erp.vendor.example/");
			download = webdata.downloadFromWeb(url, "ads/ads_data.xml", Application.StartupPath + "/p/ads_data.xml");
		}
		if(!download.is_succeeded)
		{
			output.is_succeeded = false;
			output.msg = download.msg;
			return output;
		}
		DataSet remoteData = new DataSet();
		try
		{
			remoteData.ReadXml(Application.StartupPath + "/p/ads_data.xml", XmlReadMode.Auto);
		}
		catch(Exception ex)
		{
			output.is_succeeded = false;
			output.msg = "ads_data.xml илгээгдсэн файл дахь тодорхойлолт буруу байна!" + ex.Message + " <END>";
			return output;
		}
		// A list file in the startup folder acts as the baseline of what is already installed.
		// Without it, every remote row is a candidate.
		if(File.Exists(Application.StartupPath + "/ads_data.xml"))
		{
			DataSet localData = new DataSet();
			try
			{
				localData.ReadXml(Application.StartupPath + "/ads_data.xml", XmlReadMode.Auto);
			}
			catch(Exception ex)
			{
				output.is_succeeded = false;
				output.msg = "Одоо байгаа ads_data.xml дахь тодорхойлолт буруу байна!" + ex.Message + " <END>";
				return output;
			}
			// The file_no in the last row of the local file's first table becomes the static
			// last_successfull_update_no, the threshold used below.
			PluginInterface.FormPlugin.last_successfull_update_no = localData.Tables[0].Rows[localData.Tables[0].Rows.Count - 1]["file_no"].ToString();
			foreach(DataRow row in remoteData.Tables["Ads"].Rows)
			{
				// Remote rows whose file_no is not an integer are skipped.
				int fileNo = -1;
				try
				{
					fileNo = Convert.ToInt32(row["file_no"]);
				}
				catch { continue; }
				// Only rows numbered above the baseline are kept. With a baseline of 12, rows 11
				// and 12 are skipped, and 13 is added unless appliedUpdates already holds number
				// 13.
				if(Convert.ToInt32(PluginInterface.FormPlugin.last_successfull_update_no) < fileNo)
				{
					bool exists = false;
					foreach(LookupItem applied in this.appliedUpdates)
					{
						if(applied.GetNumber() == fileNo)
						{
							exists = true;
							break;
						}
					}
					if(!exists)
					{
						// Field mapping: Number holds file_no, Code holds click_url, Title holds
						// the archive file name, Description holds file_date, and Level holds
						// display_time. Level is set only when that column exists and the value is
						// not one of NULL's empty markers.
						LookupItem item = new LookupItem();
						item.SetNumber(Convert.ToInt32(row["file_no"]));
						item.SetCode(row["click_url"].ToString().Trim());
						item.SetTitle(row["file_name"].ToString().Trim());
						item.SetDescription(row["file_date"].ToString().Trim());
						if(remoteData.Tables["Ads"].Columns.Contains("display_time") && !NULL.Contains(row["display_time"]))
						{
							item.SetLevel(Convert.ToInt32(row["display_time"]));
						}
						ActivationItems.Items.Add(item);
					}
				}
			}
		}
		else
		{
			// With no baseline, duplicates against appliedUpdates are found by comparing the
			// number as text with the trimmed file_no.
			foreach(DataRow row in remoteData.Tables["Ads"].Rows)
			{
				bool exists = false;
				foreach(LookupItem applied in this.appliedUpdates)
				{
					if(applied.GetNumber().ToString() == row["file_no"].ToString().Trim())
					{
						exists = true;
						break;
					}
				}
				if(!exists)
				{
					LookupItem item = new LookupItem();
					item.SetNumber(Convert.ToInt32(row["file_no"]));
					item.SetCode(row["click_url"].ToString().Trim());
					item.SetTitle(row["file_name"].ToString().Trim());
					item.SetDescription(row["file_date"].ToString().Trim());
					if(remoteData.Tables["Ads"].Columns.Contains("display_time") && !NULL.Contains(row["display_time"]))
					{
						item.SetLevel(Convert.ToInt32(row["display_time"]));
					}
					ActivationItems.Items.Add(item);
				}
			}
		}
		// When nothing is new and nothing has been applied, the downloaded list is deleted.
		if(ActivationItems.Items.Count == 0 && this.appliedUpdates.Count == 0 && File.Exists(Application.StartupPath + "/p/ads_data.xml"))
		{
			try
			{
				File.Delete(Application.StartupPath + "/p/ads_data.xml");
			}
			catch
			{ }
		}
		return output;
	}

	/// <summary>
	/// Sorts ActivationItems, then handles each item in turn: it checks the name, downloads the
	/// archive into p/ads, extracts it to a folder named after the archive, deletes the archive,
	/// and adds an XML record. Once the list file is written, the items are copied into
	/// appliedUpdates. The method returns at the first failure, and packages already extracted in
	/// this call are then not recorded.
	/// </summary>
	internal FormPlugin.Common_Output ApplyDownloadedUpdates()
	{
		FormPlugin.Common_Output output = new FormPlugin.Common_Output();
		output.is_succeeded = true;
		ActivationItems.Items.Sort();
		// click_url is wrapped in CDATA so characters such as '&' in a URL keep the file
		// parseable.
		StringBuilder xml = new StringBuilder("<?xml version='1.0' encoding='utf-8' ?><ads>");
		string adsPath = Application.StartupPath + "/p/ads/";
		// Already applied packages are written first, so the new list covers everything applied
		// this session and not just this batch.
		foreach(LookupItem applied in this.appliedUpdates)
		{
			xml.Append("<Ads>");
			xml.Append("<file_no>" + applied.GetNumber().ToString() + "</file_no>");
			xml.Append("<click_url><![CDATA[" + applied.GetCode() + "]]></click_url>");
			xml.Append("<file_name>" + applied.GetTitle() + "</file_name>");
			xml.Append("<file_date>" + applied.GetDescription() + "</file_date>");
			xml.Append("<display_time>" + applied.GetLevel().ToString() + "</display_time>");
			xml.Append("</Ads>");
		}
		foreach(LookupItem update in ActivationItems.Items)
		{
			// The title must have at least 4 characters because its last four are stripped to name
			// the target folder. Each derived path must resolve inside adsPath, so a title such as
			// "../x.zip" is rejected.
			if(update.GetTitle().Length < 4
				|| !IsPathInsideFolder(adsPath, adsPath + update.GetTitle())
				|| !IsPathInsideFolder(adsPath, adsPath + "/" + update.GetTitle())
				|| !IsPathInsideFolder(adsPath, adsPath + update.GetTitle().Substring(0, update.GetTitle().Length - 4) + "/"))
			{
				output.is_succeeded = false;
				output.msg = "Файлын нэр буруу байна! " + update.GetTitle() + " <END>";
				return output;
			}
			string url = DefaultSettings.UpdateURL;
			if(url.Length > 0 && url.Substring(url.Length - 1, 1) != "/")
			{
				url = url + "/";
			}
			if(url.Contains("/erp.vendor.example/"))
			{
				url = url.Replace("/erp.vendor.example/", "/erpcloud.vendor.example/");
			}
			// Same host order as DownloadUpdateList. Here the retry always runs after a failure;
			// if the URL never held the alternate host, the replace changes nothing and the same
			// URL is tried again.
			FormPlugin.Common_Output download = webdata.downloadFromWeb(url, update.GetTitle(), adsPath + update.GetTitle());
			if(!download.is_succeeded)
			{
				url = url.Replace("/erpcloud.vendor.example/", "/erp.vendor.example/");
				download = webdata.downloadFromWeb(url, update.GetTitle(), adsPath + update.GetTitle());
			}
			if(!download.is_succeeded)
			{
				output.is_succeeded = false;
				output.msg = download.msg;
				return output;
			}
			// For example, title "pack7.zip" extracts into "p/ads/pack7/".
			string targetDirectory = adsPath + update.GetTitle().Substring(0, update.GetTitle().Length - 4) + "/";
			if(!Directory.Exists(targetDirectory))
			{
				Directory.CreateDirectory(targetDirectory);
			}
			// After extraction the downloaded archive is deleted, leaving only the unpacked
			// folder.
			this.ExtractZipArchive(adsPath + "/" + update.GetTitle(), targetDirectory);
			Thread.Sleep(100);
			File.Delete(adsPath + "/" + update.GetTitle());
			xml.Append("<Ads>");
			xml.Append("<file_no>" + update.GetNumber().ToString() + "</file_no>");
			xml.Append("<click_url><![CDATA[" + update.GetCode() + "]]></click_url>");
			xml.Append("<file_name>" + update.GetTitle() + "</file_name>");
			xml.Append("<file_date>" + update.GetDescription() + "</file_date>");
			xml.Append("<display_time>" + update.GetLevel().ToString() + "</display_time>");
			xml.Append("</Ads>");
			// A package may carry Ads_config.xml, which overwrites the copy in the startup folder.
			// Because items are handled in sorted order, a later package's config wins.
			// ShowUpdateResult checks for that file's existence.
			if(File.Exists(targetDirectory + "/Ads_config.xml"))
			{
				try
				{
					File.Copy(targetDirectory + "/Ads_config.xml", Application.StartupPath + "/Ads_config.xml", true);
				}
				catch(IOException ex)
				{
					output.is_succeeded = false;
					output.msg = "Тохиргоо файлыг илгээхэд алдаа гарсан! " + ex.Message + " <END>";
					return output;
				}
				Thread.Sleep(100);
			}
		}
		xml.Append("</ads>");
		try
		{
			// The list is written inside p/ads and not to the baseline file in the startup folder
			// that DownloadUpdateList reads.
			File.WriteAllText(adsPath + "/ads_data.xml", xml.ToString());
		}
		catch(Exception ex)
		{
			output.is_succeeded = false;
			output.msg = "Талбараас дэлгэцэнд хүсээд байгаа сурталчилгаануудыг сонгоно уу!" + ex.Message;
			return output;
		}
		// Copies are added only after the list file is written, so appliedUpdates holds only
		// packages that are on disk and recorded. DownloadUpdateList uses these copies to skip
		// duplicates and to decide whether to wipe the folder.
		foreach(LookupItem update in ActivationItems.Items)
		{
			LookupItem copy = new LookupItem();
			copy.SetNumber(update.GetNumber());
			copy.SetCode(update.GetCode());
			copy.SetTitle(update.GetTitle());
			copy.SetDescription(update.GetDescription());
			copy.SetLevel(update.GetLevel());
			this.appliedUpdates.Add(copy);
		}
		return output;
	}
	/// <summary>
	/// Resolves both paths to full form and tests a case-insensitive prefix. Exactly one separator
	/// is appended to the root so a sibling such as "adsX" does not match "ads". A path that
	/// GetFullPath rejects returns false.
	/// </summary>
	private static bool IsPathInsideFolder(string baseFolder, string path)
	{
		try
		{
			string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}
		catch(Exception)
		{
			return false;
		}
	}
	/// <summary>
	/// Background work handler. It returns at once if a dialog or update is in progress or the
	/// advertisement picture worker is busy. Otherwise it holds isDialogOpen for the whole run and
	/// clears it on every exit.
	/// </summary>
	private void RunUpdateWork(object sender, DoWorkEventArgs e)
	{
		if(this.isDialogOpen)
		{
			return;
		}
		if(this.adsPanel != null)
		{
			if(this.adsPanel.bw_ReclamPic != null)
			{
				if(this.adsPanel.bw_ReclamPic.IsBusy)
				{
					return;
				}
			}
		}
		this.updateWorkRan = true;
		this.isDialogOpen = true;
		// The result is cleared before the call, so ShowUpdateResult never sees a list result from
		// an earlier run.
		this.updateListResult = null;
		this.updateListResult = this.DownloadUpdateList();
		if(!this.updateListResult.is_succeeded)
		{
			this.isDialogOpen = false;
			return;
		}
		// If any new item has Level 1, UpdateForm is shown with autoStart. Otherwise the packages
		// are applied here without a dialog.
		if(ActivationItems.Items.Count > 0)
		{
			bool showDialog = false;
			foreach(LookupItem update in ActivationItems.Items)
			{
				if(!NULL.Contains(update.GetLevel()))
				{
					if(Convert.ToInt32(update.GetLevel()) == 1)
					{
						showDialog = true;
						break;
					}
				}
			}
			if(showDialog)
			{
				UpdateForm updateForm = new UpdateForm {autoStart = true, Conn = base.Conn};
				updateForm.ShowDialog();
				updateForm.Dispose();
			}
			else
			{
				this.applyResult = null;
				this.applyResult = this.ApplyDownloadedUpdates();
				if(!this.applyResult.is_succeeded)
				{
					this.isDialogOpen = false;
					return;
				}
			}
		}
		this.isDialogOpen = false;
	}
	/// <summary>
	/// Completion handler. A failed list download is reported in red and logged before an apply
	/// failure is considered, and only the first failure is shown. A reload notice appears when new
	/// items exist and Ads_config.xml is present. The download progress counters are reset at the
	/// end.
	/// </summary>
	private void ShowUpdateResult(object sender, RunWorkerCompletedEventArgs e)
	{
		if(this.updateListResult != null)
		{
			if(!this.updateListResult.is_succeeded)
			{
				this.ShowHomeMessage(this.updateListResult.msg, FormPlugin.HomeMessageType.LongMessage, Color.Red);
				LogWithInnerConnection(this.updateListResult.msg);
				return;
			}
		}
		if(this.applyResult != null)
		{
			if(!this.applyResult.is_succeeded)
			{
				this.ShowHomeMessage(this.applyResult.msg, FormPlugin.HomeMessageType.LongMessage, Color.Red);
				LogWithInnerConnection(this.applyResult.msg);
				return;
			}
		}
		if(ActivationItems.Items.Count > 0)
		{
			if(File.Exists(Application.StartupPath + "/Ads_config.xml"))
			{
				this.ShowHomeMessage("Сурталчилгааны тохиргоо өөрчлөгдсөн тул Erp системийг дахин ачааллууллаа.", FormPlugin.HomeMessageType.Broadcast);
			}
		}
		this.downloadedTotal = 0;
		this.arrivingFileSize = 0;
		this.fileCount = 0;
		this.downloadedSoFar = 0;
	}
	/// <summary>
	/// Runs only when the connection's data source equals one fixed endpoint or contains one of two
	/// fixed addresses. It keeps the ten newest .txt files in ErrorLog, then backs the current
	/// database up into the same folder.
	/// </summary>
	private void BackupDatabaseAndPrune(object sender, DoWorkEventArgs e)
	{
		if(this.isDialogOpen)
		{
			return;
		}
		if(base.Conn.DataSource != "203.0.113.10,15433" && !base.Conn.DataSource.Contains("10.0.1.25")
			&& !base.Conn.DataSource.Contains("10.0.1.19"))
		{
			return;
		}
		DirectoryInfo errorLogDirectory = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath) + @"\ErrorLog\");
		FileInfo[] files = errorLogDirectory.GetFiles("*.txt", SearchOption.TopDirectoryOnly);
		DataTable logTable = new DataTable("Logger");
		logTable.Columns.Add("Filename", typeof(string));
		logTable.Columns.Add("Datetime", typeof(DateTime));
		foreach(FileInfo file in files)
		{
			logTable.Rows.Add(new object[] {
				file.FullName,
				file.CreationTime
			});
		}
		// Sorting by creation time puts the oldest files first, so deletions stop once ten rows
		// remain. With 13 logs, the three oldest are removed. A failed delete keeps its row, so
		// the count does not drop for it.
		DataView logView = new DataView(logTable);
		logView.Sort = "Datetime";
		foreach(DataRowView rowView in logView)
		{
			if(logView.Table.Rows.Count > 10)
			{
				try
				{
					File.Delete(rowView.Row["Filename"].ToString());
					logTable.Rows.Remove(rowView.Row);
				}
				catch
				{ }
			}
		}
		logView.Dispose();
		logView = null;
		logTable.Dispose();
		// WITH FORMAT, INIT overwrites any existing backup media at that path. The file name uses
		// the pattern "yyyy-MM-dd HH-mm-ss", with hyphens in the time because colons are not
		// allowed in Windows file names. SQL errors are logged, not thrown.
		SqlCommand backupCommand = new SqlCommand("backup database @database to disk = @disk with format, init, name = @backup_name", base.Conn);
		backupCommand.Parameters.AddWithValue("@database", base.Conn.Database);
		backupCommand.Parameters.AddWithValue("@disk", Path.GetDirectoryName(Application.ExecutablePath) + @"\ErrorLog\" + string.Format("{0:yyyy-MM-dd HH-mm-ss}", System.DateTime.Now) + ".bak");
		backupCommand.Parameters.AddWithValue("@backup_name", base.Conn.Database + " Backup");
		try
		{
			backupCommand.ExecuteNonQuery();
		}
		catch(SqlException ex)
		{
			LogWithInnerConnection("Database Backup: " + ex.Message);
		}
	}
	/// <summary>
	/// Plain accessors for isOfflineMode, which the offline sales form receives when it opens.
	/// </summary>
	public bool ReadOfflineMode()
	{
		return this.isOfflineMode;
	}
	public void WriteOfflineMode(bool value)
	{
		this.isOfflineMode = value;
	}
	/// <summary>
	/// Does nothing unless edcPC.exe sits beside the executable. The form gets a copy of the item
	/// table, shown in two grids: rows with is_parent 0 or null in one, parent rows in the other.
	/// If the form sets refresh_parent_product_uld, the main data is reloaded.
	/// </summary>
	private void OpenOfflineSalesForm()
	{
		DirectoryInfo appDirectory = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath));
		if(appDirectory.GetFiles("edcPC.exe").Length != 0)
		{
			FInform.FInform salesForm = new FInform.FInform();
			salesForm.Is_In_Offline_Mode = this.ReadOfflineMode();
			DataTable items = this.dataSet.Tables[this.ItemTableName].Copy();
			salesForm.ds.Tables.Add(items);
			salesForm.gcGridByProduct.DataSource = salesForm.ds.Tables[this.ItemTableName];
			salesForm.gvGridByProduct.ActiveFilterString = "ISNULL(is_parent,'0') = '0'";
			salesForm.gcGridZahialah.DataSource = salesForm.ds.Tables[this.ItemTableName];
			salesForm.gvGridZahialah.ActiveFilterString = "ISNULL(is_parent,'0') = '1'";
			salesForm.Conn = base.Conn;
			salesForm.IsStartByOfflineSales = true;
			salesForm.ShowDialog();
			if(salesForm.refresh_parent_product_uld)
			{
				this.ReloadWithAutoLoad();
			}
			salesForm.Dispose();
		}
	}
	/// <summary>
	/// Saves the current basket as a snapshot in cacheDataSet, up to five, empties the order, and
	/// adds a restore button whose tooltip shows the summed in_qty.
	/// </summary>
	private void AddSnapshotButton(object sender, EventArgs e)
	{
		if(this.itemsTable.Rows.Count == 0)
		{
			MessageBox.Show(this, "Бараа оруулахгүй байна!");
			return;
		}
		int maxSnapshots = 5;
		if(this.cacheDataSet.Tables.Count >= maxSnapshots)
		{
			MessageBox.Show(maxSnapshots.ToString() + " хүртэл нөөцлөх боломжтой!");
			return;
		}
		// Copy gives an independent table, so clearing the order afterwards does not empty the
		// saved snapshot.
		DataTable snapshot = this.itemsTable.Copy();
		this.ClearOrder();
		this.cacheDataSet.Tables.Add(snapshot);
		// A button is added only when snapshots outnumber buttons, keeping one button per stored
		// table.
		if(this.cacheDataSet.Tables.Count <= this.snapshotButtons.Count)
		{
			return;
		}
		decimal totalQuantity = 0m;
		foreach(DataRow row in snapshot.Rows)
		{
			if(!NULL.Contains(row["in_qty"]))
			{
				totalQuantity += Convert.ToDecimal(row["in_qty"]);
			}
		}
		SimpleButton snapshotButton = new SimpleButton();
		snapshotButton.Width = 25;
		snapshotButton.Height = 23;
		snapshotButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		snapshotButton.Appearance.BackColor = System.Drawing.Color.Transparent;
		snapshotButton.Appearance.BackColor2 = System.Drawing.Color.Transparent;
		snapshotButton.Appearance.BorderColor = System.Drawing.Color.Transparent;
		snapshotButton.Image = (Image)(PluginInterface._static.rm.GetObject("cachebasket24"));
		snapshotButton.Click += new EventHandler(RestoreSnapshot);
		snapshotButton.Text = string.Empty;
		snapshotButton.ToolTip = "Энэ сагаар " + string.Format("{0:###,###,###,###.##} тоо ширхэг бүтээгдэхүүн ачаална.", totalQuantity);
		snapshotButton.Parent = this.buttonPanel;
		snapshotButton.Top = 5;
		// Tag is the button's index into cacheDataSet.Tables, which RestoreSnapshot uses to find
		// the table.
		snapshotButton.Tag = this.snapshotButtons.Count;
		// Buttons run leftward from takeSnapshotButton in 26 px steps (23 plus a 3 px gap). For example,
		// the third button (count 2) sits 78 px left of the anchor.
		snapshotButton.Left = this.takeSnapshotButton.Left - ((this.snapshotButtons.Count + 1) * 23 + (this.snapshotButtons.Count + 1) * 3);
		this.snapshotButtons.Add(snapshotButton);
	}
	/// <summary>
	/// Restores a snapshot only into an empty basket, copying values column by column using
	/// itemsTable's column names. It then removes the button and the table, and renumbers and
	/// repositions the remaining buttons.
	/// </summary>
	private void RestoreSnapshot(object sender, EventArgs e)
	{
		if(this.itemsTable.Rows.Count > 0)
		{
			MessageBox.Show(this, "Ачаалахаасаа өмнө одоогийн саг хоосон байгаа эсэхийг шалгана уу?");
			return;
		}
		int index;
		SimpleButton button = sender as SimpleButton;
		DataTable snapshot = this.cacheDataSet.Tables[Convert.ToInt32(button.Tag)];
		foreach(DataRow sourceRow in snapshot.Rows)
		{
			DataRow newRow = this.itemsTable.NewRow();
			foreach(DataColumn column in this.itemsTable.Columns)
			{
				newRow[column.ColumnName] = sourceRow[column.ColumnName];
			}
			this.itemsTable.Rows.Add(newRow);
		}
		this.RefreshTotals();
		this.snapshotButtons.Remove(button);
		button.Dispose();
		button = null;
		this.cacheDataSet.Tables.Remove(snapshot);
		snapshot.Dispose();
		snapshot = null;
		// Removing a table shifts later tables down by one. Resetting each Tag to its list index
		// keeps every button pointing at its own table, and the same 26 px step closes the gap.
		for(index = 0; index < this.snapshotButtons.Count; index++)
		{
			this.snapshotButtons[index].Tag = index;
			this.snapshotButtons[index].Left = this.takeSnapshotButton.Left - ((index + 1) * 23 + (index + 1) * 3);
		}
	}
	private void EnsureDocumentEditorButtonVisible()
	{
		if(!this.documentEditorButton.Visible)
		{
			this.documentEditorButton.Visible = true;
		}
	}
	/// <summary>
	/// Imports journal order lines into a new receipt. The journal form works on copies of the item
	/// and barcode tables. After OK, its barcode table replaces the main one only when IsDBChanged
	/// is set.
	/// </summary>
	private void ProcessOrderDialog(object sender, EventArgs e)
	{
		this.isDialogOpen = true;
		eJor.PMain journalForm = new eJor.PMain();
		journalForm.Conn = base.Conn;
		journalForm.Owner = this;
		DataTable itemsCopy = this.dataSet.Tables[this.ItemTableName].Copy();
		itemsCopy.TableName = this.ItemTableName;
		journalForm.ds.Tables.Add(itemsCopy);
		DataTable barcodeCopy = this.dataSet.Tables[this.BarcodeTableName].Copy();
		barcodeCopy.TableName = this.BarcodeTableName;
		journalForm.ds.Tables.Add(barcodeCopy);
		if(journalForm.ShowDialog() == DialogResult.OK)
		{
			if(journalForm.IsDBChanged)
			{
				if(this.dataSet.Tables.IndexOf(this.BarcodeTableName) >= 0)
				{
					this.dataSet.Tables.Remove(this.BarcodeTableName);
				}
				DataTable changedBarcodes = journalForm.ds.Tables[this.BarcodeTableName].Copy();
				changedBarcodes.TableName = this.BarcodeTableName;
				this.dataSet.Tables.Add(changedBarcodes);
			}
			this.ResetOrder(false);
			// Only detail rows with a non-null is_order and a nonzero quantity are added. A
			// missing or zero conversion_ratio counts as 1. With quantity 2, ratio 12 and
			// orig_price 500, quantityEdit shows 24 and the line price passed is 6000.
			foreach(DataRow detail in journalForm.ds.Tables[journalForm.tDetails].Rows)
			{
				if(!NULL.Contains(detail["is_order"]))
				{
					decimal quantity = 0m;
					decimal price = 0m;
					decimal amount = 0m;
					decimal ratio = 1m;
					if(!NULL.Contains(detail["quantity"]))
					{
						quantity = Convert.ToDecimal(detail["quantity"]);
					}
					if(! (quantity == 0m))
					{
						if(! NULL.Contains(detail["orig_price"]))
						{
							price = Convert.ToDecimal(detail["orig_price"]);
						}
						if(! NULL.Contains(detail["conversion_ratio"]))
						{
							ratio = Convert.ToDecimal(detail["conversion_ratio"]);
						}
						if (ratio == 0m)
						{
							ratio = 1m;
						}
						this.barcodeEdit.EditValue = detail["bar_code"].ToString();
						this.priceEdit.Value = price;
						this.quantityEdit.Value = quantity * ratio;
						this.AddReceiptLine(detail["bar_code"].ToString(), quantity, -1m, price * ratio, amount / (quantity / ratio), false, DBNull.Value);
					}
				}
			}
			if(this.itemsTable.Rows.Count > 0)
			{
				journalForm.Dispose();
				// If validation reports errors, they are shown and the order is cleared. Otherwise
				// the receipt form opens with the journal's guid and key.
				string errors = this.BuildValidationErrors();
				if(errors != string.Empty)
				{
					MessageBox.Show(this, errors, "Алдаа", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.ClearOrder();
					this.isDialogOpen = false;
					return;
				}
				this.OpenReceiptForm(journalForm.guid, journalForm.jor_key);
			}
		}
		journalForm.Dispose();
		this.isDialogOpen = false;
	}

	/// <summary>
	/// Creates each order form once. Later runs leave existing instances untouched.
	/// </summary>
	private void CreateOrderForms(object sender, DoWorkEventArgs e)
	{
		if(this.buyOrderForm == null)
		{
			this.buyOrderForm = new Sto_Order_Buy.PMain();
		}
		if(this.offerOrderForm == null)
		{
			this.offerOrderForm = new Sto_Order_Offer.PMain();
		}
		if(this.reclaimForm == null)
		{
			this.reclaimForm = new Sto_Order_Buy.FOneReclam();
		}
	}

	/// <summary>
	/// Replaces the batchTableName table with the procedure result; if the query fails, the old
	/// table is kept. The connection is opened once and cached in sqlConnection.
	/// </summary>
	private FormPlugin.Common_Output LoadBatchTable(string caller)
	{
		FormPlugin.Common_Output output = new FormPlugin.Common_Output();
		output.is_succeeded = true;
		output.msg = string.Empty;
		if(this.sqlConnection == null)
		{
			FormPlugin.Common_Output connectResult = PluginInterface.FormPlugin.ConnectToInnerDB(caller);
			if(!connectResult.is_succeeded)
			{
				output.is_succeeded = false;
				output.msg = connectResult.msg;
				return output;
			}
			this.sqlConnection = (SqlConnection)connectResult.object_result;
		}
		// The caller name labels both the connection request and any error text. The command
		// timeout is 600 seconds, and the query is scoped to the active warehouse.
		SqlDataAdapter adapter = new SqlDataAdapter("sp__get_top30_buyorder", this.sqlConnection);
		adapter.SelectCommand.CommandTimeout = 600;
		adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
		adapter.SelectCommand.Parameters.Add("@warehouse_id", System.Data.SqlDbType.Int).Value = PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id;
		DataSet result = new DataSet();
		try
		{
			adapter.Fill(result, "result");
		}
		catch(Exception ex)
		{
			result.Tables.Clear();
			result.Dispose();
			adapter.SelectCommand.Parameters.Clear();
			adapter.Dispose();
			output.is_succeeded = false;
			output.msg = caller + " <100>" + ex.Message;
			return output;
		}
		adapter.SelectCommand.Parameters.Clear();
		adapter.Dispose();
		// The old table is removed before the renamed copy is added, because a DataSet cannot hold
		// two tables with the same name.
		DataTable table = result.Tables["result"].Copy();
		table.TableName = this.batchTableName;
		if(this.dataSet.Tables.IndexOf(this.batchTableName) >= 0)
		{
			this.dataSet.Tables.Remove(this.batchTableName);
		}
		this.dataSet.Tables.Add(table);
		return output;
	}
	/// <summary>
	/// Background wrapper that logs a failed load. On failure the cached table stays as it was.
	/// </summary>
	private void LoadBatchTableWork(object sender, DoWorkEventArgs e)
	{
		FormPlugin.Common_Output output = this.LoadBatchTable("Sp_GetCombos");
		if(!output.is_succeeded)
		{
			LogWithInnerConnection(output.msg);
			return;
		}
	}
	private void OnBatchLoadCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
	}
	/// <summary>
	/// is_succeeded reports whether the query ran, and bool_result carries the answer. bool_result
	/// is true only when the first result row has a non-null is_validate_error that converts to
	/// true. An empty result gives false.
	/// </summary>
	private FormPlugin.Common_Output QueryWarehouseStatus(string juniorKey, DateTime barDate)
	{
		FormPlugin.Common_Output output = new FormPlugin.Common_Output();
		output.is_succeeded = true;
		output.msg = string.Empty;
		output.bool_result = false;
		if(this.sqlConnection == null)
		{
			FormPlugin.Common_Output connectResult = PluginInterface.FormPlugin.ConnectToInnerDB("Sp_IsValidCombo");
			if(!connectResult.is_succeeded)
			{
				output.is_succeeded = false;
				output.msg = connectResult.msg;
				return output;
			}
			this.sqlConnection = (SqlConnection)connectResult.object_result;
		}
		SqlDataAdapter adapter = new SqlDataAdapter("sp__check_validating_combo", this.sqlConnection);
		adapter.SelectCommand.CommandTimeout = 600;
		adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
		adapter.SelectCommand.Parameters.Add("@junior_key", System.Data.SqlDbType.NVarChar, 50).Value = juniorKey;
		adapter.SelectCommand.Parameters.Add("@warehouse_id", System.Data.SqlDbType.Int).Value = PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id;
		adapter.SelectCommand.Parameters.Add("@bar_date", System.Data.SqlDbType.DateTime).Value = barDate;
		DataSet result = new DataSet();
		try
		{
			adapter.Fill(result, "result");
		}
		catch(Exception ex)
		{
			adapter.SelectCommand.Parameters.Clear();
			adapter.Dispose();
			output.is_succeeded = false;
			output.msg = "Sp_IsValidCombo <100>" + ex.Message;
			return output;
		}
		adapter.SelectCommand.Parameters.Clear();
		adapter.Dispose();
		if(result.Tables["result"].Rows.Count > 0)
		{
			if(! NULL.Contains(result.Tables["result"].Rows[0]["is_validate_error"]))
			{
				output.bool_result = Convert.ToBoolean(result.Tables["result"].Rows[0]["is_validate_error"]);
			}
		}
		return output;
	}
	/// <summary>
	/// Replaces the cached batch rows for barDate that are not validation errors with the given
	/// rows. If the batch table is absent, it returns success without changes.
	/// </summary>
	private FormPlugin.Common_Output SyncTableRows(string barDate, DataRow[] rows, bool updateTotal)
	{
		FormPlugin.Common_Output output = new FormPlugin.Common_Output();
		output.is_succeeded = true;
		output.msg = string.Empty;
		if(this.dataSet.Tables.IndexOf(this.batchTableName) < 0)
		{
			return output;
		}
		try
		{
			DataRow[] oldRows = this.dataSet.Tables[this.batchTableName].Select("bar_date = " + PluginInterface.FormPlugin.EscapeEqualOperator(barDate) + " AND ISNULL(is_validate_error,0) = 0");
			foreach(DataRow oldRow in oldRows)
			{
				oldRow.Delete();
			}
			// AcceptChanges makes the deletions final, so the removed rows leave the table before
			// the new ones are added.
			this.dataSet.Tables[this.batchTableName].AcceptChanges();
			foreach(DataRow row in rows)
			{
				DataRow newRow = this.dataSet.Tables[this.batchTableName].NewRow();
				newRow["bar_code"] = row["bar_code"];
				newRow["bar_date"] = row["bar_date"];
				newRow["message"] = row["message"];
				newRow["critical_massages"] = row["critical_massages"];
				newRow["is_validate_error"] = row["is_validate_error"];
				newRow["suggest_false_bar"] = row["suggest_false_bar"];
				newRow["suggested_bar_date"] = row["suggested_bar_date"];
				this.dataSet.Tables[this.batchTableName].Rows.Add(newRow);
			}
		}
		catch(Exception ex)
		{
			output.is_succeeded = false;
			output.msg = "cz DataSet <100>" + ex.Message;
		}
		// Sums suggest_false_bar over the given rows into the first matching item row. For
		// example, values 2 and 3.5 store 5.5. If both steps fail, this step's message replaces
		// the first.
		if (updateTotal)
		{
			try
			{
				decimal total = 0m;
				foreach (DataRow row in rows)
				{
					if(! NULL.Contains(row["suggest_false_bar"]))
					{
						total += Convert.ToDecimal(row["suggest_false_bar"]);
					}
				}
				DataRow[] itemRows = this.dataSet.Tables[this.ItemTableName].Select("bar_date = " + PluginInterface.FormPlugin.EscapeEqualOperator(barDate) + " AND ISNULL(is_validate_error,0) = 0");
				if(itemRows.Length != 0)
				{
					itemRows[0]["suggest_false_bar"] = total;
				}
			}
			catch(Exception ex)
			{
				output.is_succeeded = false;
				output.msg = "cz DataRow <100>" + ex.Message;
			}
		}
		return output;
	}
}
