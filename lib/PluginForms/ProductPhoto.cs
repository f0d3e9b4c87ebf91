// PluginForms: the product picker panel of the sale window (_ProductPhotoGrid: one touch tile per
// product with its photo, name, price and stock, filtered by barcode or name; a tile click hands the
// product's barcode to the window) and the product photo viewer (FPhotoViewer).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PluginInterface;

namespace PluginForms
{
    public class _ProductPhotoGrid : UserControl
    {
        public delegate void _ProductChoosed(string code);

        public event _ProductChoosed _productChoosed;

        // Conn gives the products' photo files; the stock shown is warehouse_id's, as the window loaded it.
        public SqlConnection Conn { get; set; }
        public int warehouse_id;
        public DataSet ds = new DataSet();
        // The window hands over copies of its item and barcode tables, which keep their own names.
        public string tProductList = "CHIKI";
        public string tBarcodes = "<<<";
        public TextEdit tbBarcode = new TextEdit();
        public TextEdit tbName = new TextEdit();
        private FlowLayoutPanel tiles = new FlowLayoutPanel();
        // Tiles are drawn for at most this many matches, so a large catalogue stays quick.
        private const int MaxTiles = 200;
        // Product id -> photo file, read once.
        private Dictionary<string, string> photos;

        public _ProductPhotoGrid()
        {
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 34;
            DialogLayout.Label(top, "Баркод:", 5, 9);
            DialogLayout.Place(top, tbBarcode, 60, 5, 120);
            DialogLayout.Label(top, "Нэр:", 190, 9);
            DialogLayout.Place(top, tbName, 225, 5, 180);
            tiles.Dock = DockStyle.Fill;
            tiles.AutoScroll = true;
            Controls.Add(tiles);
            Controls.Add(top);
        }

        // First fill, and the filters from then on.
        public void LoadThings()
        {
            tbBarcode.EditValueChanged += delegate { RefreshGrid(); };
            tbName.EditValueChanged += delegate { RefreshGrid(); };
            RefreshGrid();
        }

        private void LoadPhotos()
        {
            photos = new Dictionary<string, string>();
            if (Conn == null)
                return;
            try
            {
                using (SqlCommand cmd = new SqlCommand("SELECT id, photo_file FROM product WHERE photo_file IS NOT NULL", Conn))
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        photos[reader[0].ToString()] = reader[1].ToString();
                }
            }
            catch (Exception ex)
            {
                FormPlugin.SetOrShowErrMsg(ex.Message);
            }
        }

        private Image Thumbnail(DataRow row)
        {
            string file;
            if (!row.Table.Columns.Contains("id") || !photos.TryGetValue(row["id"].ToString(), out file) || !File.Exists(file))
                return null;
            try
            {
                using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(file))))
                    return new Bitmap(image, new Size(image.Width * 40 / Math.Max(1, image.Height), 40));
            }
            catch (Exception)
            {
                // A file that is no image leaves the tile without a photo.
                return null;
            }
        }

        public void RefreshGrid()
        {
            ClearGrid();
            if (photos == null)
                LoadPhotos();
            if (ds.Tables.IndexOf(tProductList) < 0)
                return;
            DataTable products = ds.Tables[tProductList];
            string filter = string.Empty;
            if (tbBarcode.Text.Trim() != string.Empty && products.Columns.Contains("barcode"))
                filter = "barcode LIKE '%" + Escape(tbBarcode.Text.Trim()) + "%'";
            if (tbName.Text.Trim() != string.Empty && products.Columns.Contains("name"))
                filter += (filter == string.Empty ? "" : " AND ") + "name LIKE '%" + Escape(tbName.Text.Trim()) + "%'";
            tiles.SuspendLayout();
            int count = 0;
            foreach (DataRow row in products.Select(filter))
            {
                if (++count > MaxTiles)
                    break;
                SimpleButton tile = new SimpleButton();
                tile.Size = new Size(130, 100);
                tile.Tag = row;
                tile.Text = TileText(row);
                tile.Image = Thumbnail(row);
                tile.TextImageRelation = TextImageRelation.ImageAboveText;
                tile.Click += delegate(object sender, EventArgs e)
                {
                    DataRow r = (DataRow)((Control)sender).Tag;
                    if (_productChoosed != null && r.Table.Columns.Contains("barcode"))
                        _productChoosed(r["barcode"].ToString());
                };
                tiles.Controls.Add(tile);
            }
            tiles.ResumeLayout();
        }

        // The window has already changed the stock cells of ds; only the tile texts are redrawn.
        public void RefreshOnlyUldegdel()
        {
            foreach (Control tile in tiles.Controls)
                tile.Text = TileText((DataRow)tile.Tag);
        }

        public void ClearGrid()
        {
            List<Control> old = new List<Control>();
            foreach (Control tile in tiles.Controls)
                old.Add(tile);
            tiles.Controls.Clear();
            foreach (Control tile in old)
            {
                if (((SimpleButton)tile).Image != null)
                    ((SimpleButton)tile).Image.Dispose();
                tile.Dispose();
            }
        }

        private static string TileText(DataRow row)
        {
            if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                return string.Empty;
            return Cell(row, "name") + "\r\n" + Cell(row, "sale_price") + "\r\n[" + Cell(row, "uldegdel") + "]";
        }

        private static string Cell(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column].ToString() : string.Empty;
        }

        private static string Escape(string s)
        {
            return s.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
        }
    }

    // Shows the photo file of a product (file_name as the window read it from the product's properties).
    public class FPhotoViewer : FormPlugin
    {
        public string file_name = string.Empty;
        public string group_num = string.Empty;
        private PictureBox picture = new PictureBox();
        private LabelControl lblName;

        public FPhotoViewer()
        {
            DialogLayout.Frame(this, "Барааны зураг", 520, 480);
            lblName = DialogLayout.Label(this, "", 10, 8);
            picture.Location = new Point(10, 30);
            picture.Size = new Size(500, 400);
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(picture);
            SimpleButton close = DialogLayout.Button(this, "Хаах", 420, 440, 90, 30);
            close.DialogResult = DialogResult.Cancel;
            CancelButton = close;
            Load += delegate { ShowPhoto(); };
        }

        private void ShowPhoto()
        {
            lblName.Text = group_num + "  " + file_name;
            if (!File.Exists(file_name))
            {
                lblName.Text = group_num + ": зураг олдсонгүй (" + file_name + ")";
                return;
            }
            try
            {
                // Read through a stream copy so the file is not kept locked while the form is open.
                picture.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(file_name)));
            }
            catch (Exception ex)
            {
                lblName.Text = group_num + ": " + ex.Message;
            }
        }
    }
}
