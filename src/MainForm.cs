/*
 * Holds a point-of-sale main form's state and keeps its line-item table, totals editors, grid
 * columns and ad panel in step. Sale lines live in itemsTable, whose columns BuildColumns defines
 * and binds to the grid. After the lines change, RefreshTotals sums them into the cost, sales,
 * profit and percent editors. It then calls SetTotalsVisible to show or hide the price columns,
 * and UpdateReclamPanel to show or hide the ad panel. ResetOrder empties the lines, can drop the
 * shared EMD receipt, and then runs RefreshTotals so the editors match the empty table.
 */
using AdsPanel;
using Chat_Staffs;
using DevExpress.Data;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using EMD_Staffs;
using FInform;
using FOnlineFileStaffs;
using FTulult;
using Ionic.Zip;
using Journal_Jor;
using ManageUser;
using Microsoft.Win32;
using ND_Jor;
using PluginForms;
using PluginInterface;
using Sto_Counting;
using Sto_EhniiUldegdel;
using Sto_ExportImport;
using Sto_Hyamdral;
using Sto_Move;
using Sto_Move_Dotood;
using Sto_Move_History;
using Sto_Move_Solio;
using Sto_Move_Solio_Rep;
using Sto_Move_Zarlaga;
using Sto_Order_Buy;
using Sto_Order_Offer;
using Sto_Order_Sell;
using Sto_Order_Sent;
using Sto_Product;
using Sto_Product_Bagts;
using Sto_Product_Category;
using Sto_Product_Report;
using Sto_Product_RepALL;
using Sto_Product_RepMinus;
using Sto_Refresh_Cost;
using Sto_Zarlaga_Tovchoo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
namespace RENVERA;

public sealed partial class MainForm : FormPlugin
{
	private bool isDialogOpen = false;

	/// <summary>
	/// Read only by RefreshTotals in this part; while true, the summed editors and the row-count
	/// label are not recalculated.
	/// </summary>
	private bool showsPaidSale = false;

	private _ProductPhotoGrid photoGrid = null;

	private AdsPanel.AdsPanel adsPanel = null;

	private Chat_Pin chatPinPanel = null;

	private bool showSeriesDialog = false;

	private bool useSeries = false;

	private bool isAutoSeries = false;

	private bool seriesAutoFifo = false;

	public bool IsPartnerOne = false;

	private bool hasSeveralWarehouses = false;

	private bool isLocked = false;

	/// <summary>
	/// When true, RefreshTotals leaves the grid's price columns and total editors as they are
	/// instead of deciding their visibility from warehouse ids.
	/// </summary>
	private bool canEditColumns = false;

	private DataTable priceTable;

	public string FullId = string.Empty;

	public string ItemTableName = "CHIKI";

	/// <summary>
	/// HasWorker searches this list by worker instance; an empty list makes it return false.
	/// </summary>
	private List<WorkerState> pendingJobs = new List<WorkerState>();

	public DateTime currentTime = DateTime.Now;

	public DataSet dataSet = new DataSet();

	/// <summary>
	/// Holds the current receipt's lines. BuildColumns defines its schema and binds it to
	/// gridControl, RefreshTotals reads it and ResetOrder empties it.
	/// </summary>
	public DataTable itemsTable = new DataTable();

	public string BarcodeTableName = "<<<";

	private string activeLookupField = string.Empty;

	private Keys lastKey;

	private bool enteredByBarcode = true;

	private bool printBankSlips = false;

	private bool isCompactLayout = true;

	private object lastVatRun = null;

	private int downloadedTotal = 0;

	private int arrivingFileSize = 0;

	private int downloadedSoFar = 0;

	private int fileCount = 0;

	private bool updateWorkRan = false;

	private Common_Output updateListResult;

	private Common_Output applyResult;

	private List<LookupItem> appliedUpdates = new List<LookupItem>();

	private bool isOfflineMode = false;

	/// <summary>
	/// Built once when the form is created, from the executable's folder with a forward-slash
	/// suffix, so it does not follow the current working directory.
	/// </summary>
	private string itemCachePath = Path.GetDirectoryName(Application.ExecutablePath) + "/update_posen";

	private string barcodeCachePath = Path.GetDirectoryName(Application.ExecutablePath) + "/updatecode/tupdate.dat";

	private DateTime lastOfflineSaleDate;

	/// <summary>
	/// The table names "File" and "Detail" are fixed here; code that looks these tables up by name
	/// inside a DataSet relies on them.
	/// </summary>
	private DataTable lastOfflineMoveLines = new DataTable("File");

	private DataTable lastOfflineMoves = new DataTable("Detail");

	private DataSet cacheDataSet = new DataSet();

	private Sto_Order_Buy.PMain buyOrderForm;

	private Sto_Order_Buy.FOneReclam reclaimForm;

	private Sto_Order_Offer.PMain offerOrderForm;

	private List<SimpleButton> snapshotButtons = new List<SimpleButton>();

	private BackgroundWorker batchLoadWorker = null;

	private SqlConnection sqlConnection = null;

	private int backupTicks = 0;

	private int pollTicks = 0;

	private string batchTableName = "buyorder";

	private int updateTicks = 3;

	private int heartbeatTicks = 0;

	private bool commandDispatched = false;

	private string pendingCommand = string.Empty;

	private bool backgroundImageApplied = false;

	private IContainer components = null;

	private Panel headerPanel;

	private StatusStrip statusStrip;

	private ToolStripDropDownButton moreButton;

	private CalcEdit quantityEdit;

	private LabelControl infoLabel;

	private ToolStripSeparator moreSeparator3;

	private OpenFileDialog importFileDialog;

	private SaveFileDialog saveFileDialog;

	private GridControl gridControl;

	private GridView gridView;

	private GridColumn colCode;

	private GridColumn colName;

	private GridColumn colQuantity;

	private GridColumn colUnitPrice;

	private GridColumn colAmount;

	private ToolStripMenuItem stockCountingMenuItem;

	private ToolStripMenuItem posMoveMenuItem;

	private ToolStripMenuItem stockMoveMenuItem;

	private ToolStripMenuItem productReportsMenuItem;

	private ToolStripSeparator moreSeparator4;

	private ToolStripMenuItem productEditorMenuItem;

	private BackgroundWorker updateWorker;

	private ToolStripMenuItem productCategoriesMenuItem;

	private ToolStripMenuItem purchaseOrderSettingsMenuItem;

	private LabelControl productNameLabel;

	private GridColumn colNote;

	private ToolStripMenuItem manualsMenuItem;

	private ToolStripMenuItem updatesMenuItem;

	private ToolStripSeparator moreSeparator1;

	private Button refreshButton;

	/// <summary>
	/// Static, so every MainForm instance in the process shares one cache. The case-insensitive
	/// ordinal comparer makes keys that differ only in letter case share one entry.
	/// </summary>
	private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

	private ToolStripSeparator moreSeparator5;

	private ToolStripMenuItem openingBalanceMenuItem;

	private ToolStripMenuItem dotoodMoveMenuItem;

	private ToolStripSeparator moreSeparator2;

	private ToolStripMenuItem importToolsMenuItem;

	private ToolStripMenuItem exportToolsMenuItem;

	private ToolStripMenuItem importBarcodesMenuItem;

	private ToolStripMenuItem importProductsMenuItem;

	private ToolStripMenuItem exportBarcodesMenuItem;

	private ToolStripMenuItem exportPosDataMenuItem;

	private System.Windows.Forms.Timer refreshTimer;

	private PanelControl summaryPanel;

	private LabelControl summaryTitleLabel;

	private LabelControl summaryValueLabel;

	private SimpleButton deleteAllButton;

	private SimpleButton printLastReceiptButton;

	private SimpleButton payButton;

	private SimpleButton deleteRowButton;

	private SimpleButton editQtyButton;

	private PanelControl footerPanel;

	private ContextMenuStrip contextMenu;

	private ToolStripMenuItem focusBarcodeMenuItem;

	private ToolStripMenuItem focusNameMenuItem;

	private ToolStripMenuItem printLastReceiptMenuItem;

	private ToolStripMenuItem confirmReceiptMenuItem;

	private ToolStripSeparator contextSeparator1;

	private ToolStripMenuItem editQtyMenuItem;

	private ToolStripMenuItem deleteRowMenuItem;

	private ToolStripMenuItem administrationMenuItem;

	private ToolStripMenuItem promotionSettingsMenuItem;

	private ToolStripSeparator administrationSeparator1;

	private ToolStripMenuItem managementMenuItem;

	private ToolStripMenuItem settingsMenuItem;

	private ToolStripMenuItem userManagementMenuItem;

	private ToolStripSeparator administrationSeparator2;

	private BackgroundWorker backupWorker;

	private ToolStripMenuItem partnersMenuItem;

	private ToolStripSeparator administrationSeparator3;

	private ToolStripMenuItem costRefreshMenuItem;

	private GridColumn colLineCost;

	private GridColumn colLineSale;

	private GridColumn colMargin;

	private GridColumn colMarginPercent;

	private CalcEdit marginEdit;

	private LabelControl marginLabel;

	private LabelControl discountLabel;

	private LabelControl taxLabel;

	private CalcEdit changeEdit;

	private CalcEdit profitEdit;

	private LabelControl profitLabel;

	private CalcEdit marginPercentEdit;

	private CalcEdit salesEdit;

	private LabelControl salesLabel;

	private LabelControl costLabel;

	private CalcEdit costEdit;

	private GridColumn colWeight;

	private GridColumn colVolume;

	private ToolStripMenuItem productReportMenuItem;

	private ToolStripMenuItem printWithoutVatMenuItem;

	private ToolStripMenuItem syncVatMenuItem;

	private TextEdit barcodeEdit;

	private PanelControl gridPanel;

	private LabelControl totalsTitleLabel;

	private CalcEdit entryTotalEdit;

	private CalcEdit priceEdit;

	private LabelControl totalCountLabel;

	private SimpleButton fixedDiscountButton;

	private ToolStripSeparator contextSeparator2;

	private ToolStripMenuItem fixedDiscountMenuItem;

	private PanelControl bottomPanel;

	private Panel reclaimPanel;

	private BackgroundWorker vatSendWorker;

	private GridColumn colStatus;

	private ToolStripMenuItem solioMenuItem;

	private ToolStripMenuItem solioMoveMenuItem;

	private ToolStripMenuItem solioReportMenuItem;

	private ToolStripMenuItem minusProductReportMenuItem;

	private ToolStripMenuItem cartMenuItem;

	private ToolStripMenuItem hyamdralMenuItem;

	private ToolStripMenuItem documentEditorMenuItem;

	private SimpleButton documentEditorButton;

	private SimpleButton priceViewButton;

	private ToolStripMenuItem priceViewMenuItem;

	private Panel leftPanel;

	private Panel rightPanel;

	private Panel topPanel;

	private Panel centerPanel;

	private LabelControl hintLabel;

	private Panel filterPanel;

	private Panel sidePanel;

	private ToolStripMenuItem zarlagaMoveMenuItem;

	private RepositoryItemCalcEdit unitPriceEdit;

	private RepositoryItemCalcEdit discountEdit;

	private ToolStripMenuItem rolesMenuItem;

	private ToolStripMenuItem modulePermissionsMenuItem;

	private RepositoryItemCalcEdit qtyEdit;

	private SimpleButton photoPanelButton;

	private SimpleButton productPhotoButton;

	private Splitter splitter;

	private ToolStripMenuItem printInvoiceMenuItem;

	private ToolStripMenuItem zarlagaSummaryMenuItem;

	private ToolStripMenuItem exportWarehouseDataMenuItem;

	private ToolStripMenuItem printCashReceiptMenuItem;

	private ToolStripSeparator administrationSeparator4;

	private ToolStripMenuItem userActionLogMenuItem;

	private SimpleButton quantityDialogButton;

	private ToolStripMenuItem quantityDialogMenuItem;

	private ToolStripMenuItem exportProductsMenuItem;

	private Panel buttonPanel;

	private SimpleButton takeSnapshotButton;

	private SimpleButton priceTagsButton;

	private ToolStripMenuItem printPriceTagsMenuItem;

	private ToolStripMenuItem productBagsMenuItem;

	private SimpleButton importFromWarehouseButton;

	private System.Windows.Forms.Timer jobTimer;

	private ToolStripMenuItem stockMoveHistoryMenuItem;

	private GridColumn colLookUpName;

	private GridColumn colHistoryDate;

	private SimpleButton printPaperSizeButton;

	private Panel bottomSidePanel;

	private Panel bottomMainPanel;

	private SimpleButton eJorButton;

	private ToolStripMenuItem journalsMenuItem;

	private ToolStripMenuItem journalMenuItem;

	private ToolStripMenuItem phoneAppSettingsMenuItem;

	private ToolStripMenuItem offerOrdersMenuItem;

	private ToolStripMenuItem dataSendMenuItem;

	private GridLookUpEdit itemLookUp;

	private GridView itemLookUpView;

	private GridColumn colLookUpBarcode;

	private GridColumn colLookUpPrice;

	private GridColumn colCustomerPhone;

	private GridColumn colCustomerEmail;

	private GridColumn colLookUpNote;

	private GridColumn colCustomerCredit;

	private LabelControl recordCountLabel;

	private PictureEdit logoPicture;

	private ToolStripMenuItem posMachinesMenuItem;

	private ToolStripMenuItem printerSettingsMenuItem;

	private ToolStripMenuItem settlementMenuItem;

	private ToolStripMenuItem butsaaltMenuItem;

	private ToolStripMenuItem posMoveButsaaltMenuItem;

	private ToolStripMenuItem allProductReportMenuItem;

	private ToolStripMenuItem stockMoveButsaaltMenuItem;

	private RepositoryItemCalcEdit weightEdit;

	private ToolStripMenuItem cashRegistersMenuItem;

	private SimpleButton cashRegistersButton;

	private Panel messagePanel;

	private ToolTip tooltip;

	private ToolStripMenuItem ordersMenuItem;

	private ToolStripMenuItem buyOrdersMenuItem;

	private ToolStripMenuItem sentOrdersMenuItem;

	private ToolStripMenuItem sellOrdersMenuItem;

	private SimpleButton repeatLastSaleButton;

	private ToolStripMenuItem repeatLastSaleMenuItem;

	public MainForm()
	{
		// BuildInterface has to run first: the lines below dereference control fields such as
		// quantityEdit, which are declared without initializers and are null until assigned.
		BuildInterface();
		// This is a static setting, so it applies to the whole process, not only to this form.
		CurrencyDataController.DisableThreadingProblemsDetection = true;
		// With the mouse wheel turned off, scrolling over the quantity editor cannot change the
		// quantity by accident.
		quantityEdit.Properties.AllowMouseWheel = false;
		// Each image is looked up by key and cast to Image. The cast throws if the stored object
		// is some other type, while a null result simply leaves the control without an image. Some
		// keys are used twice, so stockMoveHistoryMenuItem and printPaperSizeButton get the same
		// image, and so do the settings and module-permissions items and the user-management and
		// partners items.
		refreshButton.Image = (Image)_static.rm.GetObject(StringTable.sj(137675195));
		importFromWarehouseButton.Image = (Image)_static.rm.GetObject(StringTable.sj(137675156));
		stockMoveHistoryMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675162));
		// With scaling off, the menu image is drawn at its own pixel size instead of being
		// stretched to the strip's image size.
		stockMoveHistoryMenuItem.ImageScaling = ToolStripItemImageScaling.None;
		photoPanelButton.Image = (Image)_static.rm.GetObject(StringTable.sj(137675148));
		printPaperSizeButton.Image = (Image)_static.rm.GetObject(StringTable.sj(137675162));
		takeSnapshotButton.Image = (Image)_static.rm.GetObject(StringTable.sj(137675249));
		productPhotoButton.Image = (Image)_static.rm.GetObject(StringTable.sj(137675234));
		settingsMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675240));
		settingsMenuItem.ImageScaling = ToolStripItemImageScaling.None;
		printerSettingsMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675229));
		printerSettingsMenuItem.ImageScaling = ToolStripItemImageScaling.None;
		userManagementMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675201));
		userManagementMenuItem.ImageScaling = ToolStripItemImageScaling.None;
		modulePermissionsMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675240));
		modulePermissionsMenuItem.ImageScaling = ToolStripItemImageScaling.None;
		partnersMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675201));
		partnersMenuItem.ImageScaling = ToolStripItemImageScaling.None;
		costRefreshMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675061));
		costRefreshMenuItem.ImageScaling = ToolStripItemImageScaling.None;
		phoneAppSettingsMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675042));
		phoneAppSettingsMenuItem.ImageScaling = ToolStripItemImageScaling.None;
		settlementMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675030));
		settlementMenuItem.ImageScaling = ToolStripItemImageScaling.None;
		dataSendMenuItem.Image = (Image)_static.rm.GetObject(StringTable.sj(137675036));
		dataSendMenuItem.ImageScaling = ToolStripItemImageScaling.None;
	}

	/// <summary>
	/// Scans pendingJobs in order and stops at the first entry whose Worker is the same object
	/// (==). It returns false for an empty list or when no entry matches.
	/// </summary>
	private bool HasWorker(BackgroundWorker worker)
	{
		foreach (WorkerState state in pendingJobs)
		{
			if (state.Worker == worker)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Recomputes the summary editors from itemsTable, then decides whether the price columns are
	/// shown, then updates the ad panel. Call it after any change to the lines, because none of
	/// these controls update themselves.
	/// </summary>
	private void RefreshTotals()
	{
		// While showsPaidSale is set, the cost, sales and percent editors keep their previous values.
		// Column visibility and the ad panel are still updated below.
		if (!showsPaidSale)
		{
			decimal grossTotal = 0m;
			decimal discountTotal = 0m;
			foreach (DataRow line in itemsTable.Rows)
			{
				// Convert.ToDecimal throws on DBNull, so every row needs in_qty, price and exp_qty
				// filled before totals run. For example, quantity 2 with
				// 150 and 180 adds 300 to grossTotal and 360 to discountTotal.
				grossTotal += Convert.ToDecimal(line["in_qty"]) * Convert.ToDecimal(line["price"]);
				discountTotal += Convert.ToDecimal(line["in_qty"]) * Convert.ToDecimal(line["exp_qty"]);
			}
			// changeEdit and marginEdit are zeroed here and not set again in this method, so after
			// every refresh that passes the showsPaidSale check they read 0.
			costEdit.EditValue = 0;
			salesEdit.EditValue = 0;
			profitEdit.EditValue = 0;
			marginEdit.EditValue = 0;
			changeEdit.EditValue = 0;
			costEdit.Value = grossTotal;
			salesEdit.Value = discountTotal;
			// Guards the division. A zero or negative grossTotal shows 0%, and an empty table leaves
			// both sums at zero. With grossTotal = 300 and discountTotal = 360 the percent is
			// 360 / 300 * 100 = 120.
			if (grossTotal > 0m)
			{
				marginPercentEdit.Value = discountTotal / grossTotal * 100m;
			}
			else
			{
				marginPercentEdit.Value = 0m;
			}
			// Profit is the price-based sum minus the exp_qty-based sum. With the example sums of
			// 300 and 360 it shows -60, so a negative value is a normal result here.
			profitEdit.Value = grossTotal - discountTotal;
			// The label shows the plain row count, for example "3" for three lines and "0" for an
			// empty table.
			recordCountLabel.Text = itemsTable.Rows.Count.ToString();
		}
		// Price columns show as soon as one row has a warehouse_id that is not blank after trimming. An
		// empty table or all-blank ids hide them. When canEditColumns is set, this step is skipped
		// and the current layout stays.
		if (!canEditColumns)
		{
			bool hasWarehouseId = false;
			foreach (DataRow line in itemsTable.Rows)
			{
				// A value that NULL.Contains matches is skipped before ToString is called. A
				// whitespace-only id such as "  " trims to length 0 and does not count.
				if (!NULL.Contains(line["warehouse_id"]) && line["warehouse_id"].ToString().Trim().Length > 0)
				{
					hasWarehouseId = true;
					break;
				}
			}
			SetTotalsVisible(hasWarehouseId);
		}
		// Runs on every path, including when showsPaidSale or canEditColumns skipped the work
		// above, so the ad panel always follows the current row count.
		UpdateReclamPanel();
	}

	/// <summary>
	/// Call this only once: DataTable.Columns.Add throws DuplicateNameException for a name that
	/// already exists. in_qty, price and exp_qty are stored as double and converted to decimal in
	/// RefreshTotals, where a value beyond decimal's range throws OverflowException.
	/// </summary>
	private void BuildColumns()
	{
		itemsTable.Columns.Add("seq", typeof(int));
		itemsTable.Columns.Add("barcode", typeof(string));
		itemsTable.Columns.Add("alt_barcode", typeof(string));
		itemsTable.Columns.Add("in_qty", typeof(double));
		itemsTable.Columns.Add("serias_no", typeof(string));
		itemsTable.Columns.Add("price", typeof(double));
		itemsTable.Columns.Add("exp_qty", typeof(double));
		itemsTable.Columns.Add("percent", typeof(double));
		itemsTable.Columns.Add("qty", typeof(double));
		itemsTable.Columns.Add("amt", typeof(double));
		itemsTable.Columns.Add("group_num_src", typeof(string));
		itemsTable.Columns.Add("mul_qty", typeof(double));
		itemsTable.Columns.Add("product_id", typeof(string));
		itemsTable.Columns.Add("group_num", typeof(string));
		itemsTable.Columns.Add("et_order_num", typeof(double));
		itemsTable.Columns.Add("exp_date", typeof(DateTime));
		itemsTable.Columns.Add("tulbur", typeof(string));
		itemsTable.Columns.Add("vat_rate", typeof(string));
		itemsTable.Columns.Add("warehouse_id", typeof(string));
		itemsTable.Columns.Add("mx_qty", typeof(double));
		itemsTable.Columns.Add("fund_id", typeof(double));
		itemsTable.Columns.Add("intQty", typeof(double));
		itemsTable.Columns.Add("reg_no", typeof(bool));
		itemsTable.Columns.Add("loading", typeof(string));
		// The grid is bound last, so it sees the finished schema when the binding is made.
		gridControl.DataSource = itemsTable;
	}

	/// <summary>
	/// Shows or hides the three price columns and the cost, sales and percent editors with their
	/// labels as one group. The caption and sales label text are set on both branches, so they are
	/// fixed whichever way the flag goes.
	/// </summary>
	private void SetTotalsVisible(bool visible)
	{
		// The same three grid columns that OnFormShown hides, read by the same keys (the
		// designer's field names).
		gridView.Columns[StringTable.sj(137675108)].Visible = visible;
		gridView.Columns[StringTable.sj(137674896)].Visible = visible;
		gridView.Columns[StringTable.sj(137675127)].Visible = visible;
		// Indices are set only when showing. The display order becomes 137675127, then 137675108,
		// then 137674896 at positions 4, 5 and 6, which differs from the order the visibility
		// lines use. When hiding, the old indices are left as they are.
		if (visible)
		{
			gridView.Columns[StringTable.sj(137675127)].VisibleIndex = 4;
			gridView.Columns[StringTable.sj(137675108)].VisibleIndex = 5;
			gridView.Columns[StringTable.sj(137674896)].VisibleIndex = 6;
		}
		costEdit.Visible = visible;
		salesEdit.Visible = visible;
		marginPercentEdit.Visible = visible;
		profitLabel.Visible = visible;
		salesLabel.Visible = visible;
		costLabel.Visible = visible;
		gridView.Columns[StringTable.sj(137675108)].Caption = "Талбайн үнэ";
		salesLabel.Text = "Удирдлагын үнэ:";
	}

	/// <summary>
	/// Estimates the grid's content height as 33 per row plus 40 and hides the ad panel once that
	/// reaches past the panel's top edge. For example, 5 rows give 5 × 33 + 40 = 205, so with
	/// reclaimPanel.Top at 200 the panel hides, while 4 rows give 172 and it stays visible. When
	/// the setting is off, visibility is not touched at all.
	/// </summary>
	private void UpdateReclamPanel()
	{
		if (FormPlugin.DefaultSettings.is_show_reclampanel)
		{
			if (itemsTable.Rows.Count * 33 + 40 > reclaimPanel.Top)
			{
				reclaimPanel.Visible = false;
			}
			else
			{
				reclaimPanel.Visible = true;
			}
		}
	}

	/// <summary>
	/// Starts a full new order; the same as ResetOrder with the receipt dropped too.
	/// </summary>
	public void ClearOrder()
	{
		ResetOrder(clearReceipt: true);
	}

	/// <summary>
	/// With clearReceipt false, only the on-screen lines and inputs are reset, and the static EMD
	/// receipt survives for later use.
	/// </summary>
	public void ResetOrder(bool clearReceipt)
	{
		if (clearReceipt && EMD_Staffs.Actions.emd_receipt != null)
		{
			if (EMD_Staffs.Actions.emd_receipt.receiptDetails != null)
			{
				// The details are cleared before the static reference is dropped, so any other
				// code still holding the same receipt object sees it empty.
				EMD_Staffs.Actions.emd_receipt.receiptDetails.Clear();
			}
			EMD_Staffs.Actions.emd_receipt = null;
		}
		// Rows are removed before RefreshTotals, so the sums come out as zero and, unless
		// canEditColumns is set, the price columns hide because no warehouse id remains.
		itemsTable.Rows.Clear();
		// The next scan starts again at a quantity of 1.
		quantityEdit.EditValue = 1;
		productNameLabel.Text = string.Empty;
		barcodeEdit.EditValue = null;
		itemLookUp.EditValue = null;
		RefreshTotals();
		// This replaces the "0" that RefreshTotals has just written to the count label.
		recordCountLabel.Text = "Try it";
	}

	/// <summary>
	/// Every call through here passes the same fixed values for AddReceiptLine's middle arguments;
	/// only the code, quantity and extra object change from call to call.
	/// </summary>
	private void AddRow(string code, decimal quantity, object extra)
	{
		AddReceiptLine(code, quantity, -1m, null, null, true, extra);
	}
}
