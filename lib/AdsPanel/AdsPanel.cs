// AdsPanel: the main window's ads panel (turns over the pictures of the ads packages unpacked under
// <app>/p/ads), the warehouse flags the main window takes at start, the usage log sent to the
// product's web server, and the price-check dialog FSeePrice.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using PluginInterface;

namespace AdsPanel
{
    public delegate void TOnNDUserPassShowF10();

    public class AdsPanel : UserControl
    {
        // The series flags of the active warehouse, as LoadTohirgoo last read them.
        public static bool __is_use_series;
        public static bool __CanSellMinus;
        public static bool __IsManualDiscount;
        public static bool __IsPartner1;
        public static bool __is_show_series;
        public static bool __is_use_Jin_on_active_wh;
        public static bool __is_series_auto_fifo;

        // Nothing here sets these: they keep their defaults until something gives them a value.
        public static bool is_forbid_posmain_f8;
        public static bool is_show_zahialga_menu;

        // The main window's background: the first ads picture, loaded once per run (the host applies
        // and disposes it).
        public static bool is_Img_Main_Back_Loaded;
        public static Image img_Main_Back;

        // Set by the host.
        public static bool is_start_finished;
        public static bool Is_In_Offline_Mode;

        public static event TOnNDUserPassShowF10 onNDUserPassShowF10;
        public static event TOnWriteLog onWriteLog;

        // Lists the ads pictures in the background; the panel shows them when it ends.
        public BackgroundWorker bw_ReclamPic = new BackgroundWorker();

        private PictureBox picture = new PictureBox();
        private System.Windows.Forms.Timer turnTimer = new System.Windows.Forms.Timer();
        private List<string> pictures = new List<string>();
        private int shown = -1;

        public AdsPanel()
        {
            Size = new Size(375, 120);
            picture.Dock = DockStyle.Fill;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(picture);
            bw_ReclamPic.DoWork += ListPictures;
            bw_ReclamPic.RunWorkerCompleted += PicturesListed;
            turnTimer.Interval = 10000;
            turnTimer.Tick += delegate { ShowNext(); };
        }

        // Reads the active warehouse's series flags (the tWarehouse row of
        // DefaultSettings.active_warehouse_id, the columns LoadSettings of the main window reads for
        // the same fields). Without a connection or a row the flags keep their values.
        public static void LoadTohirgoo()
        {
            SqlConnection conn = FormPlugin.DBRes.conn;
            if (conn == null || conn.State != ConnectionState.Open)
            {
                return;
            }
            DataTable table = new DataTable();
            try
            {
                using (SqlCommand command = new SqlCommand("select * from tWarehouse where warehouse_id = @warehouse_id", conn))
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    command.Parameters.AddWithValue("@warehouse_id", FormPlugin.DefaultSettings.active_warehouse_id);
                    adapter.Fill(table);
                }
            }
            catch (Exception ex)
            {
                WriteLog("LoadTohirgoo: " + ex.Message);
                return;
            }
            if (table.Rows.Count == 0)
            {
                return;
            }
            DataRow row = table.Rows[0];
            __CanSellMinus = Flag(row, "is_mandatory_series_no");
            __is_use_series = Flag(row, "is_use_series_no");
            __is_show_series = Flag(row, "is_show_series_dialog");
            __is_series_auto_fifo = Flag(row, "is_series_auto_fifo");
            __IsManualDiscount = Flag(row, "is_show_used_series_cbox");
            __IsPartner1 = Flag(row, "is_only_1_series");
            __is_use_Jin_on_active_wh = Flag(row, "is_show_data_used_many_times");
        }

        private static bool Flag(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && !FormPlugin.NULL.Contains(row[column]) && Convert.ToBoolean(row[column]);
        }

        private static void WriteLog(string message)
        {
            TOnWriteLog log = onWriteLog;
            if (log != null)
            {
                log(message, FormPlugin.DBRes.conn);
            }
        }

        // Releases the shared background picture when the program closes.
        public static void OnProgramClosedActions(SqlConnection conn)
        {
            if (img_Main_Back != null)
            {
                img_Main_Back.Dispose();
                img_Main_Back = null;
            }
            is_Img_Main_Back_Loaded = false;
        }

        // Starts listing the ads pictures; the panel begins turning them over when that ends.
        public void LoadStaffs()
        {
            if (!bw_ReclamPic.IsBusy)
            {
                bw_ReclamPic.RunWorkerAsync();
            }
        }

        // Sends a usage event to the product's web server (DefaultSettings.WebApiURL + "srlog") in
        // the background. Its answer is not awaited and a failure is not reported.
        public void SRLOG(string action, string detail)
        {
            string address = FormPlugin.DefaultSettings.WebApiURL + "srlog?action=" + Uri.EscapeDataString(action)
                + "&detail=" + Uri.EscapeDataString(detail) + "&user=" + Uri.EscapeDataString(FormPlugin.UserLoginName);
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address);
                    request.Timeout = 5000;
                    using (request.GetResponse())
                    {
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        private void ListPictures(object sender, DoWorkEventArgs e)
        {
            List<string> found = new List<string>();
            string folder = Path.Combine(Application.StartupPath, "p", "ads");
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories))
                {
                    string extension = Path.GetExtension(file).ToLowerInvariant();
                    if (extension == ".jpg" || extension == ".jpeg" || extension == ".png" || extension == ".bmp" || extension == ".gif")
                    {
                        found.Add(file);
                    }
                }
            }
            found.Sort(StringComparer.OrdinalIgnoreCase);
            if (!is_Img_Main_Back_Loaded && found.Count > 0)
            {
                try
                {
                    using (Image image = Image.FromFile(found[0]))
                    {
                        img_Main_Back = new Bitmap(image);
                    }
                    is_Img_Main_Back_Loaded = true;
                }
                catch (Exception)
                {
                }
            }
            e.Result = found;
        }

        private void PicturesListed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed || Disposing || !IsHandleCreated || e.Error != null)
            {
                return;
            }
            // Mono may raise this on another thread than the panel's: the pictures are shown on the panel's own.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { PicturesListed(sender, e); });
                return;
            }
            pictures = (List<string>)e.Result;
            shown = -1;
            if (pictures.Count > 0)
            {
                ShowNext();
            }
            turnTimer.Enabled = true;
        }

        // Shows the next picture; after the last one (or with none) the list is read again on the
        // next turn, so newly unpacked packages appear.
        private void ShowNext()
        {
            shown++;
            if (shown >= pictures.Count)
            {
                turnTimer.Enabled = false;
                LoadStaffs();
                return;
            }
            try
            {
                // A copy, so the file is not held open while the updater replaces the ads folder.
                Image next;
                using (Image image = Image.FromFile(pictures[shown]))
                {
                    next = new Bitmap(image);
                }
                Image old = picture.Image;
                picture.Image = next;
                if (old != null)
                {
                    old.Dispose();
                }
            }
            catch (Exception)
            {
                // A file removed or broken since it was listed is skipped.
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                turnTimer.Dispose();
                if (picture.Image != null)
                {
                    picture.Image.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }

    // Price check: finds items of the main window's item table (handed in ds) by barcode, code or
    // name and shows their rows. Enter closes it with OK, Escape with Cancel.
    public class FSeePrice : FormPlugin
    {
        public DataSet ds = new DataSet();

        private TextBox searchBox = new TextBox();
        private DataGridView grid = new DataGridView();
        private DataView view;

        public FSeePrice()
        {
            Text = "Үнэ харах";
            Size = new Size(800, 500);
            StartPosition = FormStartPosition.CenterParent;
            KeyPreview = true;
            searchBox.Dock = DockStyle.Top;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Controls.Add(grid);
            Controls.Add(searchBox);
            Load += delegate
            {
                if (ds.Tables.Count > 0)
                {
                    view = new DataView(ds.Tables[0]);
                    grid.DataSource = view;
                }
                searchBox.Select();
            };
            searchBox.TextChanged += delegate { Filter(); };
            KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    DialogResult = DialogResult.OK;
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    DialogResult = DialogResult.Cancel;
                }
            };
        }

        private void Filter()
        {
            if (view == null)
            {
                return;
            }
            string text = searchBox.Text.Trim();
            string filter = string.Empty;
            if (text != string.Empty)
            {
                // Characters that LIKE treats specially are put in brackets, quotes doubled.
                string pattern = string.Empty;
                foreach (char c in text)
                {
                    pattern += (c == '*' || c == '%' || c == '[' || c == ']') ? "[" + c + "]" : (c == '\'' ? "''" : c.ToString());
                }
                foreach (string column in new string[] { "barcode", "code", "name" })
                {
                    if (view.Table.Columns.Contains(column))
                    {
                        filter += (filter == string.Empty ? string.Empty : " or ") + "Convert([" + column + "], 'System.String') like '%" + pattern + "%'";
                    }
                }
            }
            view.RowFilter = filter;
        }
    }
}
