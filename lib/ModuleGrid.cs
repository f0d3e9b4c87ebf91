// ModuleGrid: the one window every plug-in module shows. The modules' own screens are not in the
// repository and the program hands a module only its connection, so this stands in for them: a
// grid over one table of the company database, saved back through the module's Conn (setting
// IsDBChanged), or, for a report module, its query shown read-only. lib/Modules.props links this
// file into each module assembly.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using PluginInterface;

namespace PluginModules
{
    public class ModuleGrid : FormPlugin
    {
        // The table the module edits, or the name its report's rows are kept under.
        protected string tableName;
        // A report's query; null for an editable table.
        protected string reportQuery;
        protected DataSet data = new DataSet();
        protected DataGridView grid = new DataGridView();
        protected Panel buttonPanel = new Panel();
        private Button saveButton = new Button();
        private Button closeButton = new Button();

        // An editable grid over the table: its first column is the key, left empty on a new row
        // so the database gives it.
        public ModuleGrid(string table) : this(table, null)
        {
        }

        // A read-only grid over the rows of the query (which may use @warehouse_id, the active
        // warehouse).
        public ModuleGrid(string name, string query)
        {
            tableName = name;
            reportQuery = query;
            Text = name;
            Size = new Size(900, 560);
            StartPosition = FormStartPosition.CenterParent;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = query != null;
            grid.AllowUserToAddRows = query == null;
            grid.AllowUserToDeleteRows = query == null;
            grid.DataError += delegate(object s, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 40;
            saveButton.Text = "Хадгалах";
            saveButton.Size = new Size(110, 28);
            saveButton.Location = new Point(8, 6);
            saveButton.Visible = query == null;
            saveButton.Click += delegate { Save(); };
            closeButton.Text = "Хаах";
            closeButton.Size = new Size(110, 28);
            closeButton.Location = new Point(126, 6);
            closeButton.DialogResult = DialogResult.OK;
            buttonPanel.Controls.Add(saveButton);
            buttonPanel.Controls.Add(closeButton);
            Controls.Add(grid);
            Controls.Add(buttonPanel);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadRows();
        }

        protected DataTable Table
        {
            get { return data.Tables[tableName]; }
        }

        protected void LoadRows()
        {
            string sql = reportQuery != null ? reportQuery : "select * from [" + tableName + "]";
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sql, Conn))
                {
                    if (sql.Contains("@warehouse_id"))
                    {
                        adapter.SelectCommand.Parameters.Add("@warehouse_id", SqlDbType.Int).Value = DefaultSettings.active_warehouse_id;
                    }
                    // Unbound while it refills, so the grid never paints a half-filled table.
                    grid.DataSource = null;
                    if (Table != null)
                    {
                        Table.Clear();
                    }
                    adapter.Fill(data, tableName);
                }
                grid.DataSource = Table;
            }
            catch (Exception ex)
            {
                SetOrShowErrMsg(ex.Message);
            }
        }

        // Writes the added, changed and deleted rows with one command each, keyed on the first column.
        protected void Save()
        {
            grid.EndEdit();
            DataTable table = Table;
            if (table == null)
            {
                return;
            }
            DataTable changes = table.GetChanges();
            if (changes == null)
            {
                return;
            }
            string key = table.Columns[0].ColumnName;
            SqlTransaction tran = null;
            try
            {
                if (Conn.State != ConnectionState.Open)
                {
                    Conn.Open();
                }
                tran = Conn.BeginTransaction();
                foreach (DataRow row in changes.Rows)
                {
                    using (SqlCommand command = BuildCommand(row, key))
                    {
                        command.Connection = Conn;
                        command.Transaction = tran;
                        command.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                if (tran != null)
                {
                    tran.Rollback();
                }
                SetOrShowErrMsg(ex.Message);
                return;
            }
            IsDBChanged = true;
            LoadRows();
        }

        private SqlCommand BuildCommand(DataRow row, string key)
        {
            SqlCommand command = new SqlCommand();
            DataColumnCollection columns = row.Table.Columns;
            if (row.RowState == DataRowState.Deleted)
            {
                command.CommandText = "delete from [" + tableName + "] where [" + key + "] = @k";
                command.Parameters.AddWithValue("@k", row[key, DataRowVersion.Original]);
                return command;
            }
            string names = string.Empty;
            string values = string.Empty;
            string sets = string.Empty;
            for (int i = 0; i < columns.Count; i++)
            {
                if (i == 0 && (row.RowState == DataRowState.Modified || row[i] == DBNull.Value))
                {
                    continue;
                }
                string p = "@p" + i;
                command.Parameters.AddWithValue(p, row[i]);
                string sep = names.Length > 0 ? ", " : string.Empty;
                names += sep + "[" + columns[i].ColumnName + "]";
                values += sep + p;
                sets += sep + "[" + columns[i].ColumnName + "] = " + p;
            }
            if (row.RowState == DataRowState.Added)
            {
                command.CommandText = "insert into [" + tableName + "] (" + names + ") values (" + values + ")";
            }
            else
            {
                command.CommandText = "update [" + tableName + "] set " + sets + " where [" + key + "] = @k";
                command.Parameters.AddWithValue("@k", row[key, DataRowVersion.Original]);
            }
            return command;
        }
    }
}
