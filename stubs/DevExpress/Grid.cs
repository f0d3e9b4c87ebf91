// Stand-in for the DevExpress suite (which no registry here serves): the grid of DevExpress.XtraGrid on a
// WinForms DataGridView bound to the DataSource table. Row handles are positions in the grid's own DataView of it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem()
        {
        }

        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }
    }

    public class GridColumnSummaryItemCollection : List<GridSummaryItem>
    {
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }

    public class ViewRepositoryCollection : List<BaseView>
    {
    }

    public class GridControl : Control, ISupportInitialize
    {
        private object dataSource;
        private DataView rows;
        private string sourceFilter = "";
        private BaseView mainView;

        public GridControl()
        {
            Grid = new DataGridView();
            Grid.Dock = DockStyle.Fill;
            Grid.AutoGenerateColumns = false;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.AllowUserToResizeRows = false;
            Grid.AllowUserToOrderColumns = false;
            Grid.MultiSelect = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            Grid.BackgroundColor = SystemColors.Window;
            Grid.DataError += delegate(object s, DataGridViewDataErrorEventArgs e)
            {
                e.ThrowException = false;
                e.Cancel = false;
            };
            Grid.CellParsing += OnCellParsing;
            Grid.CellClick += OnCellClick;
            Grid.Paint += OnGridPaint;
            Controls.Add(Grid);
            Size = new Size(400, 200);
        }

        // The DataGridView that shows the main view (the grid's only child control).
        internal DataGridView Grid { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                DataTable table = value as DataTable;
                DataView source = value as DataView;
                // Only a DataTable or DataView gives rows in this stub; any other source leaves
                // the grid empty, unlike DevExpress, which also binds IList and IListSource
                // sources such as a BindingSource.
                if (table != null)
                    rows = new DataView(table);
                else if (source != null)
                    rows = new DataView(source.Table, source.RowFilter, source.Sort, source.RowStateFilter);
                else
                    rows = null;
                sourceFilter = source == null ? "" : source.RowFilter;
                Bind();
            }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null)
                    value.GridControl = this;
                Bind();
            }
        }

        // The rows the grid shows, in their order: its own view of the DataSource, filtered by the view's filter.
        internal DataView DataView()
        {
            return rows;
        }

        internal void Bind()
        {
            GridView view = mainView as GridView;
            if (view != null)
                view.Attach(Grid);
            ApplyFilter();
            if (Grid.DataSource != rows)
                Grid.DataSource = rows;
        }

        internal void ApplyFilter()
        {
            GridView view = mainView as GridView;
            if (rows == null)
                return;
            string filter = view == null ? "" : view.ActiveFilterString;
            if (string.IsNullOrEmpty(sourceFilter))
                rows.RowFilter = filter;
            else
                rows.RowFilter = string.IsNullOrEmpty(filter) ? sourceFilter : "(" + sourceFilter + ") AND (" + filter + ")";
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Bind();
        }

        // A cell edited through a calc editor takes typed numbers as its editor would (an empty cell is 0).
        private void OnCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            GridView view = mainView as GridView;
            GridColumn column = view == null ? null : view.ColumnAt(e.ColumnIndex);
            if (column == null || !(column.ColumnEdit is RepositoryItemCalcEdit))
                return;
            decimal value = CalcEdit.ToDecimal(e.Value as string);
            Type type = Nullable.GetUnderlyingType(e.DesiredType) ?? e.DesiredType;
            if (type == typeof(string))
                e.Value = value.ToString();
            else if (type == typeof(object))
                e.Value = value;
            else
                e.Value = Convert.ChangeType(value, type);
            e.ParsingApplied = true;
        }

        // A click on an editable cell opens its editor, as the grid's MouseUp editor mode does.
        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && !Grid.Columns[e.ColumnIndex].ReadOnly && !Grid.ReadOnly)
                Grid.BeginEdit(true);
        }

        protected override void OnBackgroundImageChanged(EventArgs e)
        {
            base.OnBackgroundImageChanged(e);
            Grid.Invalidate();
        }

        // The DataGridView does not show a background image; the grid shows it under the headers while it has no rows.
        private void OnGridPaint(object sender, PaintEventArgs e)
        {
            DataView rows = DataView();
            if (BackgroundImage == null || rows != null && rows.Count > 0)
                return;
            int top = Grid.ColumnHeadersVisible ? Grid.ColumnHeadersHeight : 0;
            Rectangle area = new Rectangle(0, top, Grid.ClientSize.Width, Grid.ClientSize.Height - top);
            if (area.Width <= 0 || area.Height <= 0)
                return;
            Size size = BackgroundImage.Size;
            Rectangle r;
            if (BackgroundImageLayout == ImageLayout.Stretch)
                r = area;
            else if (BackgroundImageLayout == ImageLayout.Zoom)
            {
                float scale = Math.Min((float)area.Width / size.Width, (float)area.Height / size.Height);
                int w = (int)(size.Width * scale), h = (int)(size.Height * scale);
                r = new Rectangle(area.X + (area.Width - w) / 2, area.Y + (area.Height - h) / 2, w, h);
            }
            else
                r = new Rectangle(area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2, size.Width, size.Height);
            e.Graphics.DrawImage(BackgroundImage, r);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        private bool allowEdit = true;

        internal event EventHandler Changed;

        public bool AllowEdit
        {
            get { return allowEdit; }
            set
            {
                allowEdit = value;
                if (Changed != null)
                    Changed(this, EventArgs.Empty);
            }
        }

        public DefaultBoolean AllowGroup { get; set; }
        public bool AllowIncrementalSearch { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool TabStop { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
    }

    public class GridColumn : Component
    {
        private string caption = "";
        private int visibleIndex = -1;
        private int width = 75;

        public GridColumn()
        {
            OptionsColumn.Changed += delegate { OnChanged(); };
        }

        internal GridView View { get; set; }

        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public AppearanceObjectEx AppearanceCell { get; } = new AppearanceObjectEx();
        public AppearanceObjectEx AppearanceHeader { get; } = new AppearanceObjectEx();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
        public RepositoryItem ColumnEdit { get; set; }

        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public int Width { get { return width; } set { width = value; OnChanged(); } }

        // Visible and VisibleIndex follow each other: a hidden column has index -1, a shown one 0 or more.
        // In a view, setting either moves the column among the shown ones (the others close up).
        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (Visible != value)
                    VisibleIndex = value ? int.MaxValue : -1;
            }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                visibleIndex = value < 0 ? -1 : value;
                if (View != null)
                    View.MoveColumn(this);
            }
        }

        internal void SetVisibleIndex(int index)
        {
            visibleIndex = index;
        }

        private void OnChanged()
        {
            if (View != null)
                View.ColumnChanged();
        }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        internal GridView View;

        // The column with this field name, or null.
        public GridColumn this[string fieldName]
        {
            get
            {
                foreach (GridColumn c in this)
                {
                    if (c.FieldName == fieldName)
                        return c;
                }
                return null;
            }
        }

        public new void AddRange(IEnumerable<GridColumn> columns)
        {
            foreach (GridColumn c in columns)
            {
                c.View = View;
                Add(c);
            }
            if (View != null)
                View.NumberColumns();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum GridAnimationType { Default, AnimateAllContent, AnimateFocusedItem, NeverAnimate }

    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }

        internal bool Initializing { get; private set; }

        public void BeginInit()
        {
            Initializing = true;
        }

        public virtual void EndInit()
        {
            Initializing = false;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool Editable { get; set; } = true;
        public EditorShowMode EditorShowMode { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class GridOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
    }

    public class OptionsColumnLayout
    {
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
    }

    public class GridOptionsLayout
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
    }

    public class GridOptionsNavigation
    {
        public bool UseOfficePageNavigation { get; set; } = true;
        public bool UseTabKey { get; set; } = true;
    }

    public class GridOptionsPrint
    {
        public bool AllowCancelPrintExport { get; set; } = true;
        public bool AutoResetPrintDocument { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool ExpandAllGroups { get; set; } = true;
        public bool PrintFooter { get; set; } = true;
        public bool PrintGroupFooter { get; set; } = true;
        public bool PrintHeader { get; set; } = true;
        public bool PrintHorzLines { get; set; } = true;
        public bool PrintVertLines { get; set; } = true;
        public bool ShowPrintExportProgress { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class GridOptionsView
    {
        public GridAnimationType AnimationType { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        /// <summary>
        /// No group panel is ever drawn in this stub, whatever this says, unlike DevExpress, which
        /// shows the group panel above the column headers while it is true.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public DefaultBoolean ShowVerticalLines { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    }

    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        private readonly PaintEventArgs paint;
        private readonly DataGridViewCellPaintingEventArgs cell;

        internal ColumnHeaderCustomDrawEventArgs(GridColumn column, DataGridViewCellPaintingEventArgs cell, AppearanceObject appearance)
        {
            Column = column;
            this.cell = cell;
            Bounds = cell.CellBounds;
            Cache = new GraphicsCache(cell.Graphics);
            Appearance = appearance;
        }

        public GridColumn Column { get; private set; }
        public Rectangle Bounds { get; private set; }
        public GraphicsCache Cache { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }

        // Draws the header as the grid would have.
        public void DefaultDraw()
        {
            cell.Paint(cell.ClipBounds, DataGridViewPaintParts.All);
            Handled = true;
        }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class GridView : BaseView
    {
        public const int InvalidRowHandle = int.MinValue;

        private DataGridView grid;
        private int focusedHandle;
        private bool building;
        private TextBox cellEditor;
        private string activeFilter = "";

        public GridView()
        {
            Columns = new GridColumnCollection();
            Columns.View = this;
        }

        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;

        public GridColumnCollection Columns { get; private set; }
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsLayout OptionsLayout { get; } = new GridOptionsLayout();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public BorderStyles BorderStyle { get; set; }
        public int ColumnPanelRowHeight { get; set; } = -1;

        // A filter in DataView.RowFilter syntax (the grid's own criteria read the same for IsNull, =, <>, AND, OR).
        public string ActiveFilterString
        {
            get { return activeFilter; }
            set
            {
                activeFilter = value ?? "";
                if (GridControl != null && GridControl.MainView == this)
                    GridControl.ApplyFilter();
            }
        }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int RowHeight { get; set; } = -1;

        private DataView Rows()
        {
            return GridControl == null ? null : GridControl.DataView();
        }

        public int RowCount
        {
            get
            {
                DataView rows = Rows();
                return rows == null ? 0 : rows.Count;
            }
        }

        // The focused row's handle: negative when the grid has no rows.
        public int FocusedRowHandle
        {
            get
            {
                int count = RowCount;
                if (count == 0 || focusedHandle == InvalidRowHandle)
                    return InvalidRowHandle;
                return Math.Max(0, Math.Min(focusedHandle, count - 1));
            }
            set
            {
                focusedHandle = value < 0 ? InvalidRowHandle : value;
                int handle = FocusedRowHandle;
                if (grid == null || handle < 0 || handle >= grid.Rows.Count || grid.CurrentCell != null && grid.CurrentCell.RowIndex == handle)
                    return;
                foreach (DataGridViewCell cell in grid.Rows[handle].Cells)
                {
                    if (cell.Visible)
                    {
                        grid.CurrentCell = cell;
                        break;
                    }
                }
            }
        }

        public DataRow GetDataRow(int rowHandle)
        {
            DataView rows = Rows();
            if (rows == null || rowHandle < 0 || rowHandle >= rows.Count)
                return null;
            return rows[rowHandle].Row;
        }

        public DataRow GetFocusedDataRow()
        {
            return GetDataRow(FocusedRowHandle);
        }

        // The handle of the row at this position of the data source (the same while the view is unsorted).
        public int GetRowHandle(int dataSourceIndex)
        {
            // The index comes back unchanged whenever it is below RowCount, so the filter is not
            // taken into account in this stub, unlike DevExpress, which maps a data source index
            // through the view's filter and sort.
            return dataSourceIndex >= 0 && dataSourceIndex < RowCount ? dataSourceIndex : InvalidRowHandle;
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            DataRow row = GetDataRow(rowHandle);
            if (row == null || !row.Table.Columns.Contains(fieldName))
                return;
            row[fieldName] = value ?? DBNull.Value;
            if (grid != null)
                grid.InvalidateRow(rowHandle);
        }

        public void DeleteRow(int rowHandle)
        {
            DataRow row = GetDataRow(rowHandle);
            if (row != null)
                row.Delete();
        }

        public string GetFocusedRowCellDisplayText(string fieldName)
        {
            DataRow row = GetFocusedDataRow();
            if (row == null || !row.Table.Columns.Contains(fieldName))
                return "";
            GridColumn column = Columns[fieldName];
            return column == null ? Convert.ToString(row[fieldName]) : column.DisplayFormat.Format(row[fieldName]);
        }

        // Puts the column at its asked index among the shown ones and numbers them 0, 1, 2...
        // While the view is being initialised the asked indexes are kept as they are, and EndInit orders them.
        internal void MoveColumn(GridColumn column)
        {
            if (!Initializing)
            {
                int asked = column.VisibleIndex;
                column.SetVisibleIndex(-1);
                List<GridColumn> shown = VisibleColumnsInOrder();
                if (asked >= 0)
                    shown.Insert(Math.Min(asked, shown.Count), column);
                for (int i = 0; i < shown.Count; i++)
                    shown[i].SetVisibleIndex(i);
            }
            ColumnChanged();
        }

        // The GridColumn shown in the DataGridView's column of this index, or null.
        internal GridColumn ColumnAt(int gridIndex)
        {
            if (grid == null || gridIndex < 0 || gridIndex >= grid.Columns.Count)
                return null;
            return grid.Columns[gridIndex].Tag as GridColumn;
        }

        internal List<GridColumn> VisibleColumnsInOrder()
        {
            List<GridColumn> list = new List<GridColumn>();
            foreach (GridColumn c in Columns)
            {
                if (c.Visible)
                    list.Add(c);
            }
            // A stable sort: equal indexes keep the columns' own order.
            list.Sort(delegate(GridColumn a, GridColumn b)
            {
                int byIndex = a.VisibleIndex.CompareTo(b.VisibleIndex);
                return byIndex != 0 ? byIndex : Columns.IndexOf(a).CompareTo(Columns.IndexOf(b));
            });
            return list;
        }

        public override void EndInit()
        {
            base.EndInit();
            NumberColumns();
        }

        // Numbers the shown columns 0, 1, 2... in the order their indexes ask.
        internal void NumberColumns()
        {
            if (Initializing)
                return;
            List<GridColumn> shown = VisibleColumnsInOrder();
            for (int i = 0; i < shown.Count; i++)
                shown[i].SetVisibleIndex(i);
            ColumnChanged();
        }

        // Shows this view in the grid: one DataGridView column per GridColumn.
        internal void Attach(DataGridView target)
        {
            if (grid != target)
            {
                grid = target;
                grid.CurrentCellChanged += delegate
                {
                    if (grid.CurrentCell != null)
                        focusedHandle = grid.CurrentCell.RowIndex;
                };
                grid.EditingControlShowing += OnEditingControlShowing;
                grid.CellEndEdit += delegate { DetachEditor(); };
                grid.CellPainting += OnCellPainting;
            }
            ColumnChanged();
        }

        internal void ColumnChanged()
        {
            if (grid == null || building)
                return;
            building = true;
            try
            {
                ApplyOptions();
                // The DataGridView holds the columns in their shown order (shown ones first, then the
                // hidden ones): Mono does not reorder its columns by DisplayIndex as .NET does.
                List<GridColumn> order = VisibleColumnsInOrder();
                foreach (GridColumn c in Columns)
                {
                    if (!c.Visible)
                        order.Add(c);
                }
                bool same = grid.Columns.Count == order.Count;
                for (int i = 0; same && i < order.Count; i++)
                    same = grid.Columns[i].Tag == order[i];
                if (!same)
                {
                    grid.Columns.Clear();
                    foreach (GridColumn c in order)
                    {
                        // Every column is a text box column in this stub, whatever its ColumnEdit,
                        // unlike DevExpress, which shows and edits each cell with its repository
                        // item, such as a check box.
                        DataGridViewTextBoxColumn gc = new DataGridViewTextBoxColumn();
                        gc.DataPropertyName = c.FieldName;
                        gc.Name = c.FieldName;
                        gc.Tag = c;
                        // Header clicks never sort in this stub, whatever
                        // OptionsCustomization.AllowSort says, unlike DevExpress, which sorts on a
                        // header click by default.
                        gc.SortMode = DataGridViewColumnSortMode.NotSortable;
                        grid.Columns.Add(gc);
                    }
                }
                foreach (DataGridViewColumn gc in grid.Columns)
                {
                    GridColumn c = (GridColumn)gc.Tag;
                    gc.HeaderText = c.Caption;
                    gc.Width = Math.Max(c.Width, 5);
                    gc.ReadOnly = !c.OptionsColumn.AllowEdit || !OptionsBehavior.Editable;
                    gc.Visible = c.Visible;
                    string format = c.DisplayFormat.UsableFormat();
                    gc.DefaultCellStyle.Format = format == null || format.Contains("{") ? "" : format;
                    if (c.AppearanceCell.Font != null)
                        gc.DefaultCellStyle.Font = c.AppearanceCell.Font;
                    if (c.AppearanceHeader.Font != null)
                        gc.HeaderCell.Style.Font = c.AppearanceHeader.Font;
                    if (c.AppearanceHeader.TextOptions.HAlignment != HorzAlignment.Default)
                        gc.HeaderCell.Style.Alignment = (DataGridViewContentAlignment)AppearanceMapAlign(c.AppearanceHeader.TextOptions.HAlignment);
                }
            }
            finally
            {
                building = false;
            }
        }

        private static int AppearanceMapAlign(HorzAlignment h)
        {
            if (h == HorzAlignment.Center)
                return (int)DataGridViewContentAlignment.MiddleCenter;
            if (h == HorzAlignment.Far)
                return (int)DataGridViewContentAlignment.MiddleRight;
            return (int)DataGridViewContentAlignment.MiddleLeft;
        }

        private void ApplyOptions()
        {
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            grid.ReadOnly = !OptionsBehavior.Editable;
            if (RowHeight > 0)
                grid.RowTemplate.Height = RowHeight;
            if (ColumnPanelRowHeight > 0)
            {
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                grid.ColumnHeadersHeight = ColumnPanelRowHeight;
            }
            if (Appearance.Row.Font != null)
                grid.DefaultCellStyle.Font = Appearance.Row.Font;
            if (Appearance.HeaderPanel.Font != null)
                grid.ColumnHeadersDefaultCellStyle.Font = Appearance.HeaderPanel.Font;
            if (!Appearance.FocusedRow.BackColor.IsEmpty)
                grid.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
            if (!Appearance.FocusedRow.ForeColor.IsEmpty)
                grid.DefaultCellStyle.SelectionForeColor = Appearance.FocusedRow.ForeColor;
            else if (!Appearance.FocusedRow.BackColor.IsEmpty)
                grid.DefaultCellStyle.SelectionForeColor = Appearance.Row.ForeColor.IsEmpty ? SystemColors.ControlText : Appearance.Row.ForeColor;
            grid.StandardTab = !OptionsNavigation.UseTabKey;
        }

        // A column edited through a RepositoryItem raises its EditValueChanging as the cell text changes.
        private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DetachEditor();
            GridColumn column = grid.CurrentCell == null ? null : ColumnAt(grid.CurrentCell.ColumnIndex);
            if (column == null || column.ColumnEdit == null)
                return;
            cellEditor = e.Control as TextBox;
            if (cellEditor != null)
            {
                cellEditor.Tag = column;
                cellEditor.TextChanged += OnCellTextChanged;
            }
        }

        private void DetachEditor()
        {
            if (cellEditor != null)
            {
                cellEditor.TextChanged -= OnCellTextChanged;
                cellEditor = null;
            }
        }

        private void OnCellTextChanged(object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            GridColumn column = box.Tag as GridColumn;
            if (column == null || column.ColumnEdit == null)
                return;
            object newValue = box.Text;
            if (column.ColumnEdit is RepositoryItemCalcEdit)
                newValue = CalcEdit.ToDecimal(box.Text);
            DataRow row = GetFocusedDataRow();
            object oldValue = row == null || !row.Table.Columns.Contains(column.FieldName) ? null : row[column.FieldName];
            column.ColumnEdit.RaiseEditValueChanging(box, new ChangingEventArgs(oldValue, newValue));
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (e.RowIndex != -1 || column == null || CustomDrawColumnHeader == null)
                return;
            ColumnHeaderCustomDrawEventArgs args = new ColumnHeaderCustomDrawEventArgs(column, e, column.AppearanceHeader);
            CustomDrawColumnHeader(this, args);
            e.Handled = args.Handled;
        }
    }
}
