using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using PluginForms;
using PluginInterface;

public sealed partial class StartupForm : Form
{
    private string orderText = string.Empty;

    private string path = string.Empty;

    public string externalKey = string.Empty;

    private DataSet ds = new DataSet();

    private string lastTime = string.Empty;

    private DataTable dt;

    private string path2;

    private int count1;

    private BackgroundWorker worker;

    private FormPlugin.Common_Output output;

    private IContainer components;

    private TextEdit textEdit2;

    private SimpleButton simpleButton1;

    private SimpleButton simpleButton2;

    private EmptySpaceItem emptySpaceItem1;

    public ComboBoxEdit nameCombo;

    private LabelControl labelControl1;

    private LabelControl labelControl2;

    private LabelControl uioUserLbl;

    private LabelControl labelControl3;

    private Panel panel1;

    private PictureEdit pictureEdit;

    private Timer timer1;

    private LookUpEdit db_lookup_ctl;
    
    public StartupForm()
    {
        InitializeComponent();
        try
        {
            // Remembered user names are kept as XML next to the executable. Any read error is
            // swallowed and leaves the list empty.
            path2 = (Path.GetDirectoryName(Application.ExecutablePath) + "/qwerasdf.zxc");
            dt = new DataTable("MyRecords");
            DataColumn[] primaryKey = new DataColumn[1]
            {
                dt.Columns.Add("id", typeof(int))
            };
            dt.PrimaryKey = primaryKey;
            dt.Columns.Add("username", typeof(string));
            dt.Columns.Add("date", typeof(DateTime));
            if (File.Exists(path2))
            {
                dt.ReadXml(path2);
                if (dt.Rows.Count > 0)
                {
                    // The designer list is replaced only when the file held rows.
                    nameCombo.Properties.Items.Clear();
                    foreach (DataRow row in dt.Rows)
                    {
                        nameCombo.Properties.Items.Add(row["username"]);
                    }
                }
            }
        }
        catch
        {
        }
    }

    private void LoginForm_Load(object sender, EventArgs e)
    {
        textEdit2.Properties.PasswordChar = '*';
        bool flag = false;
        try
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(Application.StartupPath + "/startup");
            string[] array;
            FileInfo[] files = directoryInfo.GetFiles("*.jpg");
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("img", typeof(string));
            dataTable.Columns.Add("count1", typeof(int));
            dataTable.Columns.Add("id", typeof(int));
            if (files.Length != 0)
            {
                FileInfo[] array2 = files;
                foreach (FileInfo fileInfo in array2)
                {
                    array = Path.GetFileNameWithoutExtension(fileInfo.Name).Split('_');
                    if (array.Length > 5)
                    {
                        // The file name is split on '_' and needs at least six parts. Part 3 is
                        // read as a yyMMdd end date, so "190315" gives 2019-03-15 at midnight. The
                        // banner drops out as soon as that day starts.
                        double totalDays = new DateTime(2000 + Convert.ToInt32(array[3].Substring(0, 2)), Convert.ToInt32(array[3].Substring(2, 2)), Convert.ToInt32(array[3].Substring(4, 2))).Subtract(DateTime.Now).TotalDays;
                        if (totalDays >= 0.0)
                        {
                            // Given a name like "a_b_3_190315_x_42", this row stores the full
                            // path, count1 = 3 and id = 42.
                            dataTable.Rows.Add(fileInfo.FullName, Convert.ToInt32(array[2]), Convert.ToInt32(array[5]));
                        }
                    }
                }
                // If no banner passed the date check, Next(0) returns 0 and Rows[0] throws. The
                // outer catch then falls back to the built-in background.
                int num2 = new Random().Next(dataTable.Rows.Count);
                path = dataTable.Rows[num2]["img"].ToString();
                try
                {
                    using (Image image = Image.FromFile(path))
                    {
                        // A clone is kept because Image.FromFile keeps the file locked until the
                        // loaded image is disposed. Disposing the original frees the file while
                        // the form keeps its copy.
                        BackgroundImage = (Image)image.Clone();
                    }
                    // This id is matched later against the banner rows from the web API. Zero or
                    // less keeps the timer from ever fetching them.
                    count1 = Convert.ToInt32(dataTable.Rows[num2]["id"]);
                    flag = true;
                }
                catch
                {
                    flag = false;
                }
            }
        }
        catch
        {
            flag = false;
        }
        if (!flag)
        {
            // This fallback covers a missing folder, no usable banner and an unreadable image.
            BackgroundImage = (Image)PluginInterface._static.rm.GetObject("MainForm_BG_IMAGE");
        }
        pictureEdit.Image = (Image)PluginInterface._static.rm.GetObject("LoginForm_LoginBox");
    }

    private void LoginForm_Shown(object sender, EventArgs e)
    {
        if (!FormPlugin.DefaultSettings.is_OF_DB && FormPlugin.is_db_online)
        {
            DataSet dataSet = new DataSet();
            string text = "db_table";
            FormPlugin.DBRes.Fill(dataSet, "select name from sysdatabases where name not in ('master','tempdb','model','msdb','mvdfoyH9gw23sjDus964vhuPAF8Twe') and name not like '%system%' order by name asc", text);
            db_lookup_ctl.Properties.DataSource = dataSet.Tables[text];
            // The current database is preselected only when it appears in the list.
            if (dataSet.Tables[text].Select("name = '" + FormPlugin.DBRes.conn.Database + "'").Length != 0)
            {
                db_lookup_ctl.EditValue = FormPlugin.DBRes.conn.Database;
            }
            // The picker stays hidden when no databases are listed.
            if (dataSet.Tables[text].Rows.Count > 0)
            {
                db_lookup_ctl.Visible = true;
            }
        }
        timer1.Start();
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
        // The timer polls until a banner was picked, a token exists and the banner id is positive.
        // Stopping first means the fetch starts only once.
        if (path != string.Empty && FormPlugin.orion_token != string.Empty && count1 > 0)
        {
            timer1.Stop();
            if (worker == null)
            {
                worker = new BackgroundWorker();
                // Both handlers are LoginForm_Load overloads, chosen by their argument types.
                // DoWork runs off the UI thread, and the completion handler runs back on it.
                worker.DoWork += new DoWorkEventHandler(LoginForm_Load);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoginForm_Load);
            }
            worker.RunWorkerAsync();
        }
    }

    private void LoginForm_Load(object sender, DoWorkEventArgs e)
    {
        FormPlugin formPlugin = new FormPlugin();
        ds.Tables.Clear();
        // Only ds and output are written here. The completion handler reads them after this
        // returns.
        output = formPlugin.webapi_dbres_fill_full(ds, "home_statuses/getBannerTop.php", false, "Authorization", "db_table", "db_table");
        formPlugin.Dispose();
    }

    private void LoginForm_Load(object sender, RunWorkerCompletedEventArgs e)
    {
        if (!output.is_succeeded)
        {
            MessageBox.Show(this, output.msg);
            return;
        }
        foreach (DataRow row in ds.Tables["db_table"].Rows)
        {
            int num = 0;
            try
            {
                // Rows whose id is not a number are skipped.
                num = Convert.ToInt32(row["id"]);
            }
            catch
            {
                continue;
            }
            if (num == count1)
            {
                // A null or blank link ends the search and leaves lastTime empty, so clicking the
                // banner opens the default site.
                if (FormPlugin.NULL.Contains(row["img_href"]) || !(row["img_href"].ToString().Trim() != string.Empty))
                {
                    break;
                }
                string href = row["img_href"].ToString().Trim();
                Uri uri;
                // Only absolute http or https addresses are kept, so Process.Start never receives
                // another scheme from this row.
                if (Uri.TryCreate(href, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    lastTime = uri.AbsoluteUri;
                }
                break;
            }
        }
    }

    private void textEdit2_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            LoginFunc();
        }
    }

    private void simpleButton2_Click(object sender, EventArgs e)
    {
        if (nameCombo.Text.Trim().Length == 0)
        {
            MessageBox.Show(this, "Хэрэглэгчийн нэрийг оруулна уу?");
        }
        else if (textEdit2.Text.Length == 0)
        {
            MessageBox.Show(this, "Нууц үгээ оруулна уу?");
        }
        else
        {
            LoginFunc();
        }
    }

    private void LoginFunc()
    {
        LoadingContext context = new LoadingContext();
        context.Owner = this;
        context.ResultTable = new DataTable("login_user_t");
        FormPlugin.ShowLoading(new FLoadingForm.TheProcess(context.um), new FLoadingForm.TheActionIfSucceed(context.un), "Нэвтэрч байна түр хүлээнэ үү");
    }

    private void SaveOrCreateFile()
    {
        try
        {
            // Quotes are doubled for the DataTable filter syntax. Only names not yet stored are
            // appended.
            DataRow[] array = dt.Select("username = '" + nameCombo.Text.Replace("'", "''") + "'");
            if (array == null || array.Length == 0)
            {
                // The new id is the row count plus one. If that id already exists, the primary key
                // rejects the row and the swallowed exception leaves the file unchanged.
                dt.Rows.Add(dt.Rows.Count + 1, nameCombo.Text, DateTime.Now);
                dt.WriteXml(path2);
            }
        }
        catch (Exception)
        {
        }
    }

    private void simpleButton1_Click(object sender, EventArgs e)
    {
        Process.Start("http://m.vendor.example");
    }

    private void pictureBox1_Click(object sender, EventArgs e)
    {
        if (lastTime == string.Empty)
        {
            Process.Start("http://m.vendor.example");
        }
        else
        {
            Process.Start(lastTime);
        }
    }

    private void pictureEdit_Click(object sender, EventArgs e)
    {
        string text = string.Empty;
        string pathRoot = Path.GetPathRoot(Environment.SystemDirectory);
        bool flag = false;
        // The first AnyDesk.exe found is used. The order is Program Files, then Program Files
        // (x86), then the application folder.
        text = pathRoot + "/Program Files/AnyDesk/AnyDesk.exe";
        if (File.Exists(text))
        {
            flag = true;
        }
        if (!flag)
        {
            text = pathRoot + "/Program Files (x86)/AnyDesk/AnyDesk.exe";
            if (File.Exists(text))
            {
                flag = true;
            }
        }
        if (!flag)
        {
            text = Application.StartupPath + "/AnyDesk/AnyDesk.exe";
            if (File.Exists(text))
            {
                flag = true;
            }
        }
        if (!flag)
        {
            MessageBox.Show(this, "Програм суулгагдаагүй байна!");
        }
        else
        {
            FOpenThirdExe fOpenThirdExe = new FOpenThirdExe();
            fOpenThirdExe.ThirdExePath = text;
            if (text.Contains("Program Files (x86)"))
            {
                fOpenThirdExe.lookup_in_background = true;
            }
            fOpenThirdExe.ThirdExeProcessName = "AnyDesk";
            fOpenThirdExe.ShowDialog();
            fOpenThirdExe.Dispose();
        }
    }

    private void pictureEdit_MouseHover(object sender, EventArgs e)
    {
        pictureEdit.BackColor = Color.Green;
    }

    private void pictureEdit_MouseLeave(object sender, EventArgs e)
    {
        pictureEdit.BackColor = Color.Transparent;
    }

    private void db_lookup_ctl_EditValueChanged(object sender, EventArgs e)
    {
        if (!FormPlugin.DefaultSettings.is_OF_DB && FormPlugin.is_db_online && db_lookup_ctl.EditValue != null && db_lookup_ctl.EditValue.ToString() != string.Empty)
        {
            string text = string.Empty;
            if (FormPlugin.DBRes.conn != null && FormPlugin.DBRes.conn.State == ConnectionState.Open)
            {
                text = FormPlugin.DBRes.conn.Database;
            }
            // The comparison ignores case, so picking the already open database does nothing.
            if (db_lookup_ctl.EditValue.ToString().ToLower() != text.ToLower())
            {
                orderText = db_lookup_ctl.EditValue.ToString();
                string formText = db_lookup_ctl.GetColumnValue("name").ToString();
                FormPlugin.ShowLoading(ChooseCompanyCode_ProcessContent, formText + " ажилтан сонгогдлоо");
            }
        }
    }

    private void ChooseCompanyCode_ProcessContent()
    {
        int num = 0;
        string text2 = "linux-mysql-0.photo.vendor.example";
        // Every character of the database name that is not in а–я or А–Я is appended to the fixed
        // prefix. For example, "pharm_а1" adds "pharm_1". Letters such as ё or ө fall outside
        // these ranges and are kept.
        for (num = 0; num < orderText.Length; num++)
        {
            if ((orderText[num] < '\u0430' || orderText[num] > '\u044f') && (orderText[num] < 'А' || orderText[num] > 'Я'))
            {
                text2 += orderText[num].ToString();
            }
        }
        FormPlugin.Common_Output common_Output;
        string pass = "ENCRYPTED_DB_PASSWORD_PLACEHOLDER";
        string server = "datasource=" + FormPlugin.com_server.ToString().Trim() + ";Initial Catalog=" + orderText + ";UID=" + text2 + ";PASSWORD=" + Decrypt_func(pass);
        try
        {
            // A failed close, including a null connection, is ignored so the reconnect still runs.
            FormPlugin.DBRes.conn.Close();
        }
        catch
        {
        }
        common_Output = FormPlugin.ConnectToInnerDB(server, string.Empty);
        if (common_Output.is_succeeded)
        {
            FormPlugin.DBRes.conn = (common_Output.object_result as SqlConnection);
        }
        else
        {
            // A null connection is handled by the null check in db_lookup_ctl_EditValueChanged.
            FormPlugin.DBRes.conn = null;
            MessageBox.Show(orderText + " холбориход алдаа гарлаа" + common_Output.msg);
        }
    }

    private string Decrypt_func(string pass)
    {
        // The key is the MD5 of the UTF-32 bytes of the shifted string, which gives 16 bytes, so
        // TripleDES uses two keys. ECB mode, ISO10126 padding and UTF-32 text must all match the
        // side that produced the Base64 value.
        byte[] array = Convert.FromBase64String(pass);
        string pass2 = KHash("DB_PASSWORD_KEY_PLACEHOLDER");
        MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
        byte[] key = mD5CryptoServiceProvider.ComputeHash(Encoding.UTF32.GetBytes(pass2));
        mD5CryptoServiceProvider.Clear();
        TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider
        {
            Key = key,
            Mode = CipherMode.ECB,
            Padding = PaddingMode.ISO10126
        };
        byte[] bytes = tripleDESCryptoServiceProvider.CreateDecryptor().TransformFinalBlock(array, 0, array.Length);
        tripleDESCryptoServiceProvider.Clear();
        return Encoding.UTF32.GetString(bytes);
    }

    private string KHash(string value)
    {
        string text = string.Empty;
        for (int i = 0; i < value.Length; i++)
        {
            // Each character is shifted up by 2*(i+1), so "ab" becomes "cf". A result in the
            // surrogate range makes ConvertFromUtf32 throw.
            text += char.ConvertFromUtf32(value[i] + (i + 1) * 2);
        }
        return text;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        simpleButton1 = new SimpleButton();
        simpleButton2 = new SimpleButton();
        textEdit2 = new TextEdit();
        nameCombo = new ComboBoxEdit();
        emptySpaceItem1 = new EmptySpaceItem();
        labelControl1 = new LabelControl();
        labelControl2 = new LabelControl();
        uioUserLbl = new LabelControl();
        labelControl3 = new LabelControl();
        panel1 = new Panel();
        pictureEdit = new PictureEdit();
        timer1 = new Timer(components);
        db_lookup_ctl = new LookUpEdit();
        ((ISupportInitialize)textEdit2.Properties).BeginInit();
        ((ISupportInitialize)nameCombo.Properties).BeginInit();
        ((ISupportInitialize)emptySpaceItem1).BeginInit();
        ((ISupportInitialize)pictureEdit.Properties).BeginInit();
        ((ISupportInitialize)db_lookup_ctl.Properties).BeginInit();
        SuspendLayout();
        simpleButton1.Appearance.BackColor = Color.Transparent;
        simpleButton1.Appearance.ForeColor = Color.White;
        simpleButton1.Appearance.Options.UseBackColor = true;
        simpleButton1.Appearance.Options.UseForeColor = true;
        simpleButton1.ButtonStyle = BorderStyles.Simple;
        simpleButton1.DialogResult = DialogResult.No;
        simpleButton1.Location = new Point(440, 252);
        simpleButton1.Name = StringTable.sj(137678767);
        simpleButton1.Size = new Size(87, 25);
        simpleButton1.TabIndex = 3;
        simpleButton1.Text = StringTable.sj(137671066);
        simpleButton2.Appearance.BackColor = Color.Transparent;
        simpleButton2.Appearance.ForeColor = Color.White;
        simpleButton2.Appearance.Options.UseBackColor = true;
        simpleButton2.Appearance.Options.UseForeColor = true;
        simpleButton2.ButtonStyle = BorderStyles.Simple;
        simpleButton2.Location = new Point(350, 252);
        simpleButton2.Name = StringTable.sj(137678737);
        simpleButton2.Size = new Size(84, 25);
        simpleButton2.TabIndex = 2;
        simpleButton2.Text = StringTable.sj(137678722);
        simpleButton2.Click += new EventHandler(simpleButton2_Click);
        textEdit2.EditValue = string.Empty;
        textEdit2.Location = new Point(350, 226);
        textEdit2.Name = StringTable.sj(137678845);
        textEdit2.Properties.BorderStyle = BorderStyles.NoBorder;
        textEdit2.Size = new Size(177, 18);
        textEdit2.TabIndex = 1;
        textEdit2.KeyDown += new KeyEventHandler(textEdit2_KeyDown);
        nameCombo.EditValue = string.Empty;
        nameCombo.EnterMoveNextControl = true;
        nameCombo.Location = new Point(350, 185);
        nameCombo.Name = StringTable.sj(137678829);
        nameCombo.Properties.BorderStyle = BorderStyles.NoBorder;
        nameCombo.Properties.Buttons.AddRange(new EditorButton[]
        {
            new EditorButton(ButtonPredefines.Combo)
        });
        nameCombo.Size = new Size(177, 18);
        nameCombo.TabIndex = 0;
        emptySpaceItem1.AllowHotTrack = false;
        emptySpaceItem1.CustomizationFormText = StringTable.sj(137678812);
        emptySpaceItem1.Location = new Point(244, 133);
        emptySpaceItem1.Name = StringTable.sj(137678812);
        emptySpaceItem1.Size = new Size(64, 33);
        emptySpaceItem1.TextSize = new Size(0, 0);
        labelControl1.Appearance.ForeColor = Color.White;
        labelControl1.Location = new Point(350, 169);
        labelControl1.Name = StringTable.sj(137662654);
        labelControl1.Size = new Size(91, 13);
        labelControl1.TabIndex = 0;
        labelControl1.Text = StringTable.sj(137678646);
        labelControl2.Appearance.ForeColor = Color.White;
        labelControl2.Location = new Point(350, 210);
        labelControl2.Name = StringTable.sj(137678621);
        labelControl2.Size = new Size(42, 13);
        labelControl2.TabIndex = 1;
        labelControl2.Text = StringTable.sj(137678601);
        uioUserLbl.Appearance.Font = new Font(StringTable.sj(137664987), 8f);
        uioUserLbl.Appearance.ForeColor = Color.White;
        uioUserLbl.Cursor = Cursors.Hand;
        uioUserLbl.Location = new Point(402, 103);
        uioUserLbl.Name = StringTable.sj(137663371);
        uioUserLbl.Size = new Size(70, 13);
        uioUserLbl.TabIndex = 4;
        uioUserLbl.Text = "http://m.vendor.example";
        uioUserLbl.Click += new EventHandler(simpleButton1_Click);
        labelControl3.Appearance.Font = new Font(StringTable.sj(137664987), 15f);
        labelControl3.Appearance.ForeColor = Color.White;
        labelControl3.Location = new Point(372, 76);
        labelControl3.Name = StringTable.sj(137670743);
        labelControl3.Size = new Size(130, 24);
        labelControl3.TabIndex = 6;
        labelControl3.Text = StringTable.sj(137678690);
        panel1.BackColor = Color.Transparent;
        panel1.Cursor = Cursors.Hand;
        panel1.Location = new Point(0, 0);
        panel1.Name = StringTable.sj(137662488);
        panel1.Size = new Size(278, 350);
        panel1.TabIndex = 7;
        panel1.Click += new EventHandler(pictureBox1_Click);
        pictureEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        pictureEdit.Cursor = Cursors.Hand;
        pictureEdit.Location = new Point(489, 319);
        pictureEdit.Name = StringTable.sj(137671049);
        pictureEdit.Properties.Appearance.BackColor = Color.Transparent;
        pictureEdit.Properties.Appearance.Options.UseBackColor = true;
        pictureEdit.Properties.BorderStyle = BorderStyles.NoBorder;
        pictureEdit.Size = new Size(105, 25);
        pictureEdit.TabIndex = 53;
        pictureEdit.ToolTip = StringTable.sj(137671141);
        pictureEdit.Click += new EventHandler(pictureEdit_Click);
        pictureEdit.MouseLeave += new EventHandler(pictureEdit_MouseLeave);
        pictureEdit.MouseHover += new EventHandler(pictureEdit_MouseHover);
        timer1.Tick += new EventHandler(timer1_Tick);
        db_lookup_ctl.EnterMoveNextControl = true;
        db_lookup_ctl.Location = new Point(350, 143);
        db_lookup_ctl.Margin = new Padding(2);
        db_lookup_ctl.Name = StringTable.sj(137678672);
        db_lookup_ctl.Properties.Appearance.BorderColor = Color.FromArgb(154, 207, 250);
        db_lookup_ctl.Properties.Appearance.Options.UseBorderColor = true;
        db_lookup_ctl.Properties.BorderStyle = BorderStyles.NoBorder;
        db_lookup_ctl.Properties.Buttons.AddRange(new EditorButton[]
        {
            new EditorButton(ButtonPredefines.Combo)
        });
        db_lookup_ctl.Properties.Columns.AddRange(new LookUpColumnInfo[]
        {
            new LookUpColumnInfo(StringTable.sj(137677660), 150, StringTable.sj(137678660)),
            new LookUpColumnInfo(StringTable.sj(137678521), 100, StringTable.sj(137678507))
        });
        db_lookup_ctl.Properties.DisplayMember = StringTable.sj(137677660);
        db_lookup_ctl.Properties.NullText = string.Empty;
        db_lookup_ctl.Properties.ValueMember = StringTable.sj(137678521);
        db_lookup_ctl.Size = new Size(177, 18);
        db_lookup_ctl.TabIndex = 54;
        db_lookup_ctl.Visible = false;
        db_lookup_ctl.EditValueChanged += new EventHandler(db_lookup_ctl_EditValueChanged);
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.FromArgb(255, 128, 128);
        ClientSize = new Size(600, 350);
        Controls.Add(db_lookup_ctl);
        Controls.Add(pictureEdit);
        Controls.Add(panel1);
        Controls.Add(labelControl3);
        Controls.Add(uioUserLbl);
        Controls.Add(labelControl1);
        Controls.Add(nameCombo);
        Controls.Add(labelControl2);
        Controls.Add(simpleButton2);
        Controls.Add(textEdit2);
        Controls.Add(simpleButton1);
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        Name = StringTable.sj(137676840);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringTable.sj(137678722);
        TransparencyKey = Color.FromArgb(192, 255, 255);
        Load += new EventHandler(LoginForm_Load);
        Shown += new EventHandler(LoginForm_Shown);
        ((ISupportInitialize)textEdit2.Properties).EndInit();
        ((ISupportInitialize)nameCombo.Properties).EndInit();
        ((ISupportInitialize)emptySpaceItem1).EndInit();
        ((ISupportInitialize)pictureEdit.Properties).EndInit();
        ((ISupportInitialize)db_lookup_ctl.Properties).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    private sealed partial class LoadingContext
    {
        public StartupForm Owner;

        public DataTable ResultTable;

        // Runs behind the loading window: the user whose name and password were typed.
        public void um()
        {
            SqlCommand command = new SqlCommand("select id, user_name, role_id from users where user_name = @user_name and password = @password", FormPlugin.DBRes.conn);
            command.Parameters.Add("@user_name", SqlDbType.NVarChar, 100).Value = Owner.nameCombo.Text.Trim();
            command.Parameters.Add("@password", SqlDbType.NVarChar, 200).Value = Owner.textEdit2.Text;
            new SqlDataAdapter(command).Fill(ResultTable);
        }

        // Back on the form: a found user is signed in and remembered, and the form closes with OK.
        public void un()
        {
            if (ResultTable.Rows.Count == 0)
            {
                MessageBox.Show(Owner, "Нэвтрэх нэр эсвэл нууц үг буруу байна!");
                return;
            }
            FormPlugin.UserID = Convert.ToInt32(ResultTable.Rows[0]["id"]);
            FormPlugin.UserLoginName = ResultTable.Rows[0]["user_name"].ToString();
            FormPlugin.UserRole = ResultTable.Rows[0]["role_id"].ToString();
            Owner.SaveOrCreateFile();
            Owner.DialogResult = DialogResult.OK;
        }
    }
}
