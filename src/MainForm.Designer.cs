using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PluginInterface;
namespace RENVERA;

public sealed partial class MainForm : FormPlugin
{
	/// <summary>
	/// Creates every control of the window, sets its layout and appearance, and attaches the event
	/// handlers. Each call creates new controls and subscribes the handlers again, so it must run
	/// once per form instance, before the form is shown.
	/// </summary>
	private void BuildInterface()
	{
		// The timers, the context menu and the tooltip are created with this container, which ties
		// their lifetime to it.
		this.components = new global::System.ComponentModel.Container();
		// Images and the icon below are read from the resources embedded for the MainForm type.
		global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(MainForm));
		this.headerPanel = new global::System.Windows.Forms.Panel();
		this.bottomPanel = new global::DevExpress.XtraEditors.PanelControl();
		this.reclaimPanel = new global::System.Windows.Forms.Panel();
		this.gridControl = new global::DevExpress.XtraGrid.GridControl();
		this.gridView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
		this.colCode = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colName = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colNote = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colQuantity = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colLineCost = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.qtyEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
		this.colLineSale = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.unitPriceEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
		this.colMargin = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.discountEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
		this.colUnitPrice = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.weightEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
		this.colAmount = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colMarginPercent = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colWeight = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colVolume = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colStatus = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.splitter = new global::System.Windows.Forms.Splitter();
		this.gridPanel = new global::DevExpress.XtraEditors.PanelControl();
		this.messagePanel = new global::System.Windows.Forms.Panel();
		this.hintLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.bottomSidePanel = new global::System.Windows.Forms.Panel();
		this.documentEditorButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.infoLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.itemLookUp = new global::DevExpress.XtraEditors.GridLookUpEdit();
		this.itemLookUpView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
		this.colLookUpName = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colLookUpBarcode = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colLookUpPrice = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colCustomerPhone = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colCustomerEmail = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colLookUpNote = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colCustomerCredit = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colHistoryDate = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.quantityEdit = new global::DevExpress.XtraEditors.CalcEdit();
		this.productNameLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.summaryTitleLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.buttonPanel = new global::System.Windows.Forms.Panel();
		this.takeSnapshotButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.refreshButton = new global::System.Windows.Forms.Button();
		this.productPhotoButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.summaryValueLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.quantityDialogButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.totalCountLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.priceEdit = new global::DevExpress.XtraEditors.CalcEdit();
		this.entryTotalEdit = new global::DevExpress.XtraEditors.CalcEdit();
		this.totalsTitleLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.rightPanel = new global::System.Windows.Forms.Panel();
		this.barcodeEdit = new global::DevExpress.XtraEditors.TextEdit();
		this.topPanel = new global::System.Windows.Forms.Panel();
		this.leftPanel = new global::System.Windows.Forms.Panel();
		this.centerPanel = new global::System.Windows.Forms.Panel();
		this.sidePanel = new global::System.Windows.Forms.Panel();
		this.filterPanel = new global::System.Windows.Forms.Panel();
		this.footerPanel = new global::DevExpress.XtraEditors.PanelControl();
		this.bottomMainPanel = new global::System.Windows.Forms.Panel();
		this.recordCountLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.statusStrip = new global::System.Windows.Forms.StatusStrip();
		this.moreButton = new global::System.Windows.Forms.ToolStripDropDownButton();
		this.manualsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.updatesMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.moreSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
		this.administrationMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.promotionSettingsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.administrationSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
		this.managementMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.settingsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.printerSettingsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.settlementMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.phoneAppSettingsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.userManagementMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.rolesMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.modulePermissionsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.administrationSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
		this.partnersMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.hyamdralMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.cartMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.productBagsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.administrationSeparator3 = new global::System.Windows.Forms.ToolStripSeparator();
		this.costRefreshMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.minusProductReportMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.administrationSeparator4 = new global::System.Windows.Forms.ToolStripSeparator();
		this.userActionLogMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.stockMoveHistoryMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.posMachinesMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.cashRegistersMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.dataSendMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.moreSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
		this.importToolsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.importBarcodesMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.importProductsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.exportToolsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.exportBarcodesMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.exportPosDataMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.exportWarehouseDataMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.exportProductsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.syncVatMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.moreSeparator3 = new global::System.Windows.Forms.ToolStripSeparator();
		this.stockCountingMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.productReportsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.productReportMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.allProductReportMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.zarlagaSummaryMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.productEditorMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.productCategoriesMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.purchaseOrderSettingsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.moreSeparator4 = new global::System.Windows.Forms.ToolStripSeparator();
		this.posMoveMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.stockMoveMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.ordersMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.buyOrdersMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.sentOrdersMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.sellOrdersMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.offerOrdersMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.dotoodMoveMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.zarlagaMoveMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.solioMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.solioMoveMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.solioReportMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.butsaaltMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.posMoveButsaaltMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.stockMoveButsaaltMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.moreSeparator5 = new global::System.Windows.Forms.ToolStripSeparator();
		this.openingBalanceMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.journalsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.journalMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.marginEdit = new global::DevExpress.XtraEditors.CalcEdit();
		this.marginLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.discountLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.taxLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.changeEdit = new global::DevExpress.XtraEditors.CalcEdit();
		this.profitEdit = new global::DevExpress.XtraEditors.CalcEdit();
		this.profitLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.marginPercentEdit = new global::DevExpress.XtraEditors.CalcEdit();
		this.salesEdit = new global::DevExpress.XtraEditors.CalcEdit();
		this.salesLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.costLabel = new global::DevExpress.XtraEditors.LabelControl();
		this.costEdit = new global::DevExpress.XtraEditors.CalcEdit();
		this.summaryPanel = new global::DevExpress.XtraEditors.PanelControl();
		this.eJorButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.printPaperSizeButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.repeatLastSaleButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.cashRegistersButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.logoPicture = new global::DevExpress.XtraEditors.PictureEdit();
		this.importFromWarehouseButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.priceTagsButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.photoPanelButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.priceViewButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.fixedDiscountButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.deleteRowButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.editQtyButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.printLastReceiptButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.payButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.deleteAllButton = new global::DevExpress.XtraEditors.SimpleButton();
		this.importFileDialog = new global::System.Windows.Forms.OpenFileDialog();
		this.saveFileDialog = new global::System.Windows.Forms.SaveFileDialog();
		// The three workers are created without the components container, unlike the timers,
		// context menu and tooltip, so that container does not reach them.
		this.updateWorker = new global::System.ComponentModel.BackgroundWorker();
		this.refreshTimer = new global::System.Windows.Forms.Timer(this.components);
		this.contextMenu = new global::System.Windows.Forms.ContextMenuStrip(this.components);
		this.focusBarcodeMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.focusNameMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.printLastReceiptMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.confirmReceiptMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.contextSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
		this.editQtyMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.deleteRowMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.contextSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
		this.fixedDiscountMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.printWithoutVatMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.documentEditorMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.priceViewMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.printInvoiceMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.printCashReceiptMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.quantityDialogMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.printPriceTagsMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.repeatLastSaleMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		this.backupWorker = new global::System.ComponentModel.BackgroundWorker();
		this.vatSendWorker = new global::System.ComponentModel.BackgroundWorker();
		this.jobTimer = new global::System.Windows.Forms.Timer(this.components);
		this.tooltip = new global::System.Windows.Forms.ToolTip(this.components);
		// Each DevExpress control and repository item is put into initialization mode, and each
		// container has its layout suspended, before any property is set. Masks, formats, views
		// and docking are then applied together at EndInit and ResumeLayout rather than one
		// property at a time. Every BeginInit here has a matching EndInit at the end in the same
		// order, and a control added to this method needs both.
		this.headerPanel.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)this.bottomPanel).BeginInit();
		this.bottomPanel.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)this.gridControl).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.gridView).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.qtyEdit).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.unitPriceEdit).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.discountEdit).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.weightEdit).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.gridPanel).BeginInit();
		this.gridPanel.SuspendLayout();
		this.messagePanel.SuspendLayout();
		this.bottomSidePanel.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)this.itemLookUp.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.itemLookUpView).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.quantityEdit.Properties).BeginInit();
		this.buttonPanel.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)this.priceEdit.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.entryTotalEdit.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.barcodeEdit.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.footerPanel).BeginInit();
		this.footerPanel.SuspendLayout();
		this.statusStrip.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)this.marginEdit.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.changeEdit.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.profitEdit.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.marginPercentEdit.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.salesEdit.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.costEdit.Properties).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.summaryPanel).BeginInit();
		this.summaryPanel.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)this.logoPicture.Properties).BeginInit();
		this.contextMenu.SuspendLayout();
		// Suspending the form's own layout keeps the dock calculation from running again after
		// each Add below.
		base.SuspendLayout();
		// Docking runs in reverse of the order controls are added. summaryPanel (Top) is placed
		// first, then footerPanel (Bottom), gridPanel (Left) and the splitter, and bottomPanel
		// (Fill) takes what is left. In the 917 x 534 client area that leaves 917 - 230 - 8 = 679
		// wide and 534 - 38 - 63 = 433 high for bottomPanel, which matches its size below.
		// Reordering these Add calls changes which panel claims an edge first. The Fill panel must
		// stay the first one added.
		this.headerPanel.Controls.Add(this.bottomPanel);
		this.headerPanel.Controls.Add(this.splitter);
		this.headerPanel.Controls.Add(this.gridPanel);
		this.headerPanel.Controls.Add(this.footerPanel);
		this.headerPanel.Controls.Add(this.summaryPanel);
		this.headerPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.headerPanel.Location = new global::System.Drawing.Point(0, 0);
		this.headerPanel.Name = global::StringTable.sj(137662488);
		this.headerPanel.Size = new global::System.Drawing.Size(917, 534);
		this.headerPanel.TabIndex = 1;
		// GetObject returns null for a missing key, and the cast passes null through. A missing
		// image leaves the panel without a background instead of failing.
		this.bottomPanel.Appearance.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(global::StringTable.sj(137640802));
		this.bottomPanel.Appearance.Options.UseImage = true;
		this.bottomPanel.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.bottomPanel.Controls.Add(this.reclaimPanel);
		this.bottomPanel.Controls.Add(this.gridControl);
		this.bottomPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.bottomPanel.Location = new global::System.Drawing.Point(238, 38);
		this.bottomPanel.Name = global::StringTable.sj(137640781);
		this.bottomPanel.Size = new global::System.Drawing.Size(679, 433);
		this.bottomPanel.TabIndex = 5;
		// reclaimPanel is added to bottomPanel before gridControl, so it sits in front of the
		// docked grid as an overlay. Anchored bottom-right, it keeps its distance from those
		// edges. At design size its right edge is 299 + 375 = 674, 5 px from 679, and its bottom
		// is 292 + 120 = 412, 21 px from 433. Those gaps hold as the window grows.
		this.reclaimPanel.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
		this.reclaimPanel.BackColor = global::System.Drawing.Color.FromArgb(192, 255, 192);
		this.reclaimPanel.Location = new global::System.Drawing.Point(299, 292);
		this.reclaimPanel.Name = global::StringTable.sj(137640633);
		this.reclaimPanel.Size = new global::System.Drawing.Size(375, 120);
		this.reclaimPanel.TabIndex = 35;
		this.gridControl.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
		this.gridControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.gridControl.Location = new global::System.Drawing.Point(0, 0);
		this.gridControl.LookAndFeel.Style = global::DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
		this.gridControl.LookAndFeel.UseDefaultLookAndFeel = false;
		this.gridControl.MainView = this.gridView;
		this.gridControl.Name = global::StringTable.sj(137640618);
		// Registering the four calc editors here makes the grid own them. The columns below point
		// at them through ColumnEdit.
		this.gridControl.RepositoryItems.AddRange(new global::DevExpress.XtraEditors.Repository.RepositoryItem[]
		{
			this.unitPriceEdit,
			this.discountEdit,
			this.qtyEdit,
			this.weightEdit
		});
		this.gridControl.Size = new global::System.Drawing.Size(679, 433);
		this.gridControl.TabIndex = 3;
		// ViewCollection lists every view the grid owns. gridView is also set as its MainView
		// above.
		this.gridControl.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[]
		{
			this.gridView
		});
		// A transparent empty area lets the area below the last row take its look from the parent
		// rather than a solid fill.
		this.gridView.Appearance.Empty.BackColor = global::System.Drawing.Color.Transparent;
		this.gridView.Appearance.Empty.Options.UseBackColor = true;
		this.gridView.Appearance.FocusedRow.BackColor = global::System.Drawing.Color.FromArgb(192, 255, 255);
		this.gridView.Appearance.FocusedRow.ForeColor = global::System.Drawing.Color.Black;
		this.gridView.Appearance.FocusedRow.Options.UseBackColor = true;
		this.gridView.Appearance.FocusedRow.Options.UseForeColor = true;
		this.gridView.Appearance.HeaderPanel.BackColor = global::System.Drawing.Color.White;
		this.gridView.Appearance.HeaderPanel.BorderColor = global::System.Drawing.Color.White;
		this.gridView.Appearance.HeaderPanel.Options.UseBackColor = true;
		this.gridView.Appearance.HeaderPanel.Options.UseBorderColor = true;
		// Every column sets its own cell font, which takes precedence over this row font. This one
		// applies only where a column leaves its font unset.
		this.gridView.Appearance.Row.Font = new global::System.Drawing.Font(global::StringTable.sj(137664987), 10f);
		this.gridView.Appearance.Row.Options.UseFont = true;
		this.gridView.Appearance.SelectedRow.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.gridView.Appearance.SelectedRow.Options.UseFont = true;
		this.gridView.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		// The header row is 40 px and data rows are 33 px. The calc editors set AutoHeight false,
		// so they fill the 33 px row instead of sizing to their font.
		this.gridView.ColumnPanelRowHeight = 40;
		this.gridView.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[]
		{
			this.colCode,
			this.colName,
			this.colNote,
			this.colQuantity,
			this.colLineCost,
			this.colLineSale,
			this.colMargin,
			this.colUnitPrice,
			this.colAmount,
			this.colMarginPercent,
			this.colWeight,
			this.colVolume,
			this.colStatus
		});
		this.gridView.GridControl = this.gridControl;
		this.gridView.Name = global::StringTable.sj(137640583);
		// Rows cannot be added or deleted through the grid itself, so receipt lines come and go
		// only through code.
		this.gridView.OptionsBehavior.AllowAddRows = global::DevExpress.Utils.DefaultBoolean.False;
		this.gridView.OptionsBehavior.AllowDeleteRows = global::DevExpress.Utils.DefaultBoolean.False;
		// In-place editors open on mouse-up, so pressing the button to start a selection does not
		// begin editing.
		this.gridView.OptionsBehavior.EditorShowMode = global::DevExpress.Utils.EditorShowMode.MouseUp;
		this.gridView.OptionsCustomization.AllowColumnMoving = false;
		this.gridView.OptionsCustomization.AllowFilter = false;
		this.gridView.OptionsCustomization.AllowGroup = false;
		this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
		// Sorting, grouping, filtering and column moving are all off. Rows stay in the order the
		// data source holds them, and columns stay in VisibleIndex order.
		this.gridView.OptionsCustomization.AllowSort = false;
		// With both options false, restoring a saved layout into this view makes the column set
		// follow the saved one. A column defined here but missing from the layout is removed, and
		// a column stored in the layout but not defined here is added. A column added to this
		// method therefore stays out of the view wherever an older layout is restored, until that
		// layout is replaced.
		this.gridView.OptionsLayout.Columns.AddNewColumns = false;
		this.gridView.OptionsLayout.Columns.RemoveOldColumns = false;
		this.gridView.OptionsMenu.EnableColumnMenu = false;
		this.gridView.OptionsMenu.EnableFooterMenu = false;
		this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
		this.gridView.OptionsMenu.ShowAutoFilterRowItem = false;
		this.gridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
		this.gridView.OptionsMenu.ShowGroupSortSummaryItems = false;
		this.gridView.OptionsNavigation.UseOfficePageNavigation = false;
		// Tab leaves the grid for the next control instead of moving from cell to cell.
		this.gridView.OptionsNavigation.UseTabKey = false;
		this.gridView.OptionsPrint.AllowCancelPrintExport = false;
		this.gridView.OptionsPrint.AutoResetPrintDocument = false;
		this.gridView.OptionsPrint.AutoWidth = false;
		this.gridView.OptionsPrint.ExpandAllGroups = false;
		this.gridView.OptionsPrint.PrintFooter = false;
		this.gridView.OptionsPrint.PrintGroupFooter = false;
		this.gridView.OptionsPrint.PrintHeader = false;
		this.gridView.OptionsPrint.PrintHorzLines = false;
		this.gridView.OptionsPrint.PrintVertLines = false;
		this.gridView.OptionsPrint.ShowPrintExportProgress = false;
		// With the focused-cell highlight off, the whole focused row shows the (192, 255, 255)
		// background set above.
		this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
		this.gridView.OptionsSelection.EnableAppearanceHideSelection = false;
		this.gridView.OptionsSelection.UseIndicatorForSelection = false;
		this.gridView.OptionsView.AnimationType = global::DevExpress.XtraGrid.Views.Base.GridAnimationType.NeverAnimate;
		// Column widths stay as set rather than stretching to the grid. The sum, with colWeight
		// and colVolume at the default width of 75, is 100+200+40+60+80+70+37+80+80+150+75+75+100
		// = 1147 px. That is against 679 px of grid at design size, so the view scrolls
		// horizontally unless the window gives it that much room.
		this.gridView.OptionsView.ColumnAutoWidth = false;
		this.gridView.OptionsView.ShowDetailButtons = false;
		this.gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
		this.gridView.OptionsView.ShowGroupPanel = false;
		this.gridView.OptionsView.ShowIndicator = false;
		this.gridView.OptionsView.ShowVerticalLines = global::DevExpress.Utils.DefaultBoolean.False;
		this.gridView.RowHeight = 33;
		// PaintColumnHeader runs for each header every time the header row is repainted.
		this.gridView.CustomDrawColumnHeader += new global::DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.PaintColumnHeader);
		this.colCode.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colCode.AppearanceCell.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colCode.AppearanceCell.Options.UseFont = true;
		this.colCode.AppearanceCell.Options.UseForeColor = true;
		this.colCode.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colCode.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colCode.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colCode.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colCode.AppearanceHeader.Options.UseBackColor = true;
		this.colCode.AppearanceHeader.Options.UseBorderColor = true;
		this.colCode.AppearanceHeader.Options.UseFont = true;
		this.colCode.AppearanceHeader.Options.UseForeColor = true;
		this.colCode.AppearanceHeader.Options.UseTextOptions = true;
		this.colCode.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colCode.AppearanceHeader.TextOptions.VAlignment = global::DevExpress.Utils.VertAlignment.Center;
		this.colCode.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colCode.Caption = global::StringTable.sj(137640694);
		// colLookUpBarcode in the lookup view binds the same field string, so renaming the field
		// means changing both.
		this.colCode.FieldName = global::StringTable.sj(137674942);
		// The view matches columns by Name when a layout is saved or restored. Changing this value
		// detaches the column from any stored settings.
		this.colCode.Name = global::StringTable.sj(137674942);
		this.colCode.OptionsColumn.AllowEdit = false;
		this.colCode.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
		this.colCode.OptionsColumn.AllowIncrementalSearch = false;
		this.colCode.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
		this.colCode.OptionsColumn.AllowMove = false;
		this.colCode.OptionsColumn.AllowShowHide = false;
		this.colCode.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
		this.colCode.OptionsColumn.ShowInCustomizationForm = false;
		this.colCode.OptionsColumn.ShowInExpressionEditor = false;
		this.colCode.OptionsColumn.TabStop = false;
		this.colCode.OptionsFilter.AllowAutoFilter = false;
		this.colCode.OptionsFilter.AllowFilter = false;
		this.colCode.Visible = true;
		this.colCode.VisibleIndex = 0;
		this.colCode.Width = 100;
		this.colName.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colName.AppearanceCell.Options.UseFont = true;
		this.colName.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colName.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colName.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colName.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colName.AppearanceHeader.Options.UseBackColor = true;
		this.colName.AppearanceHeader.Options.UseBorderColor = true;
		this.colName.AppearanceHeader.Options.UseFont = true;
		this.colName.AppearanceHeader.Options.UseForeColor = true;
		this.colName.AppearanceHeader.Options.UseTextOptions = true;
		this.colName.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colName.AppearanceHeader.TextOptions.VAlignment = global::DevExpress.Utils.VertAlignment.Center;
		this.colName.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colName.Caption = global::StringTable.sj(137640675);
		// The same field string feeds itemLookUp.DisplayMember and colLookUpName, so the lookup
		// text is the value this column shows.
		this.colName.FieldName = global::StringTable.sj(137677660);
		this.colName.Name = global::StringTable.sj(137677660);
		this.colName.OptionsColumn.AllowEdit = false;
		this.colName.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
		this.colName.OptionsColumn.AllowIncrementalSearch = false;
		this.colName.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
		this.colName.OptionsColumn.AllowMove = false;
		this.colName.OptionsColumn.AllowShowHide = false;
		this.colName.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
		this.colName.OptionsColumn.ShowInCustomizationForm = false;
		this.colName.OptionsColumn.ShowInExpressionEditor = false;
		this.colName.OptionsColumn.TabStop = false;
		this.colName.OptionsFilter.AllowAutoFilter = false;
		this.colName.OptionsFilter.AllowFilter = false;
		this.colName.Visible = true;
		this.colName.VisibleIndex = 1;
		this.colName.Width = 200;
		this.colNote.AppearanceCell.BackColor = global::System.Drawing.Color.WhiteSmoke;
		this.colNote.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colNote.AppearanceCell.Options.UseBackColor = true;
		this.colNote.AppearanceCell.Options.UseFont = true;
		this.colNote.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colNote.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colNote.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colNote.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colNote.AppearanceHeader.Options.UseBackColor = true;
		this.colNote.AppearanceHeader.Options.UseBorderColor = true;
		this.colNote.AppearanceHeader.Options.UseFont = true;
		this.colNote.AppearanceHeader.Options.UseForeColor = true;
		this.colNote.AppearanceHeader.Options.UseTextOptions = true;
		this.colNote.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colNote.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colNote.Caption = global::StringTable.sj(137640646);
		// colCustomerEmail in the lookup view binds the same field string.
		this.colNote.FieldName = global::StringTable.sj(137674927);
		this.colNote.Name = global::StringTable.sj(137674927);
		this.colNote.OptionsColumn.AllowEdit = false;
		this.colNote.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
		this.colNote.OptionsColumn.AllowIncrementalSearch = false;
		this.colNote.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
		this.colNote.OptionsColumn.AllowMove = false;
		this.colNote.OptionsColumn.AllowShowHide = false;
		this.colNote.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
		this.colNote.OptionsColumn.ShowInCustomizationForm = false;
		this.colNote.OptionsColumn.ShowInExpressionEditor = false;
		this.colNote.OptionsColumn.TabStop = false;
		this.colNote.Visible = true;
		this.colNote.VisibleIndex = 2;
		this.colNote.Width = 40;
		this.colQuantity.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colQuantity.AppearanceCell.Options.UseFont = true;
		this.colQuantity.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colQuantity.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colQuantity.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colQuantity.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colQuantity.AppearanceHeader.Options.UseBackColor = true;
		this.colQuantity.AppearanceHeader.Options.UseBorderColor = true;
		this.colQuantity.AppearanceHeader.Options.UseFont = true;
		this.colQuantity.AppearanceHeader.Options.UseForeColor = true;
		this.colQuantity.AppearanceHeader.Options.UseTextOptions = true;
		this.colQuantity.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colQuantity.AppearanceHeader.TextOptions.VAlignment = global::DevExpress.Utils.VertAlignment.Center;
		this.colQuantity.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colQuantity.Caption = global::StringTable.sj(137640503);
		this.colQuantity.DisplayFormat.FormatString = global::StringTable.sj(137640486);
		this.colQuantity.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.colQuantity.FieldName = global::StringTable.sj(137675009);
		this.colQuantity.Name = global::StringTable.sj(137675009);
		this.colQuantity.OptionsColumn.AllowEdit = false;
		this.colQuantity.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
		this.colQuantity.OptionsColumn.AllowIncrementalSearch = false;
		this.colQuantity.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
		this.colQuantity.OptionsColumn.AllowMove = false;
		this.colQuantity.OptionsColumn.AllowShowHide = false;
		this.colQuantity.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
		this.colQuantity.OptionsColumn.ShowInCustomizationForm = false;
		this.colQuantity.OptionsColumn.ShowInExpressionEditor = false;
		this.colQuantity.OptionsColumn.TabStop = false;
		this.colQuantity.OptionsFilter.AllowAutoFilter = false;
		this.colQuantity.OptionsFilter.AllowFilter = false;
		// The sum item totals the same field string the column binds, over all rows of the view.
		this.colQuantity.Summary.AddRange(new global::DevExpress.XtraGrid.GridSummaryItem[]
		{
			new global::DevExpress.XtraGrid.GridColumnSummaryItem(global::DevExpress.Data.SummaryItemType.Sum, global::StringTable.sj(137675009), global::StringTable.sj(137640470))
		});
		this.colQuantity.Visible = true;
		this.colQuantity.VisibleIndex = 3;
		this.colQuantity.Width = 60;
		this.colLineCost.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colLineCost.AppearanceCell.Options.UseFont = true;
		this.colLineCost.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colLineCost.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colLineCost.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colLineCost.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colLineCost.AppearanceHeader.Options.UseBackColor = true;
		this.colLineCost.AppearanceHeader.Options.UseBorderColor = true;
		this.colLineCost.AppearanceHeader.Options.UseFont = true;
		this.colLineCost.AppearanceHeader.Options.UseForeColor = true;
		this.colLineCost.AppearanceHeader.Options.UseTextOptions = true;
		this.colLineCost.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colLineCost.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colLineCost.Caption = global::StringTable.sj(137640473);
		// AllowEdit is false on this column, so the in-place editor never opens here. OnPriceEdited
		// on qtyEdit runs from this column only while its AllowEdit is true. The column and
		// qtyEdit use the same display format string, so cells read the same either way.
		this.colLineCost.ColumnEdit = this.qtyEdit;
		this.colLineCost.DisplayFormat.FormatString = global::StringTable.sj(137640560);
		this.colLineCost.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		// colLookUpPrice in the lookup view binds the same field string and uses the same display
		// format string.
		this.colLineCost.FieldName = global::StringTable.sj(137675127);
		this.colLineCost.Name = global::StringTable.sj(137640546);
		this.colLineCost.OptionsColumn.AllowEdit = false;
		this.colLineCost.Visible = true;
		this.colLineCost.VisibleIndex = 4;
		this.colLineCost.Width = 80;
		this.qtyEdit.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.qtyEdit.Appearance.Options.UseFont = true;
		// AutoHeight false lets the editor take the 33 px row height instead of a height based on
		// its font.
		this.qtyEdit.AutoHeight = false;
		this.qtyEdit.DisplayFormat.FormatString = global::StringTable.sj(137640560);
		this.qtyEdit.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		// The edit format and the mask share one string, so the text placed in the editor when
		// editing starts is text the mask accepts.
		this.qtyEdit.EditFormat.FormatString = global::StringTable.sj(137640528);
		this.qtyEdit.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.qtyEdit.Mask.EditMask = global::StringTable.sj(137640528);
		this.qtyEdit.Name = global::StringTable.sj(137640523);
		// The calculator drop-down never opens, so values are only typed.
		this.qtyEdit.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.Never;
		// EditValueChanging fires before a typed value is accepted, and a handler can set e.Cancel
		// to keep the old value. The handler sits on the repository item, so it runs for every
		// cell that uses qtyEdit; here that is only colLineCost.
		this.qtyEdit.EditValueChanging += new global::DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnPriceEdited);
		this.colLineSale.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colLineSale.AppearanceCell.Options.UseFont = true;
		this.colLineSale.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colLineSale.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colLineSale.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colLineSale.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colLineSale.AppearanceHeader.Options.UseBackColor = true;
		this.colLineSale.AppearanceHeader.Options.UseBorderColor = true;
		this.colLineSale.AppearanceHeader.Options.UseFont = true;
		this.colLineSale.AppearanceHeader.Options.UseForeColor = true;
		this.colLineSale.AppearanceHeader.Options.UseTextOptions = true;
		this.colLineSale.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colLineSale.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colLineSale.Caption = global::StringTable.sj(137675670);
		// As with colLineCost, AllowEdit false keeps unitPriceEdit from opening in this column.
		// OnDiscountEdited runs from here only while AllowEdit is true.
		this.colLineSale.ColumnEdit = this.unitPriceEdit;
		this.colLineSale.DisplayFormat.FormatString = global::StringTable.sj(137640560);
		this.colLineSale.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.colLineSale.FieldName = global::StringTable.sj(137675108);
		this.colLineSale.Name = global::StringTable.sj(137641382);
		this.colLineSale.OptionsColumn.AllowEdit = false;
		this.colLineSale.Visible = true;
		this.colLineSale.VisibleIndex = 5;
		this.colLineSale.Width = 70;
		this.unitPriceEdit.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.unitPriceEdit.Appearance.Options.UseFont = true;
		this.unitPriceEdit.AutoHeight = false;
		this.unitPriceEdit.DisplayFormat.FormatString = global::StringTable.sj(137640560);
		this.unitPriceEdit.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.unitPriceEdit.EditFormat.FormatString = global::StringTable.sj(137640528);
		this.unitPriceEdit.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.unitPriceEdit.Mask.EditMask = global::StringTable.sj(137640528);
		this.unitPriceEdit.Name = global::StringTable.sj(137641364);
		this.unitPriceEdit.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.Never;
		this.unitPriceEdit.EditValueChanging += new global::DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnDiscountEdited);
		this.colMargin.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colMargin.AppearanceCell.Options.UseFont = true;
		this.colMargin.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colMargin.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colMargin.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colMargin.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colMargin.AppearanceHeader.Options.UseBackColor = true;
		this.colMargin.AppearanceHeader.Options.UseBorderColor = true;
		this.colMargin.AppearanceHeader.Options.UseFont = true;
		this.colMargin.AppearanceHeader.Options.UseForeColor = true;
		this.colMargin.AppearanceHeader.Options.UseTextOptions = true;
		this.colMargin.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colMargin.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colMargin.Caption = global::StringTable.sj(137670723);
		// discountEdit is attached, but with AllowEdit false OnPercentEdited is reached from this
		// column only once the column is made editable.
		this.colMargin.ColumnEdit = this.discountEdit;
		this.colMargin.DisplayFormat.FormatString = global::StringTable.sj(137641346);
		this.colMargin.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.colMargin.FieldName = global::StringTable.sj(137674896);
		this.colMargin.Name = global::StringTable.sj(137641463);
		this.colMargin.OptionsColumn.AllowEdit = false;
		this.colMargin.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
		this.colMargin.OptionsColumn.AllowIncrementalSearch = false;
		this.colMargin.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
		this.colMargin.OptionsColumn.AllowMove = false;
		this.colMargin.OptionsColumn.AllowShowHide = false;
		this.colMargin.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
		this.colMargin.OptionsColumn.ShowInCustomizationForm = false;
		this.colMargin.OptionsColumn.ShowInExpressionEditor = false;
		this.colMargin.OptionsFilter.AllowAutoFilter = false;
		this.colMargin.OptionsFilter.AllowFilter = false;
		this.colMargin.Visible = true;
		this.colMargin.VisibleIndex = 6;
		this.colMargin.Width = 37;
		this.discountEdit.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.discountEdit.Appearance.Options.UseFont = true;
		this.discountEdit.AutoHeight = false;
		this.discountEdit.DisplayFormat.FormatString = global::StringTable.sj(137641346);
		this.discountEdit.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.discountEdit.EditFormat.FormatString = global::StringTable.sj(137641346);
		this.discountEdit.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.discountEdit.Mask.EditMask = global::StringTable.sj(137641445);
		this.discountEdit.Name = global::StringTable.sj(137641448);
		this.discountEdit.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.Never;
		this.discountEdit.EditValueChanging += new global::DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnPercentEdited);
		this.colUnitPrice.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colUnitPrice.AppearanceCell.Options.UseFont = true;
		this.colUnitPrice.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colUnitPrice.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colUnitPrice.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colUnitPrice.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colUnitPrice.AppearanceHeader.Options.UseBackColor = true;
		this.colUnitPrice.AppearanceHeader.Options.UseBorderColor = true;
		this.colUnitPrice.AppearanceHeader.Options.UseFont = true;
		this.colUnitPrice.AppearanceHeader.Options.UseForeColor = true;
		this.colUnitPrice.AppearanceHeader.Options.UseTextOptions = true;
		this.colUnitPrice.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colUnitPrice.AppearanceHeader.TextOptions.VAlignment = global::DevExpress.Utils.VertAlignment.Center;
		this.colUnitPrice.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colUnitPrice.Caption = global::StringTable.sj(137641423);
		// weightEdit is attached, but with AllowEdit false OnNetPriceEdited is reached from this
		// column only once the column is made editable.
		this.colUnitPrice.ColumnEdit = this.weightEdit;
		this.colUnitPrice.DisplayFormat.FormatString = global::StringTable.sj(137640560);
		this.colUnitPrice.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.colUnitPrice.FieldName = global::StringTable.sj(137674889);
		this.colUnitPrice.Name = global::StringTable.sj(137674889);
		this.colUnitPrice.OptionsColumn.AllowEdit = false;
		this.colUnitPrice.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
		this.colUnitPrice.OptionsColumn.AllowIncrementalSearch = false;
		this.colUnitPrice.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
		this.colUnitPrice.OptionsColumn.AllowMove = false;
		this.colUnitPrice.OptionsColumn.AllowShowHide = false;
		this.colUnitPrice.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
		this.colUnitPrice.OptionsColumn.ShowInCustomizationForm = false;
		this.colUnitPrice.OptionsColumn.ShowInExpressionEditor = false;
		this.colUnitPrice.OptionsColumn.TabStop = false;
		this.colUnitPrice.OptionsFilter.AllowAutoFilter = false;
		this.colUnitPrice.OptionsFilter.AllowFilter = false;
		this.colUnitPrice.Visible = true;
		this.colUnitPrice.VisibleIndex = 7;
		this.colUnitPrice.Width = 80;
		this.weightEdit.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.weightEdit.Appearance.Options.UseFont = true;
		this.weightEdit.AutoHeight = false;
		this.weightEdit.DisplayFormat.FormatString = global::StringTable.sj(137640560);
		this.weightEdit.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.weightEdit.EditFormat.FormatString = global::StringTable.sj(137640528);
		this.weightEdit.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.weightEdit.Mask.EditMask = global::StringTable.sj(137640528);
		this.weightEdit.Name = global::StringTable.sj(137641252);
		this.weightEdit.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.Never;
		this.weightEdit.EditValueChanging += new global::DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnNetPriceEdited);
		this.colAmount.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colAmount.AppearanceCell.Options.UseFont = true;
		this.colAmount.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colAmount.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colAmount.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colAmount.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colAmount.AppearanceHeader.Options.UseBackColor = true;
		this.colAmount.AppearanceHeader.Options.UseBorderColor = true;
		this.colAmount.AppearanceHeader.Options.UseFont = true;
		this.colAmount.AppearanceHeader.Options.UseForeColor = true;
		this.colAmount.AppearanceHeader.Options.UseTextOptions = true;
		this.colAmount.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colAmount.AppearanceHeader.TextOptions.VAlignment = global::DevExpress.Utils.VertAlignment.Center;
		this.colAmount.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colAmount.Caption = global::StringTable.sj(137641237);
		this.colAmount.DisplayFormat.FormatString = global::StringTable.sj(137640560);
		this.colAmount.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
		this.colAmount.FieldName = global::StringTable.sj(137675005);
		this.colAmount.Name = global::StringTable.sj(137675005);
		this.colAmount.OptionsColumn.AllowEdit = false;
		this.colAmount.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
		this.colAmount.OptionsColumn.AllowIncrementalSearch = false;
		this.colAmount.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
		this.colAmount.OptionsColumn.AllowMove = false;
		this.colAmount.OptionsColumn.AllowShowHide = false;
		this.colAmount.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
		this.colAmount.OptionsColumn.ShowInCustomizationForm = false;
		this.colAmount.OptionsColumn.ShowInExpressionEditor = false;
		this.colAmount.OptionsColumn.TabStop = false;
		this.colAmount.OptionsFilter.AllowAutoFilter = false;
		this.colAmount.OptionsFilter.AllowFilter = false;
		this.colAmount.Visible = true;
		this.colAmount.VisibleIndex = 8;
		this.colAmount.Width = 80;
		this.colMarginPercent.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colMarginPercent.AppearanceCell.Options.UseFont = true;
		this.colMarginPercent.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colMarginPercent.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colMarginPercent.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colMarginPercent.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colMarginPercent.AppearanceHeader.Options.UseBackColor = true;
		this.colMarginPercent.AppearanceHeader.Options.UseBorderColor = true;
		this.colMarginPercent.AppearanceHeader.Options.UseFont = true;
		this.colMarginPercent.AppearanceHeader.Options.UseForeColor = true;
		this.colMarginPercent.AppearanceHeader.Options.UseTextOptions = true;
		this.colMarginPercent.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colMarginPercent.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colMarginPercent.Caption = global::StringTable.sj(137641230);
		this.colMarginPercent.FieldName = global::StringTable.sj(137674978);
		this.colMarginPercent.Name = global::StringTable.sj(137641337);
		this.colMarginPercent.OptionsColumn.AllowEdit = false;
		this.colMarginPercent.Visible = true;
		this.colMarginPercent.VisibleIndex = 9;
		this.colMarginPercent.Width = 150;
		this.colWeight.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colWeight.AppearanceCell.Options.UseFont = true;
		this.colWeight.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colWeight.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colWeight.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colWeight.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colWeight.AppearanceHeader.Options.UseBackColor = true;
		this.colWeight.AppearanceHeader.Options.UseBorderColor = true;
		this.colWeight.AppearanceHeader.Options.UseFont = true;
		this.colWeight.AppearanceHeader.Options.UseForeColor = true;
		this.colWeight.AppearanceHeader.Options.UseTextOptions = true;
		this.colWeight.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colWeight.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colWeight.Caption = global::StringTable.sj(137641303);
		this.colWeight.FieldName = global::StringTable.sj(137674806);
		this.colWeight.Name = global::StringTable.sj(137641282);
		this.colWeight.OptionsColumn.AllowEdit = false;
		this.colWeight.Visible = true;
		this.colWeight.VisibleIndex = 10;
		this.colVolume.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colVolume.AppearanceCell.Options.UseFont = true;
		this.colVolume.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colVolume.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colVolume.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colVolume.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colVolume.AppearanceHeader.Options.UseBackColor = true;
		this.colVolume.AppearanceHeader.Options.UseBorderColor = true;
		this.colVolume.AppearanceHeader.Options.UseFont = true;
		this.colVolume.AppearanceHeader.Options.UseForeColor = true;
		this.colVolume.AppearanceHeader.Options.UseTextOptions = true;
		this.colVolume.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colVolume.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colVolume.Caption = global::StringTable.sj(137641136);
		this.colVolume.DisplayFormat.FormatString = global::StringTable.sj(137641117);
		// FormatType DateTime applies the format string as a date pattern, so the bound field has
		// to hold DateTime values for it to take effect.
		this.colVolume.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.DateTime;
		this.colVolume.FieldName = global::StringTable.sj(137660485);
		this.colVolume.Name = global::StringTable.sj(137641100);
		this.colVolume.OptionsColumn.AllowEdit = false;
		this.colVolume.Visible = true;
		this.colVolume.VisibleIndex = 11;
		this.colStatus.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		this.colStatus.AppearanceCell.Options.UseFont = true;
		this.colStatus.AppearanceHeader.BackColor = global::System.Drawing.Color.White;
		this.colStatus.AppearanceHeader.BorderColor = global::System.Drawing.Color.White;
		this.colStatus.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.colStatus.AppearanceHeader.ForeColor = global::System.Drawing.Color.FromArgb(52, 99, 169);
		this.colStatus.AppearanceHeader.Options.UseBackColor = true;
		this.colStatus.AppearanceHeader.Options.UseBorderColor = true;
		this.colStatus.AppearanceHeader.Options.UseFont = true;
		this.colStatus.AppearanceHeader.Options.UseForeColor = true;
		this.colStatus.AppearanceHeader.Options.UseTextOptions = true;
		this.colStatus.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colStatus.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colStatus.Caption = global::StringTable.sj(137641210);
		// colLookUpNote in the lookup view binds the same field string and shows the same
		// caption.
		this.colStatus.FieldName = global::StringTable.sj(137674768);
		this.colStatus.Name = global::StringTable.sj(137641169);
		this.colStatus.OptionsColumn.AllowEdit = false;
		this.colStatus.Visible = true;
		this.colStatus.VisibleIndex = 12;
		this.colStatus.Width = 100;
		// A Splitter docks Left by default and resizes the control docked just before it, which is
		// gridPanel. It keeps working only while it stays between gridPanel and bottomPanel in the
		// Add order above.
		this.splitter.BackColor = global::System.Drawing.Color.White;
		this.splitter.Location = new global::System.Drawing.Point(230, 38);
		this.splitter.Name = global::StringTable.sj(137641167);
		this.splitter.Size = new global::System.Drawing.Size(8, 433);
		this.splitter.TabIndex = 0;
		this.splitter.TabStop = false;
		this.gridPanel.Appearance.BackColor = global::System.Drawing.Color.White;
		this.gridPanel.Appearance.Options.UseBackColor = true;
		this.gridPanel.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		// The same reverse docking applies here. filterPanel takes the top 8 px and sidePanel the
		// bottom 8 px (y = 425). centerPanel takes a 2 px strip on the right, bottomSidePanel the
		// next 278 px from y = 8, and messagePanel fills the rest. That gives messagePanel 230 - 2
		// = 228 px of width and 425 - 286 = 139 px of height. messagePanel is added first because
		// the Fill control has to be docked last.
		this.gridPanel.Controls.Add(this.messagePanel);
		this.gridPanel.Controls.Add(this.bottomSidePanel);
		this.gridPanel.Controls.Add(this.centerPanel);
		this.gridPanel.Controls.Add(this.sidePanel);
		this.gridPanel.Controls.Add(this.filterPanel);
		this.gridPanel.Dock = global::System.Windows.Forms.DockStyle.Left;
		this.gridPanel.Location = new global::System.Drawing.Point(0, 38);
		this.gridPanel.Name = global::StringTable.sj(137641023);
		this.gridPanel.Size = new global::System.Drawing.Size(230, 433);
		this.gridPanel.TabIndex = 0;
		this.messagePanel.AutoScroll = true;
		this.messagePanel.Controls.Add(this.hintLabel);
		this.messagePanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.messagePanel.Location = new global::System.Drawing.Point(0, 286);
		this.messagePanel.Name = global::StringTable.sj(137641006);
		this.messagePanel.Size = new global::System.Drawing.Size(228, 139);
		this.messagePanel.TabIndex = 36;
		this.hintLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137664987), 9f);
		this.hintLabel.Appearance.ForeColor = global::System.Drawing.Color.Black;
		this.hintLabel.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
		this.hintLabel.AutoSizeMode = global::DevExpress.XtraEditors.LabelAutoSizeMode.None;
		// The hand cursor and the Click handler make this label behave as a link to
		// OpenInformForm.
		this.hintLabel.Cursor = global::System.Windows.Forms.Cursors.Hand;
		this.hintLabel.Dock = global::System.Windows.Forms.DockStyle.Top;
		this.hintLabel.Location = new global::System.Drawing.Point(0, 0);
		this.hintLabel.Name = global::StringTable.sj(137640991);
		this.hintLabel.Padding = new global::System.Windows.Forms.Padding(10, 0, 0, 3);
		this.hintLabel.Size = new global::System.Drawing.Size(228, 17);
		this.hintLabel.TabIndex = 49;
		this.hintLabel.Text = global::StringTable.sj(137640971);
		this.hintLabel.Click += new global::System.EventHandler(this.OpenInformForm);
		this.bottomSidePanel.Controls.Add(this.documentEditorButton);
		this.bottomSidePanel.Controls.Add(this.infoLabel);
		this.bottomSidePanel.Controls.Add(this.itemLookUp);
		this.bottomSidePanel.Controls.Add(this.quantityEdit);
		this.bottomSidePanel.Controls.Add(this.productNameLabel);
		this.bottomSidePanel.Controls.Add(this.summaryTitleLabel);
		this.bottomSidePanel.Controls.Add(this.buttonPanel);
		this.bottomSidePanel.Controls.Add(this.refreshButton);
		this.bottomSidePanel.Controls.Add(this.productPhotoButton);
		this.bottomSidePanel.Controls.Add(this.summaryValueLabel);
		this.bottomSidePanel.Controls.Add(this.quantityDialogButton);
		this.bottomSidePanel.Controls.Add(this.totalCountLabel);
		this.bottomSidePanel.Controls.Add(this.priceEdit);
		this.bottomSidePanel.Controls.Add(this.entryTotalEdit);
		this.bottomSidePanel.Controls.Add(this.totalsTitleLabel);
		this.bottomSidePanel.Controls.Add(this.rightPanel);
		this.bottomSidePanel.Controls.Add(this.barcodeEdit);
		this.bottomSidePanel.Controls.Add(this.topPanel);
		this.bottomSidePanel.Controls.Add(this.leftPanel);
		this.bottomSidePanel.Dock = global::System.Windows.Forms.DockStyle.Top;
		this.bottomSidePanel.Location = new global::System.Drawing.Point(0, 8);
		this.bottomSidePanel.Name = global::StringTable.sj(137663323);
		this.bottomSidePanel.Size = new global::System.Drawing.Size(228, 278);
		this.bottomSidePanel.TabIndex = 57;
		this.documentEditorButton.Appearance.BackColor = global::System.Drawing.Color.White;
		this.documentEditorButton.Appearance.BorderColor = global::System.Drawing.Color.Gainsboro;
		this.documentEditorButton.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f, global::System.Drawing.FontStyle.Bold);
		this.documentEditorButton.Appearance.ForeColor = global::System.Drawing.Color.Black;
		this.documentEditorButton.Appearance.Options.UseBackColor = true;
		this.documentEditorButton.Appearance.Options.UseBorderColor = true;
		this.documentEditorButton.Appearance.Options.UseFont = true;
		this.documentEditorButton.Appearance.Options.UseForeColor = true;
		this.documentEditorButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
		this.documentEditorButton.Location = new global::System.Drawing.Point(12, 6);
		this.documentEditorButton.Name = global::StringTable.sj(137641042);
		this.documentEditorButton.Size = new global::System.Drawing.Size(205, 23);
		this.documentEditorButton.TabIndex = 43;
		this.documentEditorButton.Text = global::StringTable.sj(137641036);
		this.documentEditorButton.ToolTip = global::StringTable.sj(137641863);
		this.documentEditorButton.Click += new global::System.EventHandler(this.OpenDocumentEditor);
		this.infoLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.infoLabel.Appearance.ForeColor = global::System.Drawing.Color.Black;
		this.infoLabel.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
		this.infoLabel.Location = new global::System.Drawing.Point(29, 140);
		this.infoLabel.Margin = new global::System.Windows.Forms.Padding(0);
		this.infoLabel.Name = global::StringTable.sj(137641782);
		this.infoLabel.Padding = new global::System.Windows.Forms.Padding(2, 0, 0, 0);
		this.infoLabel.Size = new global::System.Drawing.Size(73, 16);
		this.infoLabel.TabIndex = 11;
		this.infoLabel.Text = global::StringTable.sj(137641762);
		this.itemLookUp.Location = new global::System.Drawing.Point(27, 67);
		this.itemLookUp.Name = global::StringTable.sj(137641735);
		// AllowNullInput lets the user clear the selection back to null, which shows NullText.
		// OnLookupChanged must cope with a null EditValue.
		this.itemLookUp.Properties.AllowNullInput = global::DevExpress.Utils.DefaultBoolean.True;
		this.itemLookUp.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.itemLookUp.Properties.Appearance.Options.UseFont = true;
		this.itemLookUp.Properties.AppearanceDropDown.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.itemLookUp.Properties.AppearanceDropDown.Options.UseFont = true;
		this.itemLookUp.Properties.AppearanceFocused.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.itemLookUp.Properties.AppearanceFocused.Options.UseFont = true;
		// AutoHeight false is what lets the 28 px height set below hold, instead of a height based
		// on the font.
		this.itemLookUp.Properties.AutoHeight = false;
		this.itemLookUp.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
		this.itemLookUp.Properties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
		{
			new global::DevExpress.XtraEditors.Controls.EditorButton(global::DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
		});
		this.itemLookUp.Properties.DisplayMember = global::StringTable.sj(137677660);
		// ImmediatePopup opens the list as soon as the user types. Contains filtering matches the
		// typed text anywhere in the display text, not only at the start.
		this.itemLookUp.Properties.ImmediatePopup = true;
		this.itemLookUp.Properties.NullText = global::StringTable.sj(137641842);
		this.itemLookUp.Properties.NullValuePromptShowForEmptyValue = true;
		this.itemLookUp.Properties.PopupFilterMode = global::DevExpress.XtraEditors.PopupFilterMode.Contains;
		this.itemLookUp.Properties.PopupFormMinSize = new global::System.Drawing.Size(400, 0);
		// The eight lookup columns keep their own widths and sum to 200+100+60+60+50+80+100+80 =
		// 730 px. The 750 px popup shows all of them with 20 px to spare. Widening a column or
		// narrowing the popup brings a horizontal scrollbar. The popup never shrinks below the 400
		// px minimum set above.
		this.itemLookUp.Properties.PopupFormSize = new global::System.Drawing.Size(750, 0);
		// The combo button still opens the list. DoubleClick adds opening it by double-clicking
		// the text area.
		this.itemLookUp.Properties.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
		this.itemLookUp.Properties.ShowNullValuePromptWhenFocused = true;
		this.itemLookUp.Properties.TextEditStyle = global::DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
		// EditValue holds the ValueMember field of the chosen row, not the name shown. Code
		// reading itemLookUp.EditValue gets that field.
		this.itemLookUp.Properties.ValueMember = global::StringTable.sj(137661738);
		this.itemLookUp.Properties.View = this.itemLookUpView;
		this.itemLookUp.Size = new global::System.Drawing.Size(190, 28);
		this.itemLookUp.TabIndex = 1;
		this.itemLookUp.EditValueChanged += new global::System.EventHandler(this.OnLookupChanged);
		this.itemLookUp.Enter += new global::System.EventHandler(this.OnLookupEnter);
		this.itemLookUp.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.OnLookupKeyDown);
		this.itemLookUpView.Appearance.FocusedRow.BackColor = global::System.Drawing.Color.Aqua;
		this.itemLookUpView.Appearance.FocusedRow.Options.UseBackColor = true;
		this.itemLookUpView.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[]
		{
			this.colLookUpName,
			this.colLookUpBarcode,
			this.colLookUpPrice,
			this.colCustomerPhone,
			this.colCustomerEmail,
			this.colLookUpNote,
			this.colCustomerCredit,
			this.colHistoryDate
		});
		this.itemLookUpView.FocusRectStyle = global::DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
		this.itemLookUpView.Name = global::StringTable.sj(137641809);
		// Rows in the popup can be picked but not edited.
		this.itemLookUpView.OptionsBehavior.Editable = false;
		this.itemLookUpView.OptionsFilter.AllowColumnMRUFilterList = false;
		this.itemLookUpView.OptionsFilter.AllowFilterEditor = false;
		this.itemLookUpView.OptionsSelection.EnableAppearanceFocusedCell = false;
		this.itemLookUpView.OptionsView.ColumnAutoWidth = false;
		this.itemLookUpView.OptionsView.ShowGroupPanel = false;
		this.itemLookUpView.OptionsView.ShowIndicator = false;
		this.colLookUpName.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colLookUpName.AppearanceCell.Options.UseFont = true;
		this.colLookUpName.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colLookUpName.AppearanceHeader.Options.UseFont = true;
		this.colLookUpName.AppearanceHeader.Options.UseTextOptions = true;
		this.colLookUpName.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colLookUpName.Caption = global::StringTable.sj(137640675);
		this.colLookUpName.FieldName = global::StringTable.sj(137677660);
		this.colLookUpName.Name = global::StringTable.sj(137641655);
		this.colLookUpName.Visible = true;
		this.colLookUpName.VisibleIndex = 0;
		this.colLookUpName.Width = 200;
		this.colLookUpBarcode.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colLookUpBarcode.AppearanceCell.Options.UseFont = true;
		this.colLookUpBarcode.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colLookUpBarcode.AppearanceHeader.Options.UseFont = true;
		this.colLookUpBarcode.AppearanceHeader.Options.UseTextOptions = true;
		this.colLookUpBarcode.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colLookUpBarcode.Caption = global::StringTable.sj(137640694);
		this.colLookUpBarcode.FieldName = global::StringTable.sj(137674942);
		this.colLookUpBarcode.Name = global::StringTable.sj(137641637);
		this.colLookUpBarcode.Visible = true;
		this.colLookUpBarcode.VisibleIndex = 1;
		this.colLookUpBarcode.Width = 100;
		this.colLookUpPrice.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colLookUpPrice.AppearanceCell.Options.UseFont = true;
		this.colLookUpPrice.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colLookUpPrice.AppearanceHeader.Options.UseFont = true;
		this.colLookUpPrice.AppearanceHeader.Options.UseTextOptions = true;
		this.colLookUpPrice.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colLookUpPrice.Caption = global::StringTable.sj(137641619);
		this.colLookUpPrice.DisplayFormat.FormatString = global::StringTable.sj(137640560);
		this.colLookUpPrice.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.colLookUpPrice.FieldName = global::StringTable.sj(137675127);
		this.colLookUpPrice.Name = global::StringTable.sj(137641606);
		this.colLookUpPrice.Visible = true;
		this.colLookUpPrice.VisibleIndex = 2;
		this.colLookUpPrice.Width = 60;
		this.colCustomerPhone.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colCustomerPhone.AppearanceCell.Options.UseFont = true;
		this.colCustomerPhone.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colCustomerPhone.AppearanceHeader.Options.UseFont = true;
		this.colCustomerPhone.AppearanceHeader.Options.UseTextOptions = true;
		this.colCustomerPhone.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colCustomerPhone.Caption = global::StringTable.sj(137641715);
		this.colCustomerPhone.DisplayFormat.FormatString = global::StringTable.sj(137640486);
		this.colCustomerPhone.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.colCustomerPhone.FieldName = global::StringTable.sj(137676096);
		this.colCustomerPhone.Name = global::StringTable.sj(137641708);
		this.colCustomerPhone.Visible = true;
		this.colCustomerPhone.VisibleIndex = 3;
		this.colCustomerPhone.Width = 60;
		this.colCustomerEmail.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colCustomerEmail.AppearanceCell.Options.UseFont = true;
		this.colCustomerEmail.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colCustomerEmail.AppearanceHeader.Options.UseFont = true;
		this.colCustomerEmail.AppearanceHeader.Options.UseTextOptions = true;
		this.colCustomerEmail.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colCustomerEmail.Caption = global::StringTable.sj(137640646);
		this.colCustomerEmail.FieldName = global::StringTable.sj(137674927);
		this.colCustomerEmail.Name = global::StringTable.sj(137641689);
		this.colCustomerEmail.Visible = true;
		this.colCustomerEmail.VisibleIndex = 4;
		this.colCustomerEmail.Width = 50;
		this.colLookUpNote.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colLookUpNote.AppearanceCell.Options.UseFont = true;
		this.colLookUpNote.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colLookUpNote.AppearanceHeader.Options.UseFont = true;
		this.colLookUpNote.AppearanceHeader.Options.UseTextOptions = true;
		this.colLookUpNote.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colLookUpNote.Caption = global::StringTable.sj(137641210);
		this.colLookUpNote.FieldName = global::StringTable.sj(137674768);
		this.colLookUpNote.Name = global::StringTable.sj(137641526);
		this.colLookUpNote.Visible = true;
		this.colLookUpNote.VisibleIndex = 5;
		this.colLookUpNote.Width = 80;
		this.colCustomerCredit.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colCustomerCredit.AppearanceCell.Options.UseFont = true;
		this.colCustomerCredit.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colCustomerCredit.AppearanceHeader.Options.UseFont = true;
		this.colCustomerCredit.AppearanceHeader.Options.UseTextOptions = true;
		this.colCustomerCredit.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colCustomerCredit.Caption = global::StringTable.sj(137641507);
		this.colCustomerCredit.FieldName = global::StringTable.sj(137641478);
		this.colCustomerCredit.Name = global::StringTable.sj(137641483);
		this.colCustomerCredit.Visible = true;
		this.colCustomerCredit.VisibleIndex = 6;
		this.colCustomerCredit.Width = 100;
		this.colHistoryDate.AppearanceCell.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colHistoryDate.AppearanceCell.Options.UseFont = true;
		this.colHistoryDate.AppearanceHeader.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.colHistoryDate.AppearanceHeader.Options.UseFont = true;
		this.colHistoryDate.AppearanceHeader.Options.UseTextOptions = true;
		this.colHistoryDate.AppearanceHeader.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
		this.colHistoryDate.AppearanceHeader.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
		this.colHistoryDate.Caption = global::StringTable.sj(137641592);
		this.colHistoryDate.FieldName = global::StringTable.sj(137641567);
		this.colHistoryDate.Name = global::StringTable.sj(137641550);
		this.colHistoryDate.Visible = true;
		this.colHistoryDate.VisibleIndex = 7;
		this.colHistoryDate.Width = 80;
		// new decimal(int[] { lo, mid, hi, flags }) builds a decimal from its four 32-bit parts,
		// with the scale in bits 16-23 of flags and the sign in bit 31. { 1, 0, 0, 0 } is the
		// whole number 1, so the quantity box starts at one.
		this.quantityEdit.EditValue = new decimal(new int[]
		{
			1,
			0,
			0,
			0
		});
		this.quantityEdit.Location = new global::System.Drawing.Point(119, 136);
		this.quantityEdit.Name = global::StringTable.sj(137638331);
		this.quantityEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 13f);
		this.quantityEdit.Properties.Appearance.Options.UseFont = true;
		// AppearanceReadOnly applies only while ReadOnly is true. ReadOnly is not set on
		// quantityEdit here, so the pale yellow appears only when code makes it read-only.
		this.quantityEdit.Properties.AppearanceReadOnly.BackColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
		this.quantityEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
		// AutoHeight false keeps the 22 px height below instead of growing to fit the 13 pt font.
		this.quantityEdit.Properties.AutoHeight = false;
		this.quantityEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.quantityEdit.Properties.DisplayFormat.FormatString = global::StringTable.sj(137638315);
		this.quantityEdit.Properties.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.quantityEdit.Properties.EditFormat.FormatString = global::StringTable.sj(137638315);
		this.quantityEdit.Properties.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.quantityEdit.Properties.Mask.AutoComplete = global::DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
		this.quantityEdit.Properties.Mask.EditMask = global::StringTable.sj(137638315);
		// NullText is what the box shows when EditValue is null instead of a number.
		this.quantityEdit.Properties.NullText = global::StringTable.sj(137638290);
		this.quantityEdit.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
		this.quantityEdit.Size = new global::System.Drawing.Size(98, 22);
		this.quantityEdit.TabIndex = 2;
		// These handlers are attached after EditValue is set to 1 above, so that start value does
		// not raise HandleQuantityChanged. Every later change raises it, including changes made by
		// code.
		this.quantityEdit.EditValueChanged += new global::System.EventHandler(this.HandleQuantityChanged);
		this.quantityEdit.Enter += new global::System.EventHandler(this.SelectQuantityOnEnter);
		this.quantityEdit.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.HandleQuantityKeyDown);
		this.productNameLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137664987), 9f);
		this.productNameLabel.Appearance.ForeColor = global::System.Drawing.Color.Black;
		this.productNameLabel.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
		this.productNameLabel.AutoSizeMode = global::DevExpress.XtraEditors.LabelAutoSizeMode.None;
		this.productNameLabel.Location = new global::System.Drawing.Point(8, 243);
		this.productNameLabel.Name = global::StringTable.sj(137638278);
		this.productNameLabel.Size = new global::System.Drawing.Size(209, 14);
		this.productNameLabel.TabIndex = 16;
		this.productNameLabel.Text = global::StringTable.sj(137638389);
		this.summaryTitleLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.summaryTitleLabel.Appearance.ForeColor = global::System.Drawing.Color.Black;
		this.summaryTitleLabel.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
		this.summaryTitleLabel.Location = new global::System.Drawing.Point(7, 73);
		this.summaryTitleLabel.Margin = new global::System.Windows.Forms.Padding(0);
		this.summaryTitleLabel.Name = global::StringTable.sj(137638396);
		this.summaryTitleLabel.Padding = new global::System.Windows.Forms.Padding(2, 0, 0, 0);
		this.summaryTitleLabel.Size = new global::System.Drawing.Size(17, 16);
		this.summaryTitleLabel.TabIndex = 26;
		this.summaryTitleLabel.Text = global::StringTable.sj(137638376);
		this.buttonPanel.BackColor = global::System.Drawing.Color.Transparent;
		this.buttonPanel.Controls.Add(this.takeSnapshotButton);
		this.buttonPanel.Location = new global::System.Drawing.Point(27, 208);
		this.buttonPanel.Name = global::StringTable.sj(137638367);
		this.buttonPanel.Size = new global::System.Drawing.Size(160, 31);
		this.buttonPanel.TabIndex = 36;
		// takeSnapshotButton ends at 131 + 28 = 159 inside the 160 px buttonPanel. Being anchored right,
		// it keeps that 1 px gap if the panel is widened.
		this.takeSnapshotButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.takeSnapshotButton.Appearance.BackColor = global::System.Drawing.Color.Transparent;
		this.takeSnapshotButton.Appearance.BorderColor = global::System.Drawing.Color.Transparent;
		this.takeSnapshotButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.takeSnapshotButton.Appearance.Options.UseBackColor = true;
		this.takeSnapshotButton.Appearance.Options.UseBorderColor = true;
		this.takeSnapshotButton.Appearance.Options.UseForeColor = true;
		this.takeSnapshotButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.takeSnapshotButton.ImageLocation = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
		this.takeSnapshotButton.Location = new global::System.Drawing.Point(131, 5);
		this.takeSnapshotButton.Name = global::StringTable.sj(137638197);
		this.takeSnapshotButton.Size = new global::System.Drawing.Size(28, 23);
		this.takeSnapshotButton.TabIndex = 57;
		this.takeSnapshotButton.ToolTip = global::StringTable.sj(137638191);
		this.takeSnapshotButton.Click += new global::System.EventHandler(this.AddSnapshotButton);
		this.refreshButton.BackColor = global::System.Drawing.Color.Green;
		this.refreshButton.FlatAppearance.BorderColor = global::System.Drawing.Color.Gray;
		this.refreshButton.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
		this.refreshButton.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(global::StringTable.sj(137638054));
		this.refreshButton.Location = new global::System.Drawing.Point(187, 35);
		this.refreshButton.Margin = new global::System.Windows.Forms.Padding(0);
		this.refreshButton.Name = global::StringTable.sj(137638043);
		this.refreshButton.Size = new global::System.Drawing.Size(30, 28);
		this.refreshButton.TabIndex = 22;
		// refreshButton is a plain Windows Forms Button, which has no ToolTip property, so its tip
		// goes through the shared ToolTip component. The DevExpress buttons carry their own
		// ToolTip text.
		this.tooltip.SetToolTip(this.refreshButton, global::StringTable.sj(137638134));
		// A Windows Forms Button ignores BackColor while UseVisualStyleBackColor is true. This
		// false is what lets the green background show.
		this.refreshButton.UseVisualStyleBackColor = false;
		this.refreshButton.Click += new global::System.EventHandler(this.ReloadGrid);
		this.productPhotoButton.Appearance.BackColor = global::System.Drawing.Color.Transparent;
		this.productPhotoButton.Appearance.BorderColor = global::System.Drawing.Color.Transparent;
		this.productPhotoButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.productPhotoButton.Appearance.Options.UseBackColor = true;
		this.productPhotoButton.Appearance.Options.UseBorderColor = true;
		this.productPhotoButton.Appearance.Options.UseForeColor = true;
		this.productPhotoButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.productPhotoButton.ImageLocation = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
		this.productPhotoButton.Location = new global::System.Drawing.Point(189, 213);
		this.productPhotoButton.Name = global::StringTable.sj(137638081);
		this.productPhotoButton.Size = new global::System.Drawing.Size(28, 23);
		this.productPhotoButton.TabIndex = 55;
		this.productPhotoButton.Text = global::StringTable.sj(137637945);
		this.productPhotoButton.ToolTip = global::StringTable.sj(137637920);
		this.productPhotoButton.Click += new global::System.EventHandler(this.ShowProductPhoto);
		this.summaryValueLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.summaryValueLabel.Appearance.ForeColor = global::System.Drawing.Color.Black;
		this.summaryValueLabel.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
		this.summaryValueLabel.Location = new global::System.Drawing.Point(7, 41);
		this.summaryValueLabel.Margin = new global::System.Windows.Forms.Padding(0);
		this.summaryValueLabel.Name = global::StringTable.sj(137662654);
		this.summaryValueLabel.Padding = new global::System.Windows.Forms.Padding(2, 0, 0, 0);
		this.summaryValueLabel.Size = new global::System.Drawing.Size(17, 16);
		this.summaryValueLabel.TabIndex = 25;
		this.summaryValueLabel.Text = global::StringTable.sj(137637959);
		this.quantityDialogButton.Appearance.BackColor = global::System.Drawing.Color.Transparent;
		this.quantityDialogButton.Appearance.BorderColor = global::System.Drawing.Color.Transparent;
		this.quantityDialogButton.Appearance.ForeColor = global::System.Drawing.Color.Black;
		this.quantityDialogButton.Appearance.Options.UseBackColor = true;
		this.quantityDialogButton.Appearance.Options.UseBorderColor = true;
		this.quantityDialogButton.Appearance.Options.UseForeColor = true;
		this.quantityDialogButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.quantityDialogButton.ImageLocation = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
		this.quantityDialogButton.Location = new global::System.Drawing.Point(8, 135);
		this.quantityDialogButton.Name = global::StringTable.sj(137637966);
		this.quantityDialogButton.Size = new global::System.Drawing.Size(15, 23);
		this.quantityDialogButton.TabIndex = 56;
		this.quantityDialogButton.Text = global::StringTable.sj(137671352);
		this.quantityDialogButton.ToolTip = global::StringTable.sj(137638844);
		this.quantityDialogButton.Click += new global::System.EventHandler(this.ShowQuantityDialog);
		this.totalCountLabel.Appearance.BackColor = global::System.Drawing.Color.Transparent;
		this.totalCountLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.totalCountLabel.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
		this.totalCountLabel.Location = new global::System.Drawing.Point(29, 106);
		this.totalCountLabel.Margin = new global::System.Windows.Forms.Padding(0);
		this.totalCountLabel.Name = global::StringTable.sj(137638907);
		this.totalCountLabel.Padding = new global::System.Windows.Forms.Padding(2, 0, 0, 0);
		this.totalCountLabel.Size = new global::System.Drawing.Size(61, 16);
		this.totalCountLabel.TabIndex = 29;
		this.totalCountLabel.Text = global::StringTable.sj(137638870);
		// With all four parts zero, the decimal is 0 with no scale, so the price box starts at
		// zero. The value is set before RecalculateTotal is attached below, so it does not trigger
		// it.
		this.priceEdit.EditValue = new decimal(new int[]
		{
			0,
			0,
			0,
			0
		});
		this.priceEdit.Location = new global::System.Drawing.Point(104, 101);
		this.priceEdit.Name = global::StringTable.sj(137638861);
		this.priceEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 13f);
		this.priceEdit.Properties.Appearance.Options.UseFont = true;
		this.priceEdit.Properties.AppearanceReadOnly.BackColor = global::System.Drawing.Color.White;
		this.priceEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
		this.priceEdit.Properties.AutoHeight = false;
		this.priceEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.priceEdit.Properties.DisplayFormat.FormatString = global::StringTable.sj(137638695);
		this.priceEdit.Properties.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.priceEdit.Properties.EditFormat.FormatString = global::StringTable.sj(137638695);
		this.priceEdit.Properties.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.priceEdit.Properties.Mask.AutoComplete = global::DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
		this.priceEdit.Properties.Mask.EditMask = global::StringTable.sj(137638695);
		// UseMaskAsDisplayFormat makes the unfocused text follow the mask. The display format,
		// edit format and mask all use the same string here, so the text does not shift when focus
		// enters or leaves.
		this.priceEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.priceEdit.Properties.NullText = global::StringTable.sj(137638702);
		// ReadOnly blocks typing but not focus. The Enter and KeyDown handlers wired below still
		// fire, and AppearanceReadOnly keeps the box white so it does not look disabled.
		// EditValueChanged still fires when code sets the value, so RecalculateTotal runs on every
		// programmatic price change.
		this.priceEdit.Properties.ReadOnly = true;
		this.priceEdit.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
		this.priceEdit.Size = new global::System.Drawing.Size(113, 22);
		this.priceEdit.TabIndex = 27;
		this.priceEdit.EditValueChanged += new global::System.EventHandler(this.RecalculateTotal);
		this.priceEdit.Enter += new global::System.EventHandler(this.SelectUnitPriceOnEnter);
		this.priceEdit.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.FocusQuantityOnReturn);
		this.entryTotalEdit.EditValue = new decimal(new int[]
		{
			0,
			0,
			0,
			0
		});
		this.entryTotalEdit.Location = new global::System.Drawing.Point(104, 170);
		this.entryTotalEdit.Name = global::StringTable.sj(137638674);
		this.entryTotalEdit.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(245, 245, 247);
		this.entryTotalEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 14f, global::System.Drawing.FontStyle.Bold);
		this.entryTotalEdit.Properties.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.entryTotalEdit.Properties.Appearance.Options.UseBackColor = true;
		this.entryTotalEdit.Properties.Appearance.Options.UseFont = true;
		this.entryTotalEdit.Properties.Appearance.Options.UseForeColor = true;
		this.entryTotalEdit.Properties.AppearanceReadOnly.BackColor = global::System.Drawing.Color.FromArgb(254, 121, 81);
		this.entryTotalEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
		this.entryTotalEdit.Properties.AutoHeight = false;
		this.entryTotalEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.entryTotalEdit.Properties.DisplayFormat.FormatString = global::StringTable.sj(137638695);
		this.entryTotalEdit.Properties.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.entryTotalEdit.Properties.EditFormat.FormatString = global::StringTable.sj(137638695);
		this.entryTotalEdit.Properties.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.entryTotalEdit.Properties.Mask.AutoComplete = global::DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
		this.entryTotalEdit.Properties.Mask.EditMask = global::StringTable.sj(137638695);
		this.entryTotalEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.entryTotalEdit.Properties.NullText = global::StringTable.sj(137638656);
		// Because the editor is read-only, AppearanceReadOnly.BackColor (254, 121, 81) is the
		// background actually shown under the white bold text set above. If ReadOnly is turned
		// off, the background falls back to Appearance.BackColor (245, 245, 247), and white text
		// on it is barely visible. Change the two together.
		this.entryTotalEdit.Properties.ReadOnly = true;
		this.entryTotalEdit.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
		this.entryTotalEdit.Size = new global::System.Drawing.Size(113, 30);
		this.entryTotalEdit.TabIndex = 28;
		this.totalsTitleLabel.Appearance.BackColor = global::System.Drawing.Color.Transparent;
		this.totalsTitleLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.totalsTitleLabel.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
		this.totalsTitleLabel.Location = new global::System.Drawing.Point(29, 178);
		this.totalsTitleLabel.Margin = new global::System.Windows.Forms.Padding(0);
		this.totalsTitleLabel.Name = global::StringTable.sj(137638773);
		this.totalsTitleLabel.Padding = new global::System.Windows.Forms.Padding(2, 0, 0, 0);
		this.totalsTitleLabel.Size = new global::System.Drawing.Size(65, 16);
		this.totalsTitleLabel.TabIndex = 30;
		this.totalsTitleLabel.Text = global::StringTable.sj(137638753);
		this.rightPanel.BackColor = global::System.Drawing.Color.LightGray;
		this.rightPanel.Location = new global::System.Drawing.Point(27, 163);
		this.rightPanel.Name = global::StringTable.sj(137663310);
		// rightPanel, topPanel and leftPanel are 190 x 1 LightGray strips drawn as rule lines at y
		// = 163, 206 and 128. Their 1 px height is what makes them lines.
		this.rightPanel.Size = new global::System.Drawing.Size(190, 1);
		this.rightPanel.TabIndex = 45;
		// The side-panel controls share a right edge at x = 217. barcodeEdit ends at 27 + 156 =
		// 183 and refreshButton fills 187 to 217. itemLookUp (27 + 190), quantityEdit (119 + 98),
		// priceEdit and entryTotalEdit (104 + 113), documentEditorButton (12 + 205) and productNameLabel (8 +
		// 209) all end there too. That leaves 11 px to the edge of the 228 px panel.
		this.barcodeEdit.Location = new global::System.Drawing.Point(27, 35);
		this.barcodeEdit.Name = global::StringTable.sj(137638746);
		this.barcodeEdit.Properties.Appearance.BorderColor = global::System.Drawing.Color.Silver;
		this.barcodeEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 10f);
		this.barcodeEdit.Properties.Appearance.Options.UseBorderColor = true;
		this.barcodeEdit.Properties.Appearance.Options.UseFont = true;
		// AutoHeight false lets the 28 px height below hold, matching itemLookUp under it.
		this.barcodeEdit.Properties.AutoHeight = false;
		this.barcodeEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
		this.barcodeEdit.Properties.NullText = global::StringTable.sj(137675744);
		this.barcodeEdit.Size = new global::System.Drawing.Size(156, 28);
		// TabIndex 0, 1 and 2 give the keyboard order barcodeEdit, itemLookUp, quantityEdit within
		// bottomSidePanel.
		this.barcodeEdit.TabIndex = 0;
		this.barcodeEdit.EditValueChanged += new global::System.EventHandler(this.OnBarcodeTextChanged);
		this.barcodeEdit.Enter += new global::System.EventHandler(this.OnBarcodeEnter);
		this.barcodeEdit.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.OnBarcodeKeyDown);
		// KeyPress fires after KeyDown and carries the typed character, so FilterDigitKeys can
		// reject characters one keystroke at a time. Text put in by code does not pass through it.
		this.barcodeEdit.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.FilterDigitKeys);
		this.topPanel.BackColor = global::System.Drawing.Color.LightGray;
		this.topPanel.Location = new global::System.Drawing.Point(27, 206);
		this.topPanel.Name = global::StringTable.sj(137663384);
		this.topPanel.Size = new global::System.Drawing.Size(190, 1);
		this.topPanel.TabIndex = 44;
		this.leftPanel.BackColor = global::System.Drawing.Color.LightGray;
		this.leftPanel.Location = new global::System.Drawing.Point(27, 128);
		this.leftPanel.Name = global::StringTable.sj(137662475);
		this.leftPanel.Size = new global::System.Drawing.Size(190, 1);
		this.leftPanel.TabIndex = 36;
		this.centerPanel.BackColor = global::System.Drawing.Color.Silver;
		this.centerPanel.Dock = global::System.Windows.Forms.DockStyle.Right;
		this.centerPanel.Location = new global::System.Drawing.Point(228, 8);
		this.centerPanel.Name = global::StringTable.sj(137638731);
		// A 2 px silver strip docked right inside gridPanel draws the edge next to the splitter.
		this.centerPanel.Size = new global::System.Drawing.Size(2, 417);
		this.centerPanel.TabIndex = 47;
		this.sidePanel.Dock = global::System.Windows.Forms.DockStyle.Bottom;
		this.sidePanel.Location = new global::System.Drawing.Point(0, 425);
		this.sidePanel.Name = global::StringTable.sj(137638590);
		this.sidePanel.Size = new global::System.Drawing.Size(230, 8);
		this.sidePanel.TabIndex = 53;
		this.filterPanel.Dock = global::System.Windows.Forms.DockStyle.Top;
		this.filterPanel.Location = new global::System.Drawing.Point(0, 0);
		this.filterPanel.Name = global::StringTable.sj(137638561);
		this.filterPanel.Size = new global::System.Drawing.Size(230, 8);
		this.filterPanel.TabIndex = 51;
		this.footerPanel.Appearance.BackColor = global::System.Drawing.Color.FromArgb(81, 158, 217);
		this.footerPanel.Appearance.Options.UseBackColor = true;
		this.footerPanel.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.footerPanel.Controls.Add(this.bottomMainPanel);
		this.footerPanel.Controls.Add(this.recordCountLabel);
		this.footerPanel.Controls.Add(this.statusStrip);
		this.footerPanel.Controls.Add(this.marginEdit);
		this.footerPanel.Controls.Add(this.marginLabel);
		this.footerPanel.Controls.Add(this.discountLabel);
		this.footerPanel.Controls.Add(this.taxLabel);
		this.footerPanel.Controls.Add(this.changeEdit);
		this.footerPanel.Controls.Add(this.profitEdit);
		this.footerPanel.Controls.Add(this.profitLabel);
		this.footerPanel.Controls.Add(this.marginPercentEdit);
		this.footerPanel.Controls.Add(this.salesEdit);
		this.footerPanel.Controls.Add(this.salesLabel);
		this.footerPanel.Controls.Add(this.costLabel);
		this.footerPanel.Controls.Add(this.costEdit);
		this.footerPanel.Dock = global::System.Windows.Forms.DockStyle.Bottom;
		this.footerPanel.Location = new global::System.Drawing.Point(0, 471);
		this.footerPanel.Name = global::StringTable.sj(137638548);
		this.footerPanel.Size = new global::System.Drawing.Size(917, 63);
		this.footerPanel.TabIndex = 4;
		this.bottomMainPanel.Location = new global::System.Drawing.Point(81, 12);
		this.bottomMainPanel.Name = global::StringTable.sj(137638530);
		this.bottomMainPanel.Size = new global::System.Drawing.Size(150, 40);
		this.bottomMainPanel.TabIndex = 40;
		this.recordCountLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 11f, global::System.Drawing.FontStyle.Bold);
		this.recordCountLabel.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.recordCountLabel.Location = new global::System.Drawing.Point(242, 4);
		this.recordCountLabel.Name = global::StringTable.sj(137638655);
		this.recordCountLabel.Size = new global::System.Drawing.Size(8, 18);
		this.recordCountLabel.TabIndex = 39;
		this.recordCountLabel.Text = global::StringTable.sj(137661255);
		// This strip is not docked and does not auto-size, so it stays a fixed 66 x 39 box at (12,
		// 12) inside footerPanel instead of spanning the bottom of the form. It holds only
		// moreButton, which is 65 x 39 to fill it. The sizing grip is turned off so none is drawn
		// inside the box.
		this.statusStrip.AutoSize = false;
		this.statusStrip.Dock = global::System.Windows.Forms.DockStyle.None;
		// Item images on this strip are scaled to 20 x 20 unless an item turns scaling off.
		this.statusStrip.ImageScalingSize = new global::System.Drawing.Size(20, 20);
		this.statusStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.moreButton
		});
		this.statusStrip.Location = new global::System.Drawing.Point(12, 12);
		this.statusStrip.Name = global::StringTable.sj(137638625);
		this.statusStrip.RenderMode = global::System.Windows.Forms.ToolStripRenderMode.Professional;
		this.statusStrip.Size = new global::System.Drawing.Size(66, 39);
		this.statusStrip.SizingGrip = false;
		this.statusStrip.TabIndex = 0;
		this.moreButton.BackColor = global::System.Drawing.Color.FromArgb(244, 116, 87);
		this.moreButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		// Every module command on the form hangs off this single drop-down, in the order listed.
		// Separators split it into groups.
		this.moreButton.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.manualsMenuItem,
			this.updatesMenuItem,
			this.moreSeparator1,
			this.administrationMenuItem,
			this.moreSeparator2,
			this.importToolsMenuItem,
			this.exportToolsMenuItem,
			this.syncVatMenuItem,
			this.moreSeparator3,
			this.stockCountingMenuItem,
			this.productReportsMenuItem,
			this.productEditorMenuItem,
			this.productCategoriesMenuItem,
			this.purchaseOrderSettingsMenuItem,
			this.moreSeparator4,
			this.posMoveMenuItem,
			this.stockMoveMenuItem,
			this.ordersMenuItem,
			this.dotoodMoveMenuItem,
			this.zarlagaMoveMenuItem,
			this.solioMenuItem,
			this.butsaaltMenuItem,
			this.moreSeparator5,
			this.openingBalanceMenuItem,
			this.journalsMenuItem
		});
		this.moreButton.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 9f);
		this.moreButton.ForeColor = global::System.Drawing.Color.Black;
		this.moreButton.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(global::StringTable.sj(137638622));
		// Pixels of exactly this color in the image are drawn transparent.
		this.moreButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
		this.moreButton.Margin = new global::System.Windows.Forms.Padding(0);
		this.moreButton.Name = global::StringTable.sj(137638454);
		this.moreButton.Size = new global::System.Drawing.Size(65, 39);
		this.moreButton.Text = global::StringTable.sj(137638436);
		this.manualsMenuItem.BackColor = global::System.Drawing.Color.FromArgb(192, 255, 192);
		this.manualsMenuItem.Name = global::StringTable.sj(137638427);
		this.manualsMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.manualsMenuItem.Text = global::StringTable.sj(137638519);
		this.manualsMenuItem.Click += new global::System.EventHandler(this.OpenUserManuals);
		this.updatesMenuItem.Name = global::StringTable.sj(137638470);
		this.updatesMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.updatesMenuItem.Text = global::StringTable.sj(137639345);
		this.updatesMenuItem.Click += new global::System.EventHandler(this.OpenUpdates);
		this.moreSeparator1.Name = global::StringTable.sj(137639314);
		this.moreSeparator1.Size = new global::System.Drawing.Size(229, 6);
		// Items that carry a drop-down have no Click handler of their own. This applies to
		// administrationMenuItem, importToolsMenuItem, exportToolsMenuItem, productReportsMenuItem, solioMenuItem,
		// butsaaltMenuItem and journalsMenuItem; they only open their submenu.
		this.administrationMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.promotionSettingsMenuItem,
			this.administrationSeparator1,
			this.managementMenuItem,
			this.settingsMenuItem,
			this.printerSettingsMenuItem,
			this.settlementMenuItem,
			this.phoneAppSettingsMenuItem,
			this.userManagementMenuItem,
			this.rolesMenuItem,
			this.modulePermissionsMenuItem,
			this.administrationSeparator2,
			this.partnersMenuItem,
			this.hyamdralMenuItem,
			this.cartMenuItem,
			this.productBagsMenuItem,
			this.administrationSeparator3,
			this.costRefreshMenuItem,
			this.minusProductReportMenuItem,
			this.administrationSeparator4,
			this.userActionLogMenuItem,
			this.stockMoveHistoryMenuItem,
			this.posMachinesMenuItem,
			this.cashRegistersMenuItem,
			this.dataSendMenuItem
		});
		this.administrationMenuItem.Name = global::StringTable.sj(137639304);
		this.administrationMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.administrationMenuItem.Text = global::StringTable.sj(137639365);
		this.promotionSettingsMenuItem.BackColor = global::System.Drawing.Color.FromArgb(192, 255, 192);
		this.promotionSettingsMenuItem.Name = global::StringTable.sj(137639220);
		this.promotionSettingsMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.promotionSettingsMenuItem.Text = global::StringTable.sj(137639204);
		this.promotionSettingsMenuItem.Click += new global::System.EventHandler(this.OpenPromotionSettings);
		this.administrationSeparator1.Name = global::StringTable.sj(137639171);
		this.administrationSeparator1.Size = new global::System.Drawing.Size(239, 6);
		// Most module entries in this drop-down start disabled, and a ToolStripMenuItem raises
		// Click only while Enabled is true. OpenManagement and the handlers on the other
		// disabled items below cannot run from the menu until code enables their item. None of
		// these items has ShortcutKeys, so enabling them is the only way in.
		this.managementMenuItem.Enabled = false;
		this.managementMenuItem.Name = global::StringTable.sj(137639289);
		this.managementMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.managementMenuItem.Text = global::StringTable.sj(137639255);
		this.managementMenuItem.Click += new global::System.EventHandler(this.OpenManagement);
		this.settingsMenuItem.Enabled = false;
		// ImageScaling None keeps this item's image at its own size rather than the menu's scaling
		// size.
		this.settingsMenuItem.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
		this.settingsMenuItem.Name = global::StringTable.sj(137639244);
		this.settingsMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.settingsMenuItem.Text = global::StringTable.sj(137639076);
		this.settingsMenuItem.Click += new global::System.EventHandler(this.OpenWarehouseSetup);
		this.printerSettingsMenuItem.Name = global::StringTable.sj(137639049);
		this.printerSettingsMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.printerSettingsMenuItem.Text = global::StringTable.sj(137639136);
		this.printerSettingsMenuItem.Click += new global::System.EventHandler(this.OpenPrinterSettings);
		this.settlementMenuItem.Name = global::StringTable.sj(137638973);
		this.settlementMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.settlementMenuItem.Text = global::StringTable.sj(137638933);
		// settlementMenuItem is enabled but hidden and has no shortcut. OpenSettlement runs only if code
		// makes the item visible or calls the handler directly.
		this.settlementMenuItem.Visible = false;
		this.settlementMenuItem.Click += new global::System.EventHandler(this.OpenSettlement);
		this.phoneAppSettingsMenuItem.Enabled = false;
		this.phoneAppSettingsMenuItem.Name = global::StringTable.sj(137639034);
		this.phoneAppSettingsMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.phoneAppSettingsMenuItem.Text = global::StringTable.sj(137638992);
		this.phoneAppSettingsMenuItem.Click += new global::System.EventHandler(this.OpenPhoneAppSettings);
		this.userManagementMenuItem.Enabled = false;
		this.userManagementMenuItem.Name = global::StringTable.sj(137639843);
		this.userManagementMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.userManagementMenuItem.Text = global::StringTable.sj(137632787);
		this.userManagementMenuItem.Click += new global::System.EventHandler(this.OpenUserManagement);
		this.rolesMenuItem.Enabled = false;
		this.rolesMenuItem.Name = global::StringTable.sj(137639837);
		this.rolesMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.rolesMenuItem.Text = global::StringTable.sj(137639927);
		this.rolesMenuItem.Click += new global::System.EventHandler(this.OpenRoleManagement);
		this.modulePermissionsMenuItem.Enabled = false;
		this.modulePermissionsMenuItem.Name = global::StringTable.sj(137639900);
		this.modulePermissionsMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.modulePermissionsMenuItem.Text = global::StringTable.sj(137639730);
		this.modulePermissionsMenuItem.Click += new global::System.EventHandler(this.OpenModulePermissions);
		this.administrationSeparator2.Name = global::StringTable.sj(137639683);
		this.administrationSeparator2.Size = new global::System.Drawing.Size(239, 6);
		this.partnersMenuItem.Enabled = false;
		this.partnersMenuItem.Name = global::StringTable.sj(137639801);
		this.partnersMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.partnersMenuItem.Text = global::StringTable.sj(137639765);
		this.partnersMenuItem.Click += new global::System.EventHandler(this.OpenPartners);
		this.hyamdralMenuItem.Enabled = false;
		this.hyamdralMenuItem.Name = global::StringTable.sj(137639590);
		this.hyamdralMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.hyamdralMenuItem.Text = global::StringTable.sj(137639572);
		this.hyamdralMenuItem.Click += new global::System.EventHandler(this.OpenHyamdral);
		this.cartMenuItem.Enabled = false;
		this.cartMenuItem.Name = global::StringTable.sj(137639675);
		this.cartMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.cartMenuItem.Text = global::StringTable.sj(137639660);
		this.cartMenuItem.Click += new global::System.EventHandler(this.OpenCart);
		this.productBagsMenuItem.Enabled = false;
		this.productBagsMenuItem.Name = global::StringTable.sj(137639485);
		this.productBagsMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.productBagsMenuItem.Text = global::StringTable.sj(137639442);
		this.productBagsMenuItem.Click += new global::System.EventHandler(this.OpenProductBags);
		this.administrationSeparator3.Name = global::StringTable.sj(137639539);
		this.administrationSeparator3.Size = new global::System.Drawing.Size(239, 6);
		this.costRefreshMenuItem.Enabled = false;
		this.costRefreshMenuItem.Name = global::StringTable.sj(137639529);
		this.costRefreshMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.costRefreshMenuItem.Text = global::StringTable.sj(137639493);
		this.costRefreshMenuItem.Click += new global::System.EventHandler(this.OpenCostRefresh);
		this.minusProductReportMenuItem.Enabled = false;
		this.minusProductReportMenuItem.Name = global::StringTable.sj(137636258);
		this.minusProductReportMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.minusProductReportMenuItem.Text = global::StringTable.sj(137636227);
		this.minusProductReportMenuItem.Click += new global::System.EventHandler(this.OpenMinusProductReport);
		this.administrationSeparator4.Name = global::StringTable.sj(137636290);
		this.administrationSeparator4.Size = new global::System.Drawing.Size(239, 6);
		this.userActionLogMenuItem.Enabled = false;
		this.userActionLogMenuItem.Name = global::StringTable.sj(137636135);
		this.userActionLogMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.userActionLogMenuItem.Text = global::StringTable.sj(137636112);
		this.userActionLogMenuItem.Click += new global::System.EventHandler(this.OpenUserActionLog);
		this.stockMoveHistoryMenuItem.Enabled = false;
		this.stockMoveHistoryMenuItem.Name = global::StringTable.sj(137636203);
		this.stockMoveHistoryMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.stockMoveHistoryMenuItem.Text = global::StringTable.sj(137636163);
		this.stockMoveHistoryMenuItem.Click += new global::System.EventHandler(this.OpenStockMoveHistory);
		this.posMachinesMenuItem.Enabled = false;
		this.posMachinesMenuItem.Name = global::StringTable.sj(137635998);
		this.posMachinesMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.posMachinesMenuItem.Text = global::StringTable.sj(137635978);
		this.posMachinesMenuItem.Click += new global::System.EventHandler(this.OpenPosMachines);
		this.cashRegistersMenuItem.Enabled = false;
		this.cashRegistersMenuItem.Name = global::StringTable.sj(137636051);
		this.cashRegistersMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.cashRegistersMenuItem.Text = global::StringTable.sj(137636037);
		// cashRegistersMenuItem is both disabled and hidden, so both flags must change before the menu
		// can reach OpenCashRegisters.
		this.cashRegistersMenuItem.Visible = false;
		this.cashRegistersMenuItem.Click += new global::System.EventHandler(this.OpenCashRegisters);
		// dataSendMenuItem is already enabled but hidden. Showing it is enough to make OpenDataSend
		// reachable from the menu.
		this.dataSendMenuItem.Enabled = true;
		this.dataSendMenuItem.Name = global::StringTable.sj(137635874);
		this.dataSendMenuItem.Size = new global::System.Drawing.Size(242, 22);
		this.dataSendMenuItem.Text = global::StringTable.sj(137635865);
		this.dataSendMenuItem.Visible = false;
		this.dataSendMenuItem.Click += new global::System.EventHandler(this.OpenDataSend);
		this.moreSeparator2.Name = global::StringTable.sj(137635946);
		this.moreSeparator2.Size = new global::System.Drawing.Size(229, 6);
		this.importToolsMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.importBarcodesMenuItem,
			this.importProductsMenuItem
		});
		this.importToolsMenuItem.Name = global::StringTable.sj(137635904);
		this.importToolsMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.importToolsMenuItem.Text = global::StringTable.sj(137636784);
		this.importBarcodesMenuItem.Name = global::StringTable.sj(137636755);
		this.importBarcodesMenuItem.Size = new global::System.Drawing.Size(219, 22);
		this.importBarcodesMenuItem.Text = global::StringTable.sj(137636745);
		this.importBarcodesMenuItem.Click += new global::System.EventHandler(this.ImportBarcodes);
		this.importProductsMenuItem.Name = global::StringTable.sj(137636804);
		this.importProductsMenuItem.Size = new global::System.Drawing.Size(219, 22);
		this.importProductsMenuItem.Text = global::StringTable.sj(137636668);
		this.importProductsMenuItem.Click += new global::System.EventHandler(this.ImportProductsFromFile);
		this.exportToolsMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.exportBarcodesMenuItem,
			this.exportPosDataMenuItem,
			this.exportWarehouseDataMenuItem,
			this.exportProductsMenuItem
		});
		this.exportToolsMenuItem.Name = global::StringTable.sj(137636613);
		this.exportToolsMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.exportToolsMenuItem.Text = global::StringTable.sj(137636725);
		this.exportBarcodesMenuItem.Name = global::StringTable.sj(137636694);
		this.exportBarcodesMenuItem.Size = new global::System.Drawing.Size(305, 22);
		this.exportBarcodesMenuItem.Text = global::StringTable.sj(137636686);
		this.exportBarcodesMenuItem.Click += new global::System.EventHandler(this.ExportBarcodes);
		this.exportPosDataMenuItem.Name = global::StringTable.sj(137636485);
		this.exportPosDataMenuItem.Size = new global::System.Drawing.Size(305, 22);
		this.exportPosDataMenuItem.Text = global::StringTable.sj(137636607);
		this.exportPosDataMenuItem.Click += new global::System.EventHandler(this.ExportPosData);
		this.exportWarehouseDataMenuItem.Name = global::StringTable.sj(137636558);
		this.exportWarehouseDataMenuItem.Size = new global::System.Drawing.Size(305, 22);
		this.exportWarehouseDataMenuItem.Text = global::StringTable.sj(137636410);
		this.exportWarehouseDataMenuItem.Click += new global::System.EventHandler(this.ExportWarehouseData);
		this.exportProductsMenuItem.Name = global::StringTable.sj(137636473);
		this.exportProductsMenuItem.Size = new global::System.Drawing.Size(305, 22);
		this.exportProductsMenuItem.Text = global::StringTable.sj(137636433);
		this.exportProductsMenuItem.Click += new global::System.EventHandler(this.ExportProducts);
		this.syncVatMenuItem.Name = global::StringTable.sj(137637262);
		this.syncVatMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.syncVatMenuItem.Text = global::StringTable.sj(137640932);
		this.syncVatMenuItem.Click += new global::System.EventHandler(this.SyncWithVat);
		this.moreSeparator3.Name = global::StringTable.sj(137637369);
		this.moreSeparator3.Size = new global::System.Drawing.Size(229, 6);
		this.stockCountingMenuItem.Enabled = false;
		this.stockCountingMenuItem.Name = global::StringTable.sj(137637343);
		this.stockCountingMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.stockCountingMenuItem.Text = global::StringTable.sj(137637325);
		this.stockCountingMenuItem.Click += new global::System.EventHandler(this.OpenStockCounting);
		this.productReportsMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.productReportMenuItem,
			this.allProductReportMenuItem,
			this.zarlagaSummaryMenuItem
		});
		this.productReportsMenuItem.Name = global::StringTable.sj(137637158);
		this.productReportsMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.productReportsMenuItem.Text = global::StringTable.sj(137637137);
		this.productReportMenuItem.Enabled = false;
		this.productReportMenuItem.Name = global::StringTable.sj(137637134);
		this.productReportMenuItem.Size = new global::System.Drawing.Size(223, 22);
		this.productReportMenuItem.Text = global::StringTable.sj(137637240);
		this.productReportMenuItem.Click += new global::System.EventHandler(this.OpenProductReport);
		this.allProductReportMenuItem.Enabled = false;
		this.allProductReportMenuItem.Name = global::StringTable.sj(137637215);
		this.allProductReportMenuItem.Size = new global::System.Drawing.Size(223, 22);
		this.allProductReportMenuItem.Text = global::StringTable.sj(137637196);
		this.allProductReportMenuItem.Click += new global::System.EventHandler(this.OpenAllProductReport);
		this.zarlagaSummaryMenuItem.Enabled = false;
		this.zarlagaSummaryMenuItem.Name = global::StringTable.sj(137637033);
		this.zarlagaSummaryMenuItem.Size = new global::System.Drawing.Size(223, 22);
		this.zarlagaSummaryMenuItem.Text = global::StringTable.sj(137637006);
		this.zarlagaSummaryMenuItem.Click += new global::System.EventHandler(this.OpenZarlagaSummary);
		this.productEditorMenuItem.Enabled = false;
		this.productEditorMenuItem.Name = global::StringTable.sj(137637081);
		this.productEditorMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.productEditorMenuItem.Text = global::StringTable.sj(137636914);
		this.productEditorMenuItem.Click += new global::System.EventHandler(this.OpenProductEditor);
		this.productCategoriesMenuItem.Enabled = false;
		this.productCategoriesMenuItem.Name = global::StringTable.sj(137636889);
		this.productCategoriesMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.productCategoriesMenuItem.Text = global::StringTable.sj(137636979);
		this.productCategoriesMenuItem.Click += new global::System.EventHandler(this.OpenProductCategories);
		this.purchaseOrderSettingsMenuItem.Enabled = false;
		this.purchaseOrderSettingsMenuItem.Name = global::StringTable.sj(137636958);
		this.purchaseOrderSettingsMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.purchaseOrderSettingsMenuItem.Text = global::StringTable.sj(137636939);
		this.purchaseOrderSettingsMenuItem.Click += new global::System.EventHandler(this.OpenPurchaseOrderSettings);
		this.moreSeparator4.Name = global::StringTable.sj(137637782);
		this.moreSeparator4.Size = new global::System.Drawing.Size(229, 6);
		this.posMoveMenuItem.BackColor = global::System.Drawing.SystemColors.Control;
		this.posMoveMenuItem.Enabled = false;
		this.posMoveMenuItem.Name = global::StringTable.sj(137637773);
		this.posMoveMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.posMoveMenuItem.Text = global::StringTable.sj(137637884);
		this.posMoveMenuItem.Click += new global::System.EventHandler(this.OpenPosMove);
		this.stockMoveMenuItem.Enabled = false;
		this.stockMoveMenuItem.Name = global::StringTable.sj(137637841);
		this.stockMoveMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.stockMoveMenuItem.Text = global::StringTable.sj(137637825);
		this.stockMoveMenuItem.Click += new global::System.EventHandler(this.OpenStockMove);
		this.ordersMenuItem.BackColor = global::System.Drawing.Color.FromArgb(192, 255, 192);
		this.ordersMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.buyOrdersMenuItem,
			this.sentOrdersMenuItem,
			this.sellOrdersMenuItem,
			this.offerOrdersMenuItem
		});
		// Disabling a parent item also blocks its whole drop-down. buyOrdersMenuItem, sentOrdersMenuItem,
		// sellOrdersMenuItem and offerOrdersMenuItem can only be reached from the menu once both this
		// item and the child itself are enabled.
		this.ordersMenuItem.Enabled = false;
		this.ordersMenuItem.Name = global::StringTable.sj(137637668);
		this.ordersMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.ordersMenuItem.Text = global::StringTable.sj(137637653);
		this.buyOrdersMenuItem.BackColor = global::System.Drawing.Color.FromArgb(192, 255, 192);
		this.buyOrdersMenuItem.Enabled = false;
		this.buyOrdersMenuItem.Name = global::StringTable.sj(137637746);
		this.buyOrdersMenuItem.Size = new global::System.Drawing.Size(241, 22);
		this.buyOrdersMenuItem.Text = global::StringTable.sj(137637728);
		this.buyOrdersMenuItem.Click += new global::System.EventHandler(this.OpenBuyOrders);
		this.sentOrdersMenuItem.Enabled = false;
		this.sentOrdersMenuItem.Name = global::StringTable.sj(137637557);
		this.sentOrdersMenuItem.Size = new global::System.Drawing.Size(241, 22);
		this.sentOrdersMenuItem.Text = global::StringTable.sj(137637537);
		this.sentOrdersMenuItem.Click += new global::System.EventHandler(this.OpenSentOrders);
		this.sellOrdersMenuItem.Enabled = false;
		this.sellOrdersMenuItem.Name = global::StringTable.sj(137637514);
		this.sellOrdersMenuItem.Size = new global::System.Drawing.Size(241, 22);
		this.sellOrdersMenuItem.Text = global::StringTable.sj(137637602);
		this.sellOrdersMenuItem.Click += new global::System.EventHandler(this.OpenSellOrders);
		this.offerOrdersMenuItem.BackColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
		this.offerOrdersMenuItem.Enabled = false;
		this.offerOrdersMenuItem.Name = global::StringTable.sj(137637579);
		this.offerOrdersMenuItem.Size = new global::System.Drawing.Size(241, 22);
		this.offerOrdersMenuItem.Text = global::StringTable.sj(137637412);
		this.offerOrdersMenuItem.Click += new global::System.EventHandler(this.OpenOfferOrders);
		this.dotoodMoveMenuItem.Enabled = false;
		this.dotoodMoveMenuItem.Name = global::StringTable.sj(137637503);
		this.dotoodMoveMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.dotoodMoveMenuItem.Text = global::StringTable.sj(137637482);
		this.dotoodMoveMenuItem.Click += new global::System.EventHandler(this.OpenDotoodMove);
		this.zarlagaMoveMenuItem.Enabled = false;
		this.zarlagaMoveMenuItem.Name = global::StringTable.sj(137634227);
		this.zarlagaMoveMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.zarlagaMoveMenuItem.Text = global::StringTable.sj(137634210);
		this.zarlagaMoveMenuItem.Click += new global::System.EventHandler(this.OpenZarlagaMove);
		this.solioMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.solioMoveMenuItem,
			this.solioReportMenuItem
		});
		this.solioMenuItem.Name = global::StringTable.sj(137634205);
		this.solioMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.solioMenuItem.Text = global::StringTable.sj(137634190);
		this.solioMoveMenuItem.Enabled = false;
		this.solioMoveMenuItem.Name = global::StringTable.sj(137634301);
		this.solioMoveMenuItem.Size = new global::System.Drawing.Size(246, 22);
		this.solioMoveMenuItem.Text = global::StringTable.sj(137634263);
		this.solioMoveMenuItem.Click += new global::System.EventHandler(this.OpenSolioMove);
		this.solioReportMenuItem.Enabled = false;
		this.solioReportMenuItem.Name = global::StringTable.sj(137634110);
		this.solioReportMenuItem.Size = new global::System.Drawing.Size(246, 22);
		this.solioReportMenuItem.Text = global::StringTable.sj(137634088);
		this.solioReportMenuItem.Click += new global::System.EventHandler(this.OpenSolioReport);
		this.butsaaltMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.posMoveButsaaltMenuItem,
			this.stockMoveButsaaltMenuItem
		});
		this.butsaaltMenuItem.Name = global::StringTable.sj(137634149);
		this.butsaaltMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.butsaaltMenuItem.Text = global::StringTable.sj(137634131);
		this.posMoveButsaaltMenuItem.Enabled = false;
		this.posMoveButsaaltMenuItem.Name = global::StringTable.sj(137634126);
		this.posMoveButsaaltMenuItem.Size = new global::System.Drawing.Size(205, 22);
		this.posMoveButsaaltMenuItem.Text = global::StringTable.sj(137633957);
		this.posMoveButsaaltMenuItem.Click += new global::System.EventHandler(this.OpenPosMoveButsaalt);
		this.stockMoveButsaaltMenuItem.Enabled = false;
		this.stockMoveButsaaltMenuItem.Name = global::StringTable.sj(137634038);
		this.stockMoveButsaaltMenuItem.Size = new global::System.Drawing.Size(205, 22);
		this.stockMoveButsaaltMenuItem.Text = global::StringTable.sj(137634026);
		this.stockMoveButsaaltMenuItem.Click += new global::System.EventHandler(this.OpenStockMoveButsaalt);
		this.moreSeparator5.Name = global::StringTable.sj(137633849);
		this.moreSeparator5.Size = new global::System.Drawing.Size(229, 6);
		this.openingBalanceMenuItem.Enabled = false;
		this.openingBalanceMenuItem.Name = global::StringTable.sj(137633823);
		this.openingBalanceMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.openingBalanceMenuItem.Text = global::StringTable.sj(137633919);
		this.openingBalanceMenuItem.Click += new global::System.EventHandler(this.OpenOpeningBalance);
		this.journalsMenuItem.BackColor = global::System.Drawing.Color.FromArgb(192, 255, 192);
		this.journalsMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.journalMenuItem
		});
		this.journalsMenuItem.Name = global::StringTable.sj(137633868);
		this.journalsMenuItem.Size = new global::System.Drawing.Size(232, 22);
		this.journalsMenuItem.Text = global::StringTable.sj(137634746);
		this.journalMenuItem.Enabled = false;
		this.journalMenuItem.Name = global::StringTable.sj(137634705);
		this.journalMenuItem.Size = new global::System.Drawing.Size(160, 22);
		this.journalMenuItem.Text = global::StringTable.sj(137634701);
		this.journalMenuItem.Click += new global::System.EventHandler(this.OpenJournal);
		// The footer edits and labels are anchored top-right, so they move with the right edge as
		// one group. At design width changeEdit ends at 821 + 90 = 911, 6 px from 917. Each label
		// shares its edit's x (273, 389, 589, 705, 821), so moving one means moving its partner.
		// recordCountLabel, bottomMainPanel and statusStrip have no anchor and stay at the left.
		this.marginEdit.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.marginEdit.Location = new global::System.Drawing.Point(705, 27);
		this.marginEdit.Name = global::StringTable.sj(137634798);
		this.marginEdit.Properties.Appearance.BackColor = global::System.Drawing.Color.Gainsboro;
		this.marginEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		this.marginEdit.Properties.Appearance.ForeColor = global::System.Drawing.Color.Navy;
		this.marginEdit.Properties.Appearance.Options.UseBackColor = true;
		this.marginEdit.Properties.Appearance.Options.UseFont = true;
		this.marginEdit.Properties.Appearance.Options.UseForeColor = true;
		this.marginEdit.Properties.AppearanceReadOnly.BackColor = global::System.Drawing.Color.WhiteSmoke;
		this.marginEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
		this.marginEdit.Properties.AutoHeight = false;
		this.marginEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
		this.marginEdit.Properties.DisplayFormat.FormatString = global::StringTable.sj(137634783);
		this.marginEdit.Properties.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.marginEdit.Properties.EditFormat.FormatString = global::StringTable.sj(137634783);
		this.marginEdit.Properties.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.marginEdit.Properties.Mask.AutoComplete = global::DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
		this.marginEdit.Properties.Mask.EditMask = global::StringTable.sj(137634783);
		this.marginEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.marginEdit.Properties.NullText = global::StringTable.sj(137661255);
		// Precision sets how many decimal places the built-in calculator keeps for this box.
		this.marginEdit.Properties.Precision = 2;
		this.marginEdit.Properties.ReadOnly = true;
		this.marginEdit.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
		this.marginEdit.Size = new global::System.Drawing.Size(110, 30);
		this.marginEdit.TabIndex = 33;
		this.marginEdit.TabStop = false;
		this.marginLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.marginLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 11f, global::System.Drawing.FontStyle.Bold);
		this.marginLabel.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.marginLabel.Location = new global::System.Drawing.Point(821, 4);
		this.marginLabel.Name = global::StringTable.sj(137662697);
		this.marginLabel.Size = new global::System.Drawing.Size(67, 18);
		this.marginLabel.TabIndex = 38;
		this.marginLabel.Text = global::StringTable.sj(137634758);
		this.discountLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.discountLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 11f, global::System.Drawing.FontStyle.Bold);
		this.discountLabel.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.discountLabel.Location = new global::System.Drawing.Point(705, 4);
		this.discountLabel.Name = global::StringTable.sj(137670743);
		this.discountLabel.Size = new global::System.Drawing.Size(51, 18);
		this.discountLabel.TabIndex = 37;
		this.discountLabel.Text = global::StringTable.sj(137634621);
		this.taxLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.taxLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 11f, global::System.Drawing.FontStyle.Bold);
		this.taxLabel.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.taxLabel.Location = new global::System.Drawing.Point(589, 4);
		this.taxLabel.Name = global::StringTable.sj(137663371);
		this.taxLabel.Size = new global::System.Drawing.Size(73, 18);
		this.taxLabel.TabIndex = 36;
		this.taxLabel.Text = global::StringTable.sj(137634600);
		this.changeEdit.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.changeEdit.Location = new global::System.Drawing.Point(821, 27);
		this.changeEdit.Name = global::StringTable.sj(137634573);
		this.changeEdit.Properties.Appearance.BackColor = global::System.Drawing.Color.Gainsboro;
		this.changeEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		this.changeEdit.Properties.Appearance.ForeColor = global::System.Drawing.Color.Navy;
		this.changeEdit.Properties.Appearance.Options.UseBackColor = true;
		this.changeEdit.Properties.Appearance.Options.UseFont = true;
		this.changeEdit.Properties.Appearance.Options.UseForeColor = true;
		this.changeEdit.Properties.AppearanceReadOnly.BackColor = global::System.Drawing.Color.WhiteSmoke;
		this.changeEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
		this.changeEdit.Properties.AutoHeight = false;
		this.changeEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
		this.changeEdit.Properties.DisplayFormat.FormatString = global::StringTable.sj(137634783);
		this.changeEdit.Properties.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.changeEdit.Properties.EditFormat.FormatString = global::StringTable.sj(137634783);
		this.changeEdit.Properties.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.changeEdit.Properties.Mask.AutoComplete = global::DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
		this.changeEdit.Properties.Mask.EditMask = global::StringTable.sj(137634783);
		this.changeEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.changeEdit.Properties.NullText = global::StringTable.sj(137661255);
		this.changeEdit.Properties.Precision = 2;
		this.changeEdit.Properties.ReadOnly = true;
		this.changeEdit.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
		this.changeEdit.Size = new global::System.Drawing.Size(90, 30);
		this.changeEdit.TabIndex = 35;
		this.changeEdit.TabStop = false;
		this.profitEdit.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.profitEdit.EditValue = new decimal(new int[]
		{
			0,
			0,
			0,
			0
		});
		this.profitEdit.Location = new global::System.Drawing.Point(589, 27);
		this.profitEdit.Name = global::StringTable.sj(137634684);
		this.profitEdit.Properties.Appearance.BackColor = global::System.Drawing.Color.Gainsboro;
		this.profitEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		this.profitEdit.Properties.Appearance.ForeColor = global::System.Drawing.Color.Navy;
		this.profitEdit.Properties.Appearance.Options.UseBackColor = true;
		this.profitEdit.Properties.Appearance.Options.UseFont = true;
		this.profitEdit.Properties.Appearance.Options.UseForeColor = true;
		this.profitEdit.Properties.AppearanceReadOnly.BackColor = global::System.Drawing.Color.WhiteSmoke;
		this.profitEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
		this.profitEdit.Properties.AutoHeight = false;
		this.profitEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
		this.profitEdit.Properties.DisplayFormat.FormatString = global::StringTable.sj(137634783);
		this.profitEdit.Properties.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.profitEdit.Properties.EditFormat.FormatString = global::StringTable.sj(137634783);
		this.profitEdit.Properties.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.profitEdit.Properties.Mask.AutoComplete = global::DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
		this.profitEdit.Properties.Mask.EditMask = global::StringTable.sj(137634783);
		this.profitEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.profitEdit.Properties.NullText = global::StringTable.sj(137661255);
		this.profitEdit.Properties.Precision = 2;
		this.profitEdit.Properties.ReadOnly = true;
		this.profitEdit.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
		this.profitEdit.Size = new global::System.Drawing.Size(110, 30);
		this.profitEdit.TabIndex = 34;
		this.profitEdit.TabStop = false;
		this.profitLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.profitLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 11f);
		this.profitLabel.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.profitLabel.Location = new global::System.Drawing.Point(570, 35);
		this.profitLabel.Name = global::StringTable.sj(137634670);
		this.profitLabel.Size = new global::System.Drawing.Size(13, 17);
		this.profitLabel.TabIndex = 32;
		this.profitLabel.Text = global::StringTable.sj(137670723);
		this.marginPercentEdit.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.marginPercentEdit.Location = new global::System.Drawing.Point(505, 27);
		this.marginPercentEdit.Name = global::StringTable.sj(137634654);
		this.marginPercentEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		this.marginPercentEdit.Properties.Appearance.ForeColor = global::System.Drawing.Color.Navy;
		this.marginPercentEdit.Properties.Appearance.Options.UseFont = true;
		this.marginPercentEdit.Properties.Appearance.Options.UseForeColor = true;
		this.marginPercentEdit.Properties.AppearanceReadOnly.BackColor = global::System.Drawing.Color.WhiteSmoke;
		this.marginPercentEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
		this.marginPercentEdit.Properties.AutoHeight = false;
		this.marginPercentEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
		this.marginPercentEdit.Properties.DisplayFormat.FormatString = global::StringTable.sj(137670752);
		this.marginPercentEdit.Properties.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.marginPercentEdit.Properties.EditFormat.FormatString = global::StringTable.sj(137670752);
		this.marginPercentEdit.Properties.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.marginPercentEdit.Properties.Mask.AutoComplete = global::DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
		this.marginPercentEdit.Properties.Mask.EditMask = global::StringTable.sj(137670752);
		this.marginPercentEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.marginPercentEdit.Properties.NullText = global::StringTable.sj(137634484);
		this.marginPercentEdit.Properties.ReadOnly = true;
		this.marginPercentEdit.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
		this.marginPercentEdit.Size = new global::System.Drawing.Size(62, 30);
		this.marginPercentEdit.TabIndex = 31;
		this.marginPercentEdit.TabStop = false;
		this.salesEdit.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.salesEdit.Location = new global::System.Drawing.Point(389, 27);
		this.salesEdit.Name = global::StringTable.sj(137634490);
		this.salesEdit.Properties.Appearance.BackColor = global::System.Drawing.Color.Gainsboro;
		this.salesEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		this.salesEdit.Properties.Appearance.ForeColor = global::System.Drawing.Color.Navy;
		this.salesEdit.Properties.Appearance.Options.UseBackColor = true;
		this.salesEdit.Properties.Appearance.Options.UseFont = true;
		this.salesEdit.Properties.Appearance.Options.UseForeColor = true;
		this.salesEdit.Properties.AppearanceReadOnly.BackColor = global::System.Drawing.Color.WhiteSmoke;
		this.salesEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
		this.salesEdit.Properties.AutoHeight = false;
		this.salesEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
		this.salesEdit.Properties.DisplayFormat.FormatString = global::StringTable.sj(137634783);
		this.salesEdit.Properties.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.salesEdit.Properties.EditFormat.FormatString = global::StringTable.sj(137634783);
		this.salesEdit.Properties.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.salesEdit.Properties.Mask.AutoComplete = global::DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
		this.salesEdit.Properties.Mask.EditMask = global::StringTable.sj(137634783);
		this.salesEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.salesEdit.Properties.NullText = global::StringTable.sj(137661255);
		this.salesEdit.Properties.ReadOnly = true;
		this.salesEdit.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
		this.salesEdit.Size = new global::System.Drawing.Size(110, 30);
		this.salesEdit.TabIndex = 29;
		this.salesEdit.TabStop = false;
		this.salesLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.salesLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 11f, global::System.Drawing.FontStyle.Bold);
		this.salesLabel.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.salesLabel.Location = new global::System.Drawing.Point(389, 4);
		this.salesLabel.Name = global::StringTable.sj(137634472);
		this.salesLabel.Size = new global::System.Drawing.Size(75, 18);
		this.salesLabel.TabIndex = 30;
		this.salesLabel.Text = global::StringTable.sj(137634439);
		this.costLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.costLabel.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 11f, global::System.Drawing.FontStyle.Bold);
		this.costLabel.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.costLabel.Location = new global::System.Drawing.Point(273, 4);
		this.costLabel.Name = global::StringTable.sj(137678621);
		this.costLabel.Size = new global::System.Drawing.Size(74, 18);
		this.costLabel.TabIndex = 28;
		this.costLabel.Text = global::StringTable.sj(137634558);
		this.costEdit.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.costEdit.EditValue = new decimal(new int[]
		{
			0,
			0,
			0,
			0
		});
		this.costEdit.Location = new global::System.Drawing.Point(273, 27);
		this.costEdit.Name = global::StringTable.sj(137634515);
		this.costEdit.Properties.Appearance.BackColor = global::System.Drawing.Color.Gainsboro;
		this.costEdit.Properties.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137668746), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
		this.costEdit.Properties.Appearance.ForeColor = global::System.Drawing.Color.Navy;
		this.costEdit.Properties.Appearance.Options.UseBackColor = true;
		this.costEdit.Properties.Appearance.Options.UseFont = true;
		this.costEdit.Properties.Appearance.Options.UseForeColor = true;
		this.costEdit.Properties.AppearanceReadOnly.BackColor = global::System.Drawing.Color.WhiteSmoke;
		this.costEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
		this.costEdit.Properties.AutoHeight = false;
		this.costEdit.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
		this.costEdit.Properties.DisplayFormat.FormatString = global::StringTable.sj(137634783);
		this.costEdit.Properties.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.costEdit.Properties.EditFormat.FormatString = global::StringTable.sj(137634783);
		this.costEdit.Properties.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
		this.costEdit.Properties.Mask.AutoComplete = global::DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
		this.costEdit.Properties.Mask.EditMask = global::StringTable.sj(137634783);
		this.costEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.costEdit.Properties.NullText = global::StringTable.sj(137661255);
		this.costEdit.Properties.Precision = 2;
		this.costEdit.Properties.ReadOnly = true;
		this.costEdit.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
		this.costEdit.Size = new global::System.Drawing.Size(110, 30);
		this.costEdit.TabIndex = 27;
		this.costEdit.TabStop = false;
		this.summaryPanel.Appearance.BackColor = global::System.Drawing.Color.FromArgb(81, 158, 217);
		this.summaryPanel.Appearance.Options.UseBackColor = true;
		this.summaryPanel.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.summaryPanel.Controls.Add(this.eJorButton);
		this.summaryPanel.Controls.Add(this.printPaperSizeButton);
		this.summaryPanel.Controls.Add(this.repeatLastSaleButton);
		this.summaryPanel.Controls.Add(this.cashRegistersButton);
		this.summaryPanel.Controls.Add(this.logoPicture);
		this.summaryPanel.Controls.Add(this.importFromWarehouseButton);
		this.summaryPanel.Controls.Add(this.priceTagsButton);
		this.summaryPanel.Controls.Add(this.photoPanelButton);
		this.summaryPanel.Controls.Add(this.priceViewButton);
		this.summaryPanel.Controls.Add(this.fixedDiscountButton);
		this.summaryPanel.Controls.Add(this.deleteRowButton);
		this.summaryPanel.Controls.Add(this.editQtyButton);
		this.summaryPanel.Controls.Add(this.printLastReceiptButton);
		this.summaryPanel.Controls.Add(this.payButton);
		this.summaryPanel.Controls.Add(this.deleteAllButton);
		this.summaryPanel.Dock = global::System.Windows.Forms.DockStyle.Top;
		this.summaryPanel.Location = new global::System.Drawing.Point(0, 0);
		this.summaryPanel.Name = global::StringTable.sj(137664921);
		this.summaryPanel.Size = new global::System.Drawing.Size(917, 38);
		this.summaryPanel.TabIndex = 3;
		this.eJorButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.eJorButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.eJorButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.eJorButton.Appearance.Options.UseBackColor = true;
		this.eJorButton.Appearance.Options.UseBorderColor = true;
		this.eJorButton.Appearance.Options.UseForeColor = true;
		this.eJorButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.eJorButton.Location = new global::System.Drawing.Point(409, 8);
		this.eJorButton.Name = global::StringTable.sj(137634501);
		this.eJorButton.Size = new global::System.Drawing.Size(42, 23);
		this.eJorButton.TabIndex = 56;
		this.eJorButton.Text = global::StringTable.sj(137634356);
		// eJorButton starts hidden, so ProcessOrderDialog can be reached from it only after
		// code shows the button.
		this.eJorButton.Visible = false;
		this.eJorButton.Click += new global::System.EventHandler(this.ProcessOrderDialog);
		// The right-anchored toolbar buttons are 24 px wide and spaced every 27 px: cashRegistersButton at
		// 639, printPaperSizeButton 666, importFromWarehouseButton 693, priceTagsButton 720, photoPanelButton 747 and
		// priceViewButton 774. logoPicture then runs from 805 to 910, 7 px short of 917. Anchoring
		// keeps this group against the right edge when the window maximizes, while deleteAllButton
		// through eJorButton have no anchor and stay at the left.
		this.printPaperSizeButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.printPaperSizeButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.printPaperSizeButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.printPaperSizeButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.printPaperSizeButton.Appearance.Options.UseBackColor = true;
		this.printPaperSizeButton.Appearance.Options.UseBorderColor = true;
		this.printPaperSizeButton.Appearance.Options.UseForeColor = true;
		this.printPaperSizeButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.printPaperSizeButton.ImageLocation = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
		this.printPaperSizeButton.Location = new global::System.Drawing.Point(666, 8);
		this.printPaperSizeButton.Name = global::StringTable.sj(137634341);
		this.printPaperSizeButton.Size = new global::System.Drawing.Size(24, 23);
		this.printPaperSizeButton.TabIndex = 55;
		this.printPaperSizeButton.ToolTip = global::StringTable.sj(137634333);
		this.printPaperSizeButton.Click += new global::System.EventHandler(this.PrintWithPaperSize);
		this.repeatLastSaleButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.repeatLastSaleButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.repeatLastSaleButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.repeatLastSaleButton.Appearance.Options.UseBackColor = true;
		this.repeatLastSaleButton.Appearance.Options.UseBorderColor = true;
		this.repeatLastSaleButton.Appearance.Options.UseForeColor = true;
		this.repeatLastSaleButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.repeatLastSaleButton.Location = new global::System.Drawing.Point(355, 8);
		this.repeatLastSaleButton.Name = global::StringTable.sj(137634380);
		this.repeatLastSaleButton.Size = new global::System.Drawing.Size(24, 23);
		this.repeatLastSaleButton.TabIndex = 54;
		this.repeatLastSaleButton.Text = global::StringTable.sj(137635233);
		this.repeatLastSaleButton.ToolTip = global::StringTable.sj(137635241);
		this.repeatLastSaleButton.Click += new global::System.EventHandler(this.RepeatLastSale);
		this.cashRegistersButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.cashRegistersButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.cashRegistersButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.cashRegistersButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.cashRegistersButton.Appearance.Options.UseBackColor = true;
		this.cashRegistersButton.Appearance.Options.UseBorderColor = true;
		this.cashRegistersButton.Appearance.Options.UseForeColor = true;
		this.cashRegistersButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.cashRegistersButton.ImageLocation = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
		this.cashRegistersButton.Location = new global::System.Drawing.Point(639, 8);
		this.cashRegistersButton.Name = global::StringTable.sj(137635274);
		this.cashRegistersButton.Size = new global::System.Drawing.Size(24, 23);
		this.cashRegistersButton.TabIndex = 52;
		this.cashRegistersButton.ToolTip = global::StringTable.sj(137635129);
		// cashRegistersButton starts hidden, so OpenCashRegistersClick can be reached from it only after code
		// shows the button.
		this.cashRegistersButton.Visible = false;
		this.cashRegistersButton.Click += new global::System.EventHandler(this.OpenCashRegistersClick);
		this.logoPicture.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.logoPicture.Cursor = global::System.Windows.Forms.Cursors.Hand;
		this.logoPicture.Location = new global::System.Drawing.Point(805, 7);
		this.logoPicture.Name = global::StringTable.sj(137671049);
		this.logoPicture.Properties.Appearance.BackColor = global::System.Drawing.Color.Transparent;
		this.logoPicture.Properties.Appearance.Options.UseBackColor = true;
		this.logoPicture.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.logoPicture.Size = new global::System.Drawing.Size(105, 25);
		this.logoPicture.TabIndex = 51;
		this.logoPicture.ToolTip = global::StringTable.sj(137671141);
		this.logoPicture.Click += new global::System.EventHandler(this.OpenThirdPartyApp);
		this.logoPicture.MouseLeave += new global::System.EventHandler(this.HidePhotoBorder);
		// MouseHover fires once per entry, after the system hover delay, not continuously. It is
		// paired with the MouseLeave handler above.
		this.logoPicture.MouseHover += new global::System.EventHandler(this.ShowPhotoBorder);
		this.importFromWarehouseButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.importFromWarehouseButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.importFromWarehouseButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.importFromWarehouseButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.importFromWarehouseButton.Appearance.Options.UseBackColor = true;
		this.importFromWarehouseButton.Appearance.Options.UseBorderColor = true;
		this.importFromWarehouseButton.Appearance.Options.UseForeColor = true;
		this.importFromWarehouseButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.importFromWarehouseButton.ImageLocation = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
		this.importFromWarehouseButton.Location = new global::System.Drawing.Point(693, 8);
		this.importFromWarehouseButton.Name = global::StringTable.sj(137635084);
		this.importFromWarehouseButton.Size = new global::System.Drawing.Size(24, 23);
		this.importFromWarehouseButton.TabIndex = 50;
		this.importFromWarehouseButton.ToolTip = global::StringTable.sj(137635194);
		this.importFromWarehouseButton.Click += new global::System.EventHandler(this.ImportFromWarehouse);
		this.priceTagsButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.priceTagsButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.priceTagsButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.priceTagsButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.priceTagsButton.Appearance.Options.UseBackColor = true;
		this.priceTagsButton.Appearance.Options.UseBorderColor = true;
		this.priceTagsButton.Appearance.Options.UseForeColor = true;
		this.priceTagsButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.priceTagsButton.ImageLocation = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
		this.priceTagsButton.Location = new global::System.Drawing.Point(720, 8);
		this.priceTagsButton.Name = global::StringTable.sj(137635149);
		this.priceTagsButton.Size = new global::System.Drawing.Size(24, 23);
		this.priceTagsButton.TabIndex = 49;
		this.priceTagsButton.Text = global::StringTable.sj(137635002);
		this.priceTagsButton.ToolTip = global::StringTable.sj(137634977);
		this.priceTagsButton.Click += new global::System.EventHandler(this.PrintPriceTags);
		this.photoPanelButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.photoPanelButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.photoPanelButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.photoPanelButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.photoPanelButton.Appearance.Options.UseBackColor = true;
		this.photoPanelButton.Appearance.Options.UseBorderColor = true;
		this.photoPanelButton.Appearance.Options.UseForeColor = true;
		this.photoPanelButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.photoPanelButton.ImageLocation = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
		this.photoPanelButton.Location = new global::System.Drawing.Point(747, 8);
		this.photoPanelButton.Name = global::StringTable.sj(137635056);
		this.photoPanelButton.Size = new global::System.Drawing.Size(24, 23);
		this.photoPanelButton.TabIndex = 47;
		this.photoPanelButton.ToolTip = global::StringTable.sj(137635027);
		this.photoPanelButton.Click += new global::System.EventHandler(this.ToggleProductPhotoPanel);
		this.priceViewButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		this.priceViewButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.priceViewButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.priceViewButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.priceViewButton.Appearance.Options.UseBackColor = true;
		this.priceViewButton.Appearance.Options.UseBorderColor = true;
		this.priceViewButton.Appearance.Options.UseForeColor = true;
		this.priceViewButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.priceViewButton.Location = new global::System.Drawing.Point(774, 8);
		this.priceViewButton.Name = global::StringTable.sj(137634816);
		this.priceViewButton.Size = new global::System.Drawing.Size(24, 23);
		this.priceViewButton.TabIndex = 46;
		this.priceViewButton.Text = global::StringTable.sj(137637945);
		this.priceViewButton.ToolTip = global::StringTable.sj(137634943);
		this.priceViewButton.Click += new global::System.EventHandler(this.ShowPriceView);
		this.fixedDiscountButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.fixedDiscountButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.fixedDiscountButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.fixedDiscountButton.Appearance.Options.UseBackColor = true;
		this.fixedDiscountButton.Appearance.Options.UseBorderColor = true;
		this.fixedDiscountButton.Appearance.Options.UseForeColor = true;
		this.fixedDiscountButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.fixedDiscountButton.Location = new global::System.Drawing.Point(382, 8);
		this.fixedDiscountButton.Name = global::StringTable.sj(137634888);
		this.fixedDiscountButton.Size = new global::System.Drawing.Size(24, 23);
		this.fixedDiscountButton.TabIndex = 39;
		this.fixedDiscountButton.Text = global::StringTable.sj(137635768);
		this.fixedDiscountButton.ToolTip = global::StringTable.sj(137635759);
		this.fixedDiscountButton.Click += new global::System.EventHandler(this.ApplyFixedDiscount);
		this.deleteRowButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.deleteRowButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.deleteRowButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.deleteRowButton.Appearance.Options.UseBackColor = true;
		this.deleteRowButton.Appearance.Options.UseBorderColor = true;
		this.deleteRowButton.Appearance.Options.UseForeColor = true;
		this.deleteRowButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.deleteRowButton.Location = new global::System.Drawing.Point(242, 8);
		this.deleteRowButton.Name = global::StringTable.sj(137635604);
		this.deleteRowButton.Size = new global::System.Drawing.Size(24, 23);
		this.deleteRowButton.TabIndex = 32;
		this.deleteRowButton.Text = global::StringTable.sj(137635589);
		this.deleteRowButton.ToolTip = global::StringTable.sj(137635596);
		this.deleteRowButton.Click += new global::System.EventHandler(this.DeleteFocusedRowClick);
		this.editQtyButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.editQtyButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.editQtyButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.editQtyButton.Appearance.Options.UseBackColor = true;
		this.editQtyButton.Appearance.Options.UseBorderColor = true;
		this.editQtyButton.Appearance.Options.UseForeColor = true;
		this.editQtyButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.editQtyButton.Location = new global::System.Drawing.Point(143, 8);
		this.editQtyButton.Name = global::StringTable.sj(137635657);
		this.editQtyButton.Size = new global::System.Drawing.Size(96, 23);
		this.editQtyButton.TabIndex = 31;
		this.editQtyButton.Text = global::StringTable.sj(137635513);
		this.editQtyButton.ToolTip = global::StringTable.sj(137635480);
		this.editQtyButton.Click += new global::System.EventHandler(this.EditFocusedRowQtyClick);
		this.printLastReceiptButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.printLastReceiptButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.printLastReceiptButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.printLastReceiptButton.Appearance.Options.UseBackColor = true;
		this.printLastReceiptButton.Appearance.Options.UseBorderColor = true;
		this.printLastReceiptButton.Appearance.Options.UseForeColor = true;
		this.printLastReceiptButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.printLastReceiptButton.Location = new global::System.Drawing.Point(269, 8);
		this.printLastReceiptButton.Name = global::StringTable.sj(137635531);
		this.printLastReceiptButton.Size = new global::System.Drawing.Size(83, 23);
		this.printLastReceiptButton.TabIndex = 29;
		this.printLastReceiptButton.Text = global::StringTable.sj(137635385);
		this.printLastReceiptButton.ToolTip = global::StringTable.sj(137635356);
		this.printLastReceiptButton.Click += new global::System.EventHandler(this.PrintLastReceipt);
		this.payButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.payButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.payButton.Appearance.Font = new global::System.Drawing.Font(global::StringTable.sj(137664987), 8.25f, global::System.Drawing.FontStyle.Bold);
		this.payButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.payButton.Appearance.Options.UseBackColor = true;
		this.payButton.Appearance.Options.UseBorderColor = true;
		this.payButton.Appearance.Options.UseFont = true;
		this.payButton.Appearance.Options.UseForeColor = true;
		this.payButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.payButton.Location = new global::System.Drawing.Point(60, 8);
		this.payButton.Name = global::StringTable.sj(137635435);
		this.payButton.Size = new global::System.Drawing.Size(80, 23);
		this.payButton.TabIndex = 28;
		this.payButton.Text = global::StringTable.sj(137635420);
		this.payButton.ToolTip = global::StringTable.sj(137648561);
		this.payButton.Click += new global::System.EventHandler(this.ConfirmReceipt);
		this.deleteAllButton.Appearance.BackColor = global::System.Drawing.Color.SteelBlue;
		this.deleteAllButton.Appearance.BorderColor = global::System.Drawing.Color.SteelBlue;
		this.deleteAllButton.Appearance.ForeColor = global::System.Drawing.Color.White;
		this.deleteAllButton.Appearance.Options.UseBackColor = true;
		this.deleteAllButton.Appearance.Options.UseBorderColor = true;
		this.deleteAllButton.Appearance.Options.UseForeColor = true;
		this.deleteAllButton.ButtonStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Flat;
		this.deleteAllButton.Location = new global::System.Drawing.Point(8, 8);
		this.deleteAllButton.Name = global::StringTable.sj(137648514);
		this.deleteAllButton.Size = new global::System.Drawing.Size(49, 23);
		this.deleteAllButton.TabIndex = 27;
		this.deleteAllButton.Text = global::StringTable.sj(137648628);
		this.deleteAllButton.Click += new global::System.EventHandler(this.DeleteAllRows);
		this.importFileDialog.DefaultExt = global::StringTable.sj(137648613);
		// DefaultExt is added to a typed file name that has no extension, because AddExtension
		// keeps its default of true. Neither dialog is created with the components container.
		this.saveFileDialog.DefaultExt = global::StringTable.sj(137648590);
		this.saveFileDialog.FileName = global::StringTable.sj(137648436);
		this.saveFileDialog.Tag = global::StringTable.sj(137648413);
		this.saveFileDialog.Title = global::StringTable.sj(137648436);
		// updateWorker leaves WorkerSupportsCancellation false, so calling CancelAsync on it
		// throws InvalidOperationException. RunUpdateWork runs on a thread-pool thread and must
		// not touch controls. ShowUpdateResult is raised through the synchronization context
		// captured at RunWorkerAsync, which is the UI thread when the worker is started from a
		// handler of this form.
		this.updateWorker.DoWork += new global::System.ComponentModel.DoWorkEventHandler(this.RunUpdateWork);
		this.updateWorker.RunWorkerCompleted += new global::System.ComponentModel.RunWorkerCompletedEventHandler(this.ShowUpdateResult);
		// 1000 ms, so one tick per second. Enabled is not set, so the timer starts stopped and
		// OnTick runs only after code starts it. This is the Windows Forms timer: ticks arrive on
		// the UI thread, and a slow handler holds up input.
		this.refreshTimer.Interval = 1000;
		this.refreshTimer.Tick += new global::System.EventHandler(this.OnTick);
		this.contextMenu.ImageScalingSize = new global::System.Drawing.Size(20, 20);
		this.contextMenu.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.focusBarcodeMenuItem,
			this.focusNameMenuItem,
			this.printLastReceiptMenuItem,
			this.confirmReceiptMenuItem,
			this.contextSeparator1,
			this.editQtyMenuItem,
			this.deleteRowMenuItem,
			this.contextSeparator2,
			this.fixedDiscountMenuItem,
			this.printWithoutVatMenuItem,
			this.documentEditorMenuItem,
			this.priceViewMenuItem,
			this.printInvoiceMenuItem,
			this.printCashReceiptMenuItem,
			this.quantityDialogMenuItem,
			this.printPriceTagsMenuItem,
			this.repeatLastSaleMenuItem
		});
		this.contextMenu.Name = global::StringTable.sj(137648500);
		this.contextMenu.Size = new global::System.Drawing.Size(368, 346);
		this.focusBarcodeMenuItem.Name = global::StringTable.sj(137648492);
		this.focusBarcodeMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F4;
		this.focusBarcodeMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.focusBarcodeMenuItem.Text = global::StringTable.sj(137648453);
		this.focusBarcodeMenuItem.Click += new global::System.EventHandler(this.FocusBarcodeField);
		this.focusNameMenuItem.Name = global::StringTable.sj(137648292);
		this.focusNameMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F5;
		this.focusNameMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.focusNameMenuItem.Text = global::StringTable.sj(137648281);
		this.focusNameMenuItem.Click += new global::System.EventHandler(this.FocusNameField);
		this.printLastReceiptMenuItem.Name = global::StringTable.sj(137648366);
		// F12 here and F11 on printWithoutVatMenuItem show the same text id, which printLastReceiptButton also uses
		// as its tooltip. The two items still run different handlers.
		this.printLastReceiptMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F12;
		this.printLastReceiptMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.printLastReceiptMenuItem.Text = global::StringTable.sj(137635356);
		this.printLastReceiptMenuItem.Click += new global::System.EventHandler(this.PrintLastReceiptClick);
		this.confirmReceiptMenuItem.Name = global::StringTable.sj(137648347);
		this.confirmReceiptMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F2;
		this.confirmReceiptMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.confirmReceiptMenuItem.Text = global::StringTable.sj(137648331);
		this.confirmReceiptMenuItem.Click += new global::System.EventHandler(this.ConfirmReceiptClick);
		this.contextSeparator1.Name = global::StringTable.sj(137648170);
		this.contextSeparator1.Size = new global::System.Drawing.Size(364, 6);
		this.editQtyMenuItem.Name = global::StringTable.sj(137648128);
		this.editQtyMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F7;
		this.editQtyMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.editQtyMenuItem.Text = global::StringTable.sj(137648255);
		this.editQtyMenuItem.Click += new global::System.EventHandler(this.EditFocusedRowQty);
		this.deleteRowMenuItem.Name = global::StringTable.sj(137648214);
		this.deleteRowMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F8;
		this.deleteRowMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.deleteRowMenuItem.Text = global::StringTable.sj(137648198);
		this.deleteRowMenuItem.Click += new global::System.EventHandler(this.DeleteFocusedRow);
		this.contextSeparator2.Name = global::StringTable.sj(137649077);
		this.contextSeparator2.Size = new global::System.Drawing.Size(364, 6);
		this.fixedDiscountMenuItem.Name = global::StringTable.sj(137649067);
		this.fixedDiscountMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F6;
		this.fixedDiscountMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.fixedDiscountMenuItem.Text = global::StringTable.sj(137649050);
		this.fixedDiscountMenuItem.Click += new global::System.EventHandler(this.ApplyFixedDiscountClick);
		this.printWithoutVatMenuItem.Name = global::StringTable.sj(137648953);
		this.printWithoutVatMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F11;
		this.printWithoutVatMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.printWithoutVatMenuItem.Text = global::StringTable.sj(137635356);
		this.printWithoutVatMenuItem.Click += new global::System.EventHandler(this.PrintReceiptWithoutVat);
		this.documentEditorMenuItem.Name = global::StringTable.sj(137648915);
		this.documentEditorMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F10;
		this.documentEditorMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.documentEditorMenuItem.Text = global::StringTable.sj(137648908);
		this.documentEditorMenuItem.Click += new global::System.EventHandler(this.OpenDocumentEditorClick);
		this.priceViewMenuItem.Name = global::StringTable.sj(137648977);
		this.priceViewMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F9;
		this.priceViewMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.priceViewMenuItem.Text = global::StringTable.sj(137648975);
		this.priceViewMenuItem.Click += new global::System.EventHandler(this.ShowPriceViewClick);
		this.printInvoiceMenuItem.Name = global::StringTable.sj(137648806);
		// Keys.D2 is the 2 on the main key row. Ctrl with keypad 2 sends Keys.NumPad2 and does not
		// match. The same holds for D3, D4 and D5 below.
		this.printInvoiceMenuItem.ShortcutKeys = (global::System.Windows.Forms.Keys.Control | global::System.Windows.Forms.Keys.D2);
		this.printInvoiceMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.printInvoiceMenuItem.Text = global::StringTable.sj(137648784);
		this.printInvoiceMenuItem.Click += new global::System.EventHandler(this.PrintInvoiceClick);
		this.printCashReceiptMenuItem.Name = global::StringTable.sj(137648889);
		this.printCashReceiptMenuItem.ShortcutKeys = (global::System.Windows.Forms.Keys.Control | global::System.Windows.Forms.Keys.D3);
		this.printCashReceiptMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.printCashReceiptMenuItem.Text = global::StringTable.sj(137648848);
		this.printCashReceiptMenuItem.Click += new global::System.EventHandler(this.PrintCashReceiptClick);
		this.quantityDialogMenuItem.Name = global::StringTable.sj(137648657);
		this.quantityDialogMenuItem.ShortcutKeys = (global::System.Windows.Forms.Keys.Control | global::System.Windows.Forms.Keys.D4);
		this.quantityDialogMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.quantityDialogMenuItem.Text = global::StringTable.sj(137648654);
		this.quantityDialogMenuItem.Click += new global::System.EventHandler(this.ShowQuantityDialogClick);
		this.printPriceTagsMenuItem.Name = global::StringTable.sj(137648723);
		this.printPriceTagsMenuItem.ShortcutKeys = (global::System.Windows.Forms.Keys.Control | global::System.Windows.Forms.Keys.D5);
		this.printPriceTagsMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.printPriceTagsMenuItem.Text = global::StringTable.sj(137648719);
		this.printPriceTagsMenuItem.Click += new global::System.EventHandler(this.PrintPriceTagsClick);
		this.repeatLastSaleMenuItem.Name = global::StringTable.sj(137649536);
		// Key flags combine by bitwise OR, so their order does not matter: L | Control is the same
		// value as Control | L, which is Ctrl+L.
		this.repeatLastSaleMenuItem.ShortcutKeys = (global::System.Windows.Forms.Keys.L | global::System.Windows.Forms.Keys.Control);
		this.repeatLastSaleMenuItem.Size = new global::System.Drawing.Size(367, 22);
		this.repeatLastSaleMenuItem.Text = global::StringTable.sj(137649636);
		this.repeatLastSaleMenuItem.Click += new global::System.EventHandler(this.RepeatLastSaleClick);
		// backupWorker and vatSendWorker accept CancelAsync, but that only sets CancellationPending.
		// BackupDatabaseAndPrune and SendDataInBackground stop only if they check it.
		// WorkerReportsProgress is false on all three workers, so calling ReportProgress throws
		// InvalidOperationException.
		this.backupWorker.WorkerSupportsCancellation = true;
		this.backupWorker.DoWork += new global::System.ComponentModel.DoWorkEventHandler(this.BackupDatabaseAndPrune);
		this.vatSendWorker.WorkerSupportsCancellation = true;
		this.vatSendWorker.DoWork += new global::System.ComponentModel.DoWorkEventHandler(this.SendDataInBackground);
		// No Interval is set, so the Windows Forms default of 100 ms applies. That is ten
		// DispatchJobs calls per second once the timer is started. Like refreshTimer, it starts
		// stopped and ticks on the UI thread.
		this.jobTimer.Tick += new global::System.EventHandler(this.DispatchJobs);
		// With Font scaling, every size and location in this method is relative to a font whose
		// average character measures 6 x 13. On a system font measuring, for example, 7 x 15,
		// widths scale by 7/6 and heights by 15/13. The 917 x 534 client size then becomes about
		// 1070 x 616.
		base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new global::System.Drawing.Size(917, 534);
		// Assigning the strip to the form is what makes the F-key and Ctrl shortcuts on its items
		// work while focus is in any child control. A control's ProcessCmdKey checks its own
		// ContextMenuStrip and then passes the key to its parent, so an unhandled key climbs up to
		// the form and is matched against these items. That matching happens before the focused
		// control's KeyDown, so a key listed on these items does not reach OnBarcodeKeyDown,
		// OnLookupKeyDown, HandleQuantityKeyDown or FocusQuantityOnReturn. Without this line the
		// items could only be chosen by opening the menu with the mouse.
		base.ContextMenuStrip = this.contextMenu;
		base.Controls.Add(this.headerPanel);
		// As with the images, a missing resource gives a null icon here rather than an exception.
		base.Icon = (global::System.Drawing.Icon)componentResourceManager.GetObject(global::StringTable.sj(137670886));
		base.Name = global::StringTable.sj(137629991);
		base.ShowInTaskbar = true;
		this.Text = global::StringTable.sj(137678690);
		// The form opens maximized. ClientSize is the size it returns to when restored.
		base.WindowState = global::System.Windows.Forms.FormWindowState.Maximized;
		// Activated fires every time the form regains focus, including whenever a dialog opened
		// from it closes. SyncConnectionOnActivate therefore runs many times per session, not
		// once.
		base.Activated += new global::System.EventHandler(this.SyncConnectionOnActivate);
		base.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.HandleFormClosed);
		// Load runs before the form is first displayed. Shown fires once per instance, the first
		// time it is displayed.
		base.Load += new global::System.EventHandler(this.OnFormLoad);
		base.Shown += new global::System.EventHandler(this.OnFormShown);
		// Resize fires on every size change, including minimizing, restoring and maximizing.
		base.Resize += new global::System.EventHandler(this.HandleResize);
		// Initialization ends in the same order it began. A property set after a control's EndInit
		// takes effect at once and may raise that control's events.
		this.headerPanel.ResumeLayout(false);
		((global::System.ComponentModel.ISupportInitialize)this.bottomPanel).EndInit();
		this.bottomPanel.ResumeLayout(false);
		((global::System.ComponentModel.ISupportInitialize)this.gridControl).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.gridView).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.qtyEdit).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.unitPriceEdit).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.discountEdit).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.weightEdit).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.gridPanel).EndInit();
		this.gridPanel.ResumeLayout(false);
		this.messagePanel.ResumeLayout(false);
		this.bottomSidePanel.ResumeLayout(false);
		// bottomSidePanel, footerPanel and statusStrip get a layout pass right away, so their
		// children's positions and sizes are settled before the form lays itself out.
		this.bottomSidePanel.PerformLayout();
		((global::System.ComponentModel.ISupportInitialize)this.itemLookUp.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.itemLookUpView).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.quantityEdit.Properties).EndInit();
		this.buttonPanel.ResumeLayout(false);
		((global::System.ComponentModel.ISupportInitialize)this.priceEdit.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.entryTotalEdit.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.barcodeEdit.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.footerPanel).EndInit();
		this.footerPanel.ResumeLayout(false);
		this.footerPanel.PerformLayout();
		this.statusStrip.ResumeLayout(false);
		this.statusStrip.PerformLayout();
		((global::System.ComponentModel.ISupportInitialize)this.marginEdit.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.changeEdit.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.profitEdit.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.marginPercentEdit.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.salesEdit.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.costEdit.Properties).EndInit();
		((global::System.ComponentModel.ISupportInitialize)this.summaryPanel).EndInit();
		this.summaryPanel.ResumeLayout(false);
		((global::System.ComponentModel.ISupportInitialize)this.logoPicture.Properties).EndInit();
		this.contextMenu.ResumeLayout(false);
		// The form's own layout runs once, after every child is in place. Passing false leaves it
		// to the next layout pass instead of forcing it here.
		base.ResumeLayout(false);
	}
}
