// FInform.FInform: the information window over the copy of the item table that the caller puts in ds,
// shown in two grids under the caller's filters. It reads nothing from the database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using PluginInterface;

namespace FInform
{
    public class FInform : FormPlugin
    {
        public DataSet ds = new DataSet();
        public GridControl gcGridByProduct = new GridControl();
        public GridView gvGridByProduct = new GridView();
        public GridControl gcGridZahialah = new GridControl();
        public GridView gvGridZahialah = new GridView();
        public bool Is_In_Offline_Mode;
        public bool IsStartByOfflineSales;
        // Nothing here changes stock, so the caller never needs to reload it.
        public bool refresh_parent_product_uld;

        public FInform()
        {
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            gcGridByProduct.MainView = gvGridByProduct;
            gcGridZahialah.MainView = gvGridZahialah;
            gcGridByProduct.Dock = DockStyle.Fill;
            gcGridZahialah.Dock = DockStyle.Bottom;
            gcGridZahialah.Height = 260;
            Controls.Add(gcGridByProduct);
            Controls.Add(gcGridZahialah);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AddColumns(gcGridByProduct, gvGridByProduct);
            AddColumns(gcGridZahialah, gvGridZahialah);
        }

        // One column per column of the table the caller bound.
        private static void AddColumns(GridControl control, GridView view)
        {
            DataTable table = control.DataSource as DataTable;
            if (table == null || view.Columns.Count > 0)
            {
                return;
            }
            List<GridColumn> columns = new List<GridColumn>();
            foreach (DataColumn column in table.Columns)
            {
                GridColumn gridColumn = new GridColumn();
                gridColumn.FieldName = column.ColumnName;
                gridColumn.Caption = column.ColumnName;
                gridColumn.Visible = true;
                columns.Add(gridColumn);
            }
            view.Columns.AddRange(columns);
            view.OptionsBehavior.Editable = false;
        }
    }
}
