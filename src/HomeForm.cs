/*
 * Keeps an in-memory table of item lines for a plugin form, where each line holds a quantity, a
 * per-unit price, a cost and the margin and profit derived from them. AddProductByBarcode resolves
 * a barcode through the barcode table and then the product table in dataSet, and may ask for a
 * series when online. It then either adds a new line or raises the quantity of a matching line.
 * CalculateUnitPrice and FillLineAmounts turn the product row and quantity into the line's money
 * columns. RefreshTotals then sums every line into the summary editors and shows or hides the cost
 * columns and the panel below the grid. CreateItemColumns must run before any line is added,
 * because every method here indexes itemsTable by those column names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Chat_Staffs;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using EMD_Staffs;
using PluginForms;
using PluginInterface;
using Sto_Order_Buy;

public sealed partial class HomeForm : FormPlugin
{
	private bool isDialogOpen;

	/// <summary>
	/// While this is true, RefreshTotals leaves the summary editors and the count label as they
	/// are. A new line added by AddProductByBarcode sets it back to false.
	/// </summary>
	private bool isPaymentDone;

	private _ProductPhotoGrid productPhotoGrid;

	private AdsPanel.AdsPanel adsPanel;

	private Chat_Pin chatPin;

	/// <summary>
	/// Together with PriceEnabled, this decides whether AddProductByBarcode opens the series
	/// chooser when online.
	/// </summary>
	private bool ReclamEnabled;

	private bool PriceEnabled;

	private bool ExtraFlag;

	public bool CostEnabled;

	private bool hasSeveralWarehouses;

	private bool StockEnabled;

	/// <summary>
	/// When true, RefreshTotals skips the scan that decides whether the cost columns are shown.
	/// </summary>
	private bool OfferEnabled;

	private DataTable PriceTable;

	private Keys lastKeyCode;

	private bool SkipBankTalons;

	private int completedBytes;

	private int bytesTotal;

	private int bytesDone;

	private int fileCount;

	private bool hasUpdateRun;

	private bool isOfflineMode;

	private DateTime offlineSaleDate;

	private int adTicks;

	private int tickCount;

	private int heartbeatTicks;

	private bool isActionDispatched;

	private bool isBackImageApplied;

	private Sto_Order_Buy.PMain buyMainForm;

	private FOneReclam buyReclaimForm;

	private Sto_Order_Offer.PMain offerDialog;

	private IContainer components;

	private Panel topPanel;

	private StatusStrip statusStrip;

	private ToolStripDropDownButton statusDropDown;

	private CalcEdit quantityEdit;

	private LabelControl statusLabel;

	private ToolStripSeparator statusSeparator;

	private OpenFileDialog importFileDialog;

	private SaveFileDialog saveFileDialog;

	private GridControl itemsGrid;

	private GridView gridView;

	private GridColumn nameColumn;

	private GridColumn codeColumn;

	private GridColumn quantityColumn;

	private GridColumn priceColumn;

	private GridColumn totalColumn;

	private ToolStripMenuItem fileMenu;

	private ToolStripMenuItem newDocumentMenuItem;

	private ToolStripMenuItem openDocumentMenuItem;

	private ToolStripMenuItem saveDocumentMenuItem;

	private ToolStripSeparator fileMenuSeparator;

	private ToolStripMenuItem printMenuItem;

	private BackgroundWorker loadWorker;

	private ToolStripMenuItem exportMenuItem;

	private ToolStripMenuItem importMenuItem;

	private LabelControl productNameLabel;

	private GridColumn discountColumn;

	private ToolStripMenuItem editMenu;

	private ToolStripMenuItem undoMenuItem;

	private ToolStripSeparator editMenuSeparator;

	private Button actionButton;

	private ToolStripSeparator actionMenuSeparator;

	private ToolStripMenuItem deleteMenuItem;

	private ToolStripMenuItem duplicateMenuItem;

	private ToolStripSeparator viewMenuSeparator;

	private ToolStripMenuItem exportMenuItem2;

	private ToolStripMenuItem fitMenuItem;

	private ToolStripMenuItem searchMenuItem;

	private ToolStripMenuItem filterMenuItem;

	private ToolStripMenuItem sortMenuItem;

	private ToolStripMenuItem groupMenuItem;

	private System.Windows.Forms.Timer refreshTimer;

	private PanelControl footerPanel;

	private LabelControl footerCountLabel;

	private LabelControl footerSumLabel;

	private SimpleButton saveButton;

	private SimpleButton printButton;

	private SimpleButton cancelButton;

	private SimpleButton confirmButton;

	private SimpleButton closeButton;

	private PanelControl buttonPanel;

	private ContextMenuStrip rowContextMenu;

	private ToolStripMenuItem contextCopyMenuItem;

	private ToolStripMenuItem contextPasteMenuItem;

	private ToolStripMenuItem contextDeleteMenuItem;

	private ToolStripMenuItem contextEditMenuItem;

	private ToolStripSeparator contextSeparatorOne;

	private ToolStripMenuItem contextSelectAllMenuItem;

	private ToolStripMenuItem contextClearMenuItem;

	private ToolStripMenuItem contextRefreshMenuItem;

	private ToolStripMenuItem contextExportMenuItem;

	private ToolStripSeparator contextSeparatorTwo;

	private ToolStripMenuItem contextPriceMenuItem;

	private ToolStripMenuItem contextQuantityMenuItem;

	private ToolStripMenuItem contextNoteMenuItem;

	private ToolStripSeparator contextSeparatorThree;

	private BackgroundWorker adWorker;

	private ToolStripMenuItem contextLockMenuItem;

	private ToolStripSeparator contextSeparatorFour;

	private ToolStripMenuItem contextHistoryMenuItem;

	private PanelControl leftPanel;

	private LabelControl grandTotalLabel;

	private CalcEdit TotalEdit;

	private CalcEdit priceEdit;

	private LabelControl vatLabel;

	private SimpleButton applyDiscountButton;

	private ToolStripSeparator summarySeparator;

	private ToolStripMenuItem summaryMenuItem;

	private GridColumn unitColumn;

	private GridColumn bonusColumn;

	private GridColumn stockColumn;

	private GridColumn noteColumn;

	private CalcEdit paidEdit;

	private LabelControl subtotalLabel;

	private LabelControl marginLabel;

	private LabelControl profitLabel;

	private CalcEdit changeEdit;

	private CalcEdit profitEdit;

	private LabelControl profitPercentLabel;

	private CalcEdit marginPercentEdit;

	private CalcEdit profitPercentEdit;

	private LabelControl reclamNoteLabel;

	private LabelControl reclamAmountLabel;

	private CalcEdit reclamAmountEdit;

	private GridColumn sumColumn;

	private GridColumn ownerColumn;

	private ToolStripMenuItem reportMenuItem;

	private ToolStripMenuItem reportPrintMenuItem;

	private ToolStripMenuItem reportExportMenuItem;

	private ToolStripMenuItem reportPreviewMenuItem;

	private TextEdit barcodeEdit;

	private PanelControl customerPanel;

	private Panel reclamPanel;

	private BackgroundWorker reclamWorker;

	private GridColumn imageColumn;

	private ToolStripMenuItem imageMenuItem;

	private PictureEdit photoBox;

	private ToolStripMenuItem helpMenu;

	private ToolStripMenuItem aboutMenuItem;

	private ToolStripMenuItem manualMenuItem;

	private ToolStripMenuItem shortcutsMenuItem;

	private ToolStripMenuItem updateMenuItem;

	private ToolStripMenuItem supportMenuItem;

	private SimpleButton ndJournalButton;

	private SimpleButton nextPageButton;

	private ToolStripMenuItem languageMenuItem;

	private Panel leftPanel2;

	private Panel rightPanel;

	private Panel bottomPanel;

	private Panel headerPanel;

	private LabelControl emptyStateLabel;

	private Panel sideBarPanel;

	private Panel contentPanel;

	private ToolStripMenuItem printPreviewMenuItem;

	private RepositoryItemCalcEdit priceRepositoryEdit;

	private RepositoryItemCalcEdit discountRepositoryEdit;

	private ToolStripMenuItem taxMenuItem;

	private ToolStripMenuItem currencyMenuItem;

	private RepositoryItemCalcEdit quantityRepositoryEdit;

	private SimpleButton moveUpButton;

	private SimpleButton moveDownButton;

	private Splitter gridSplitter;

	private ToolStripMenuItem lookupMenuItem;

	private ToolStripMenuItem lookupCodeMenuItem;

	private ToolStripMenuItem lookupNameMenuItem;

	private ToolStripMenuItem lookupBarcodeMenuItem;

	private ToolStripSeparator lookupSeparator;

	private ToolStripMenuItem lookupHistoryMenuItem;

	private SimpleButton clearLookupButton;

	private ToolStripMenuItem stockMenuItem;

	private ToolStripMenuItem stockCheckMenuItem;

	private Panel buttonPanel2;

	private SimpleButton addButton;

	private SimpleButton lookupCancelButton;

	private ToolStripMenuItem lookupRefreshMenuItem;

	private ToolStripMenuItem lookupFilterMenuItem;

	private SimpleButton lookupSearchButton;

	private System.Windows.Forms.Timer lookupTimer;

	private ToolStripMenuItem lookupMenuItemRoot;

	private GridLookUpEdit productLookup;

	private GridView seriesLookupView;

	private GridColumn seriesNoColumn;

	private GridColumn seriesGroupColumn;

	private GridColumn seriesDateColumn;

	private GridColumn seriesExpiryColumn;

	private GridColumn seriesLotColumn;

	private GridColumn seriesBatchColumn;

	private GridColumn seriesSupplierColumn;

	private LabelControl countLabel;

	private PictureEdit logoPictureEdit;

	private ToolStripMenuItem logMenuItem;

	private ToolStripMenuItem logClearMenuItem;

	private ToolStripMenuItem logExportMenuItem;

	private ToolStripMenuItem logViewMenuItem;

	private ToolStripMenuItem logFilterMenuItem;

	private ToolStripMenuItem logSortMenuItem;

	private RepositoryItemCalcEdit lineNoteRepositoryEdit;

	private ToolStripMenuItem exitMenuItem;

	private SimpleButton closeTabButton;

	private Panel messagePanel;

	private ToolTip hintToolTip;

	private ToolStripMenuItem toolsMenuItem;

	private ToolStripMenuItem settingsMenuItem;

	private ToolStripMenuItem backupMenuItem;

	private ToolStripMenuItem restoreMenuItem;

	private SimpleButton printLabelButton;

	private ToolStripMenuItem windowMenuItem;

	private GridColumn statusColumn;

	private SimpleButton detailsButton;

	private Panel leftSplitPanel;

	private Panel rightSplitPanel;

	private SimpleButton resetButton;

	private ToolStripMenuItem viewMenuItem;

	private ToolStripMenuItem fullScreenMenuItem;

	private ToolStripMenuItem toolbarMenuItem;

	private ToolStripMenuItem statusBarMenuItem;

	public string DocumentFullId = string.Empty;

	/// <summary>
	/// Name of the dataSet table that AddProductByBarcode reads product rows from. The second
	/// lookup matches against it.
	/// </summary>
	public string ProductTableName = StringLookup.gk(-737748949);

	public DateTime openedAt = DateTime.Now;

	/// <summary>
	/// Holds the barcode and product tables that AddProductByBarcode queries by name.
	/// </summary>
	public DataSet dataSet = new DataSet();

	/// <summary>
	/// Line table bound to itemsGrid. Its schema comes only from CreateItemColumns.
	/// </summary>
	public DataTable itemsTable = new DataTable();

	/// <summary>
	/// Name of the dataSet table used for the first lookup, barcode to product group.
	/// </summary>
	public string barcodeTableName = StringLookup.gk(-737748932);

	/// <summary>
	/// Entries that IsWorkerQueued scans by their wj member.
	/// </summary>
	private List<BackgroundTaskEntry> jobQueue = new List<BackgroundTaskEntry>();

	private string lastFocusedField = string.Empty;

	private bool IsItemTextEntry = true;

	private bool isPhotoPanelHidden = true;

	private List<ActivationRecord> appliedUpdates = new List<ActivationRecord>();

	/// <summary>
	/// The executable's folder with a looked-up string appended directly. No path separator is
	/// inserted by this code, so any separator must come from that string.
	/// </summary>
	private string mainCachePath = Path.GetDirectoryName(Application.ExecutablePath) + StringLookup.gk(-737748916);

	private string barcodeCachePath = Path.GetDirectoryName(Application.ExecutablePath) + StringLookup.gk(-737748884);

	private DataTable LineRows = new DataTable(StringLookup.gk(-737748856));

	private DataTable HeaderRows = new DataTable(StringLookup.gk(-737748836));

	private DataSet splitTables = new DataSet();

	private List<SimpleButton> splitButtons = new List<SimpleButton>();

	/// <summary>
	/// Starts at 3 rather than 0.
	/// </summary>
	private int updateTicks = 3;

	private string autoOpenModule = string.Empty;

	private List<string> firedJobKeys = new List<string>();

	/// <summary>
	/// Builds the designer controls first, so every control field is assigned before anything else
	/// runs.
	/// </summary>
	public HomeForm()
	{
		InitializeComponent();
		// This DevExpress switch is static, so it turns off the cross-thread access checks for
		// every data controller in the process, not just this form's grid.
		CurrencyDataController.DisableThreadingProblemsDetection = true;
	}

	/// <summary>
	/// Linear scan of jobQueue that compares each entry's wj with the given worker using ==. An
	/// empty queue returns false.
	/// </summary>
	private bool IsWorkerQueued(BackgroundWorker worker)
	{
		foreach (BackgroundTaskEntry entry in jobQueue)
		{
			if (entry.wj == worker)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Recomputes the summary editors from every line, updates which cost columns are visible, then
	/// updates the panel visibility. The caller must call it after any change to itemsTable.
	/// </summary>
	private void RefreshTotals()
	{
		if (!isPaymentDone)
		{
			// Each total is the sum over lines of quantity times a per-unit amount. For example,
			// lines (2 × 5, cost 3) and (1 × 10, cost 6) give priceTotal 20 and costTotal 12, so
			// the percentage is 60 and the difference is 8.
			decimal priceTotal = 0m;
			decimal costTotal = 0m;
			foreach (DataRow row in itemsTable.Rows)
			{
				priceTotal = Convert.ToDecimal(row[StringLookup.gk(-737748819)]) * Convert.ToDecimal(row[StringLookup.gk(-737748825)]) + priceTotal;
				costTotal = Convert.ToDecimal(row[StringLookup.gk(-737748819)]) * Convert.ToDecimal(row[StringLookup.gk(-737748792)]) + costTotal;
			}
			// Every editor is zeroed through EditValue before the new numbers go in through Value.
			// paidEdit and changeEdit stay at zero.
			reclamAmountEdit.EditValue = 0;
			profitPercentEdit.EditValue = 0;
			profitEdit.EditValue = 0;
			paidEdit.EditValue = 0;
			changeEdit.EditValue = 0;
			reclamAmountEdit.Value = priceTotal;
			profitPercentEdit.Value = costTotal;
			// An empty table or a zero price total would divide by zero, so the percentage is
			// forced to 0 instead.
			if (priceTotal > decimal.Zero)
			{
				marginPercentEdit.Value = costTotal / priceTotal * 100m;
			}
			else
			{
				marginPercentEdit.Value = decimal.Zero;
			}
			profitEdit.Value = priceTotal - costTotal;
			countLabel.Text = itemsTable.Rows.Count.ToString();
		}
		// The cost columns are shown as soon as any one line has a non-blank value in this column.
		// With no lines, or only blank or null values, they are hidden.
		if (!OfferEnabled)
		{
			bool hasOrderLines = false;
			foreach (DataRow row in itemsTable.Rows)
			{
				if (!NULL.Contains(row[StringLookup.gk(-737748775)]) && row[StringLookup.gk(-737748775)].ToString().Trim().Length > 0)
				{
					hasOrderLines = true;
					break;
				}
			}
			SetCostColumnsVisible(hasOrderLines);
		}
		UpdateReclamPanelVisibility();
	}

	/// <summary>
	/// Defines the 24 typed line columns and binds the table to the grid. DataTable.Columns.Add
	/// throws on a duplicate name, so this can run only once per table. The decimals that
	/// FillLineAmounts writes land in the double-typed columns.
	/// </summary>
	private void CreateItemColumns()
	{
		itemsTable.Columns.Add(StringLookup.gk(-737748753), typeof(int));
		itemsTable.Columns.Add(StringLookup.gk(-737748738), typeof(string));
		itemsTable.Columns.Add(StringLookup.gk(-737747926), typeof(string));
		itemsTable.Columns.Add(StringLookup.gk(-737748819), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737748209), typeof(string));
		itemsTable.Columns.Add(StringLookup.gk(-737748825), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737748792), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737748196), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737748187), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737748175), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737748150), typeof(string));
		itemsTable.Columns.Add(StringLookup.gk(-737748133), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737748138), typeof(string));
		itemsTable.Columns.Add(StringLookup.gk(-737748122), typeof(string));
		itemsTable.Columns.Add(StringLookup.gk(-737748086), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737763555), typeof(DateTime));
		itemsTable.Columns.Add(StringLookup.gk(-737748068), typeof(string));
		itemsTable.Columns.Add(StringLookup.gk(-737748055), typeof(string));
		itemsTable.Columns.Add(StringLookup.gk(-737748775), typeof(string));
		itemsTable.Columns.Add(StringLookup.gk(-737748038), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737748017), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737748011), typeof(double));
		itemsTable.Columns.Add(StringLookup.gk(-737747976), typeof(bool));
		itemsTable.Columns.Add(StringLookup.gk(-737748471), typeof(string));
		itemsGrid.DataSource = itemsTable;
	}

	/// <summary>
	/// Shows or hides the three money columns and the six related summary editors and labels
	/// together. When shown, the columns are pinned to visible positions 4, 5 and 6. The caption
	/// and label text are set whether or not the columns are visible.
	/// </summary>
	private void SetCostColumnsVisible(bool visible)
	{
		gridView.Columns[StringLookup.gk(-737748792)].Visible = visible;
		gridView.Columns[StringLookup.gk(-737748196)].Visible = visible;
		gridView.Columns[StringLookup.gk(-737748825)].Visible = visible;
		if (visible)
		{
			gridView.Columns[StringLookup.gk(-737748825)].VisibleIndex = 4;
			gridView.Columns[StringLookup.gk(-737748792)].VisibleIndex = 5;
			gridView.Columns[StringLookup.gk(-737748196)].VisibleIndex = 6;
		}
		reclamAmountEdit.Visible = visible;
		profitPercentEdit.Visible = visible;
		marginPercentEdit.Visible = visible;
		profitPercentLabel.Visible = visible;
		reclamNoteLabel.Visible = visible;
		reclamAmountLabel.Visible = visible;
		gridView.Columns[StringLookup.gk(-737748792)].Caption = StringLookup.gk(-737748474);
		reclamNoteLabel.Text = StringLookup.gk(-737748435);
	}

	/// <summary>
	/// Does nothing unless the setting is on. The panel is hidden once the row count times 33 plus
	/// 40 passes the panel's Top. For example, 10 rows give 370, which hides a panel whose Top is
	/// 350.
	/// </summary>
	private void UpdateReclamPanelVisibility()
	{
		if (DefaultSettings.is_show_reclampanel)
		{
			if (itemsTable.Rows.Count * 33 + 40 > reclamPanel.Top)
			{
				reclamPanel.Visible = false;
				return;
			}
			reclamPanel.Visible = true;
		}
	}

	/// <summary>
	/// Default overload. It also discards the shared receipt held in Actions.
	/// </summary>
	public void ResetDocument()
	{
		ResetDocument(clearReceipt: true);
	}

	/// <summary>
	/// Empties every line and resets the input controls. The receipt in Actions is cleared and
	/// dropped only when clearReceipt is true.
	/// </summary>
	public void ResetDocument(bool clearReceipt)
	{
		if (clearReceipt && Actions.emd_receipt != null)
		{
			if (Actions.emd_receipt.receiptDetails != null)
			{
				Actions.emd_receipt.receiptDetails.Clear();
			}
			Actions.emd_receipt = null;
		}
		itemsTable.Rows.Clear();
		quantityEdit.EditValue = 1;
		productNameLabel.Text = string.Empty;
		barcodeEdit.EditValue = null;
		productLookup.EditValue = null;
		// RefreshTotals sets the count label from the row count, but only when isPaymentDone is
		// false. The next line then overwrites that label unconditionally.
		RefreshTotals();
		countLabel.Text = StringLookup.gk(-737763813);
	}

	/// <summary>
	/// Uses decimal.MinusOne as the no-override sentinel for cost and null for both price and order
	/// cost, so every amount comes from the product row.
	/// </summary>
	private void AddProductByBarcode(string barcode, decimal quantity, object remark)
	{
		AddProductByBarcode(barcode, quantity, decimal.MinusOne, null, null, clearReceipt: true, remark);
	}

	/// <summary>
	/// Adds a line for the barcode or merges it into an existing line. costOverride of -1 means no
	/// override. A non-null priceOverride replaces the calculated price, and a non-null orderCost
	/// replaces the product cost. Only a new line uses these overrides.
	/// </summary>
	private void AddProductByBarcode(string barcode, decimal quantity, decimal costOverride, object priceOverride, object orderCost, bool clearReceipt, object remark)
	{
		if (clearReceipt && Actions.emd_receipt != null)
		{
			if (Actions.emd_receipt.receiptDetails != null)
			{
				Actions.emd_receipt.receiptDetails.Clear();
			}
			Actions.emd_receipt = null;
		}
		// The barcode is escaped and placed in a filter on the barcode table. Only the first match
		// is used, and if nothing matches the user sees the barcode in a message and nothing is
		// added.
		DataRow[] productRows = dataSet.Tables[barcodeTableName].Select(StringLookup.gk(-737748404) + FormPlugin.EscapeEqualOperator(barcode) + StringLookup.gk(-737747308));
		if (productRows.Length == 0)
		{
			MessageBox.Show(barcode + StringLookup.gk(-737748385));
			return;
		}
		// The barcode row's group value selects the product row. If no product row matches, the
		// method returns without any message.
		DataRow[] orderRows = dataSet.Tables[ProductTableName].Select(StringLookup.gk(-737748326) + productRows[0][StringLookup.gk(-737748138)].ToString() + StringLookup.gk(-737747308));
		if (orderRows.Length == 0)
		{
			return;
		}
		DataRow orderRow = orderRows[0];
		// A null, zero or negative price stops the add with an error message. Lines therefore
		// never come from unpriced products.
		if (NULL.Contains(orderRow[StringLookup.gk(-737748825)]) || Convert.ToDecimal(orderRow[StringLookup.gk(-737748825)]) <= decimal.Zero)
		{
			SetOrShowErrMsg(StringLookup.gk(-737748308));
			return;
		}
		string groupNum = orderRow[StringLookup.gk(-737748138)].ToString();
		object seriesNo = DBNull.Value;
		object expirationDate = DBNull.Value;
		object seriesPrice = DBNull.Value;
		object typePrice = DBNull.Value;
		// The series chooser is only shown online and only when PriceEnabled or ReclamEnabled is
		// set. In every other case the four series values stay DBNull.
		if (!GetOfflineMode())
		{
			if (PriceEnabled || ReclamEnabled)
			{
				FChooseSeriesNo fChooseSeriesNo = new FChooseSeriesNo();
				fChooseSeriesNo.Conn = base.Conn;
				fChooseSeriesNo.group_num = groupNum;
				fChooseSeriesNo.warehouse_id = DefaultSettings.active_warehouse_id;
				fChooseSeriesNo.IsDirectChooseIfOne = true;
				// The dialog is told to pick directly when there is only one series. Cancelling it
				// disposes the dialog and abandons the whole add.
				if (fChooseSeriesNo.ShowDialog() == DialogResult.OK)
				{
					seriesNo = fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringLookup.gk(-737748122)];
					expirationDate = fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringLookup.gk(-737748086)];
					seriesPrice = fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringLookup.gk(-737763555)];
					typePrice = fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringLookup.gk(-737748233)];
				}
				else
				{
					fChooseSeriesNo.Dispose();
					return;
				}
				fChooseSeriesNo.Dispose();
			}
		}
		DataRow[] existingRows;
		// DBNull.Value.ToString() is empty, so lines without a series match on product id alone.
		// Lines with a series also match on series number and expiration value.
		if (seriesNo.ToString() != string.Empty)
		{
			existingRows = itemsTable.Select(StringLookup.gk(-737749756) + orderRow[StringLookup.gk(-737764938)].ToString() + StringLookup.gk(-737749738) + seriesNo.ToString() + StringLookup.gk(-737749709) + ((expirationDate.ToString() == string.Empty) ? StringLookup.gk(-737749678) : (StringLookup.gk(-737749670) + expirationDate.ToString())));
		}
		else
		{
			existingRows = itemsTable.Select(StringLookup.gk(-737749756) + orderRow[StringLookup.gk(-737764938)].ToString());
		}
		// A match makes the quantity cumulative before pricing. For example, an existing quantity
		// of 2 plus a scanned 3 is priced as 5.
		if (existingRows.Length != 0)
		{
			quantity = Convert.ToDecimal(existingRows[0][StringLookup.gk(-737748819)]) + quantity;
		}
		// The unit factor comes from the product row when it is positive and is 1 otherwise.
		// CalculateUnitPrice and FillLineAmounts repeat the same rule.
		decimal unitFactor = decimal.One;
		if (!NULL.Contains(orderRow[StringLookup.gk(-737748133)]) && Convert.ToDecimal(orderRow[StringLookup.gk(-737748133)]) > decimal.Zero)
		{
			unitFactor = Convert.ToDecimal(orderRow[StringLookup.gk(-737748133)]);
		}
		if (unitFactor == decimal.Zero)
		{
			unitFactor = decimal.One;
		}
		// The price is computed after merging, so a tiered price reflects the combined quantity.
		decimal unitPrice = ((priceOverride != null) ? Convert.ToDecimal(priceOverride) : CalculateUnitPrice(quantity, orderRow));
		if (existingRows.Length == 0)
		{
			DataRow newRow = itemsTable.NewRow();
			newRow[StringLookup.gk(-737748753)] = orderRow[StringLookup.gk(-737764938)];
			newRow[StringLookup.gk(-737748738)] = barcode;
			newRow[StringLookup.gk(-737747926)] = orderRow[StringLookup.gk(-737747926)];
			// The unit column starts from a fixed lookup string. It is replaced by the product's
			// own value only when that value is present and non-empty.
			newRow[StringLookup.gk(-737748209)] = StringLookup.gk(-737749664);
			if (!NULL.Contains(orderRow[StringLookup.gk(-737749637)]) && orderRow[StringLookup.gk(-737749637)].ToString().Length > 0)
			{
				newRow[StringLookup.gk(-737748209)] = orderRow[StringLookup.gk(-737749637)];
			}
			newRow[StringLookup.gk(-737748038)] = orderRow[StringLookup.gk(-737748038)];
			FillLineAmounts(newRow, quantity, unitPrice, orderRow, orderCost, costOverride);
			newRow[StringLookup.gk(-737748150)] = orderRow[StringLookup.gk(-737748150)].ToString();
			newRow[StringLookup.gk(-737748133)] = unitFactor;
			newRow[StringLookup.gk(-737748138)] = groupNum;
			newRow[StringLookup.gk(-737748122)] = seriesNo;
			if (!NULL.Contains(expirationDate))
			{
				newRow[StringLookup.gk(-737748086)] = expirationDate;
			}
			newRow[StringLookup.gk(-737763555)] = seriesPrice;
			if (!NULL.Contains(typePrice))
			{
				// The series type price is scaled up by the unit factor, unlike the price and
				// cost, which FillLineAmounts divides by it.
				newRow[StringLookup.gk(-737748017)] = Convert.ToDecimal(typePrice) * unitFactor;
			}
			newRow[StringLookup.gk(-737748068)] = orderRow[StringLookup.gk(-737748068)];
			// When the extra product text is non-blank, it is appended after a separator to the
			// product's value in this column. If that value is blank, the extra text is used on
			// its own.
			if (orderRow[StringLookup.gk(-737749643)].ToString().Trim().Length > 0)
			{
				if (!NULL.Contains(orderRow[StringLookup.gk(-737748068)]) && orderRow[StringLookup.gk(-737748068)].ToString().Trim().Length > 0)
				{
					newRow[StringLookup.gk(-737748068)] = newRow[StringLookup.gk(-737748068)]?.ToString() + StringLookup.gk(-737749607) + orderRow[StringLookup.gk(-737749643)].ToString().Trim();
				}
				else
				{
					newRow[StringLookup.gk(-737748068)] = orderRow[StringLookup.gk(-737749643)].ToString().Trim();
				}
			}
			newRow[StringLookup.gk(-737748055)] = orderRow[StringLookup.gk(-737748055)];
			newRow[StringLookup.gk(-737747976)] = orderRow[StringLookup.gk(-737747976)];
			// Without an order cost, the line copies this product value, and that value later
			// decides whether RefreshTotals shows the cost columns. With an order cost, the line
			// gets a fixed lookup string instead.
			if (orderCost == null)
			{
				newRow[StringLookup.gk(-737748775)] = orderRow[StringLookup.gk(-737748775)];
			}
			else
			{
				newRow[StringLookup.gk(-737748775)] = StringLookup.gk(-737749616);
			}
			newRow[StringLookup.gk(-737748471)] = remark;
			itemsTable.Rows.Add(newRow);
			// Moves focus to the last grid row and marks payment as not done, so RefreshTotals
			// recomputes.
			gridView.FocusedRowHandle = gridView.RowCount - 1;
			isPaymentDone = false;
		}
		else
		{
			// A merged line is recalculated with no order cost and the -1 sentinel, so its cost
			// always comes from the product row whatever overrides the caller passed.
			FillLineAmounts(existingRows[0], quantity, unitPrice, orderRow, null, decimal.MinusOne);
			gridView.FocusedRowHandle = gridView.GetRowHandle(itemsTable.Rows.IndexOf(existingRows[0]));
		}
		RefreshTotals();
		// Resets the inputs so the next scan starts from quantity 1 with empty barcode and product
		// fields.
		quantityEdit.Value = decimal.One;
		barcodeEdit.EditValue = null;
		productLookup.EditValue = null;
	}

	/// <summary>
	/// Returns the price for one unit-factor pack. When a unit factor other than 1 is set, the
	/// setting is on and a positive second price exists, whole packs use the first price and
	/// leftover pieces use the second. That branch divides by quantity, so it needs a non-zero
	/// quantity.
	/// </summary>
	private decimal CalculateUnitPrice(decimal quantity, DataRow productRow)
	{
		decimal unitFactor = decimal.One;
		if (!NULL.Contains(productRow[StringLookup.gk(-737748133)]) && Convert.ToDecimal(productRow[StringLookup.gk(-737748133)]) > decimal.Zero)
		{
			unitFactor = Convert.ToDecimal(productRow[StringLookup.gk(-737748133)]);
		}
		if (unitFactor == decimal.Zero)
		{
			unitFactor = decimal.One;
		}
		decimal price = Convert.ToDecimal(productRow[StringLookup.gk(-737748825)]);
		if (unitFactor != 1m && DefaultSettings.is_use_sale_price_unit && !NULL.Contains(productRow[StringLookup.gk(-737749553)]) && Convert.ToDecimal(productRow[StringLookup.gk(-737749553)]) > decimal.Zero)
		{
			// Example: with factor 10, quantity 25, price 50 and second price 6, whole packs give
			// 2 × 50 = 100 and leftovers give 5 × 6 = 30. That is 130 / 25 = 5.2 per piece, times
			// 10 = 52.
			price = (Math.Floor(quantity / unitFactor) * Convert.ToDecimal(productRow[StringLookup.gk(-737748825)]) + quantity % unitFactor * Convert.ToDecimal(productRow[StringLookup.gk(-737749553)])) / quantity * unitFactor;
		}
		return price;
	}

	/// <summary>
	/// Writes the quantity, the per-piece price and the cost into the line, then derives the
	/// percentage, the per-piece difference and the line total from them. Price and cost are
	/// divided by the unit factor, so they are stored per piece.
	/// </summary>
	private void FillLineAmounts(DataRow line, decimal quantity, decimal unitPrice, DataRow productRow, object orderCost, decimal costOverride)
	{
		decimal unitFactor = decimal.One;
		if (!NULL.Contains(productRow[StringLookup.gk(-737748133)]) && Convert.ToDecimal(productRow[StringLookup.gk(-737748133)]) > decimal.Zero)
		{
			unitFactor = Convert.ToDecimal(productRow[StringLookup.gk(-737748133)]);
		}
		if (unitFactor == decimal.Zero)
		{
			unitFactor = decimal.One;
		}
		line[StringLookup.gk(-737748819)] = quantity;
		line[StringLookup.gk(-737748825)] = unitPrice / unitFactor;
		// Cost defaults to 0. With the -1 sentinel and no order cost, the product cost is used
		// only when the product's marker column is filled in and its cost is not null.
		line[StringLookup.gk(-737748792)] = 0;
		if (costOverride == decimal.MinusOne)
		{
			if (orderCost == null)
			{
				if (!NULL.Contains(productRow[StringLookup.gk(-737748775)]) && productRow[StringLookup.gk(-737748775)].ToString().Length > 0 && !NULL.Contains(productRow[StringLookup.gk(-737748792)]))
				{
					decimal minQuantity = 0m;
					if (!NULL.Contains(productRow[StringLookup.gk(-737748038)]))
					{
						minQuantity = Convert.ToDecimal(productRow[StringLookup.gk(-737748038)]);
					}
					// The product cost applies only when the pack count reaches the minimum, or
					// when the minimum is 0. For example, a minimum of 3 with factor 10 and
					// quantity 25 gives 2.5 packs, so the cost stays 0.
					if (minQuantity <= quantity / unitFactor || minQuantity == decimal.Zero)
					{
						line[StringLookup.gk(-737748792)] = Convert.ToDecimal(productRow[StringLookup.gk(-737748792)]) / unitFactor;
					}
				}
			}
			else
			{
				line[StringLookup.gk(-737748792)] = Convert.ToDecimal(orderCost) / unitFactor;
			}
		}
		else
		{
			line[StringLookup.gk(-737748792)] = costOverride / unitFactor;
		}
		// This column takes the cost only while it is empty or zero, so the first cost written to
		// a line is kept on later recalculations.
		if (NULL.Contains(line[StringLookup.gk(-737748011)]) || Convert.ToDecimal(line[StringLookup.gk(-737748011)]) == decimal.Zero)
		{
			line[StringLookup.gk(-737748011)] = line[StringLookup.gk(-737748792)];
		}
		line[StringLookup.gk(-737748196)] = 0;
		// The cost percentage of price is left at 0 when the price is zero, which avoids a
		// division by zero.
		if (Convert.ToDecimal(line[StringLookup.gk(-737748825)]) != decimal.Zero)
		{
			line[StringLookup.gk(-737748196)] = Convert.ToDecimal(line[StringLookup.gk(-737748792)]) / Convert.ToDecimal(line[StringLookup.gk(-737748825)]) * 100m;
		}
		// The difference and the line total are written only when the price covers the cost.
		// Otherwise the method returns, and those two columns keep whatever they held before. The
		// warning appears only when no order cost was passed.
		if (Convert.ToDecimal(line[StringLookup.gk(-737748825)]) >= Convert.ToDecimal(line[StringLookup.gk(-737748792)]))
		{
			line[StringLookup.gk(-737748187)] = Convert.ToDecimal(line[StringLookup.gk(-737748825)]) - Convert.ToDecimal(line[StringLookup.gk(-737748792)]);
		}
		else
		{
			if (orderCost == null)
			{
				MessageBox.Show(this, StringLookup.gk(-737749547));
			}
			return;
		}
		// The line total is quantity times the per-piece difference. For example, 5 pieces at
		// price 5.2 with cost 3 give 5 × 2.2 = 11.
		line[StringLookup.gk(-737748175)] = quantity * Convert.ToDecimal(line[StringLookup.gk(-737748187)]);
	}
}
