/*
 * A login dialog. The constructor fills the user-name combo from an XML file beside the
 * executable. Load picks a random unexpired JPEG banner from the startup folder as the background.
 * Shown lists the server's databases when one is online, then starts a timer that fetches the
 * banner list once on a background worker to find the chosen banner's link. Choosing another
 * database reconnects FormPlugin.DBRes.conn. Login runs a user query behind a loading window
 * through LoadingContext. On a match it sets FormPlugin's user fields, remembers the name and sets
 * DialogResult to OK.
 */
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
    /// <summary>
    /// Set when a database is picked and read by ChooseCompanyCode_ProcessContent, which uses it
    /// both as the catalog and as the source of the user id suffix.
    /// </summary>
    private string selectedDatabase = string.Empty;

    private string bannerPath = string.Empty;

    public string externalKey = string.Empty;

    private DataSet bannerDataSet = new DataSet();

    /// <summary>
    /// Stays empty unless the banner list gives an absolute http or https link for bannerId; while
    /// empty, a banner click opens the default site.
    /// </summary>
    private string bannerLink = string.Empty;

    /// <summary>
    /// Remembered names, with columns id, username and date, saved as XML at userNameFilePath.
    /// </summary>
    private DataTable userNameTable;

    private string userNameFilePath;

    /// <summary>
    /// Zero until Load has shown a banner file; the timer waits for a positive value.
    /// </summary>
    private int bannerId;

    private BackgroundWorker bannerWorker;

    /// <summary>
    /// Written by the worker and read by the completion handler, so the two share it without a
    /// lock.
    /// </summary>
    private FormPlugin.Common_Output bannerResult;

    private IContainer components;

    private TextEdit passwordEdit;

    private SimpleButton exitButton;

    private SimpleButton loginButton;

    private EmptySpaceItem emptySpaceItem;

    public ComboBoxEdit nameCombo;

    private LabelControl userNameLabel;

    private LabelControl passwordLabel;

    private LabelControl siteLabel;

    private LabelControl titleLabel;

    private Panel bannerPanel;

    private PictureEdit remoteSupportPicture;

    private Timer bannerTimer;

    private LookUpEdit db_lookup_ctl;
    
    public StartupForm()
    {
        InitializeComponent();
        try
        {
            userNameFilePath = (Path.GetDirectoryName(Application.ExecutablePath) + "/qwerasdf.zxc");
            userNameTable = new DataTable("MyRecords");
            // id is the primary key, and SaveUserName fills it with Rows.Count + 1.
            DataColumn[] primaryKey = new DataColumn[1]
            {
                userNameTable.Columns.Add("id", typeof(int))
            };
            userNameTable.PrimaryKey = primaryKey;
            userNameTable.Columns.Add("username", typeof(string));
            userNameTable.Columns.Add("date", typeof(DateTime));
            // Any read or parse failure is swallowed, leaving the combo's items as the designer
            // set them.
            if (File.Exists(userNameFilePath))
            {
                userNameTable.ReadXml(userNameFilePath);
                if (userNameTable.Rows.Count > 0)
                {
                    nameCombo.Properties.Items.Clear();
                    foreach (DataRow row in userNameTable.Rows)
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

    private void StartupForm_Load(object sender, EventArgs e)
    {
        passwordEdit.Properties.PasswordChar = '*';
        bool backgroundSet = false;
        try
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(Application.StartupPath + "/startup");
            string[] nameParts;
            FileInfo[] files = directoryInfo.GetFiles("*.jpg");
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("img", typeof(string));
            dataTable.Columns.Add("count1", typeof(int));
            dataTable.Columns.Add("id", typeof(int));
            if (files.Length != 0)
            {
                foreach (FileInfo fileInfo in files)
                {
                    // A banner file name needs at least six underscore-separated parts: part 3 is
                    // a yyMMdd expiry date, part 2 fills count1, and part 5 is the banner id, so a
                    // part 5 of "7" gives id 7.
                    nameParts = Path.GetFileNameWithoutExtension(fileInfo.Name).Split('_');
                    if (nameParts.Length > 5)
                    {
                        // The expiry date is midnight of that day minus now, so a file that
                        // expires today already gives a negative value and is skipped.
                        double totalDays = new DateTime(2000 + Convert.ToInt32(nameParts[3].Substring(0, 2)), Convert.ToInt32(nameParts[3].Substring(2, 2)), Convert.ToInt32(nameParts[3].Substring(4, 2))).Subtract(DateTime.Now).TotalDays;
                        if (totalDays >= 0.0)
                        {
                            dataTable.Rows.Add(fileInfo.FullName, Convert.ToInt32(nameParts[2]), Convert.ToInt32(nameParts[5]));
                        }
                    }
                }
                // When no file qualifies, Next(0) returns 0 and Rows[0] throws, and the outer
                // catch falls back to the default background.
                int bannerIndex = new Random().Next(dataTable.Rows.Count);
                bannerPath = dataTable.Rows[bannerIndex]["img"].ToString();
                try
                {
                    using (Image image = Image.FromFile(bannerPath))
                    {
                        // A clone is kept because the loaded image is disposed when the using
                        // block ends.
                        BackgroundImage = (Image)image.Clone();
                    }
                    // bannerId is set only after the image has loaded, so the timer never fetches
                    // a link for a banner that isn't shown.
                    bannerId = Convert.ToInt32(dataTable.Rows[bannerIndex]["id"]);
                    backgroundSet = true;
                }
                catch
                {
                    backgroundSet = false;
                }
            }
        }
        catch
        {
            backgroundSet = false;
        }
        if (!backgroundSet)
        {
            BackgroundImage = (Image)PluginInterface._static.rm.GetObject("MainForm_BG_IMAGE");
        }
        remoteSupportPicture.Image = (Image)PluginInterface._static.rm.GetObject("LoginForm_LoginBox");
    }

    private void StartupForm_Shown(object sender, EventArgs e)
    {
        if (!FormPlugin.DefaultSettings.is_OF_DB && FormPlugin.is_db_online)
        {
            DataSet dataSet = new DataSet();
            string tableName = "db_table";
            FormPlugin.DBRes.Fill(dataSet, "select name from sysdatabases where name not in ('master','tempdb','model','msdb','mvdfoyH9gw23sjDus964vhuPAF8Twe') and name not like '%system%' order by name asc", tableName);
            db_lookup_ctl.Properties.DataSource = dataSet.Tables[tableName];
            // Setting EditValue fires EditValueChanged, but that handler skips the reconnect when
            // the value matches the open database.
            if (dataSet.Tables[tableName].Select("name = '" + FormPlugin.DBRes.conn.Database + "'").Length != 0)
            {
                db_lookup_ctl.EditValue = FormPlugin.DBRes.conn.Database;
            }
            // The lookup starts hidden and stays hidden when the server lists no databases.
            if (dataSet.Tables[tableName].Rows.Count > 0)
            {
                db_lookup_ctl.Visible = true;
            }
        }
        bannerTimer.Start();
    }

    private void bannerTimer_Tick(object sender, EventArgs e)
    {
        // All three conditions must hold. The timer is stopped before the work starts, so each
        // Start gives at most one fetch.
        if (bannerPath != string.Empty && FormPlugin.orion_token != string.Empty && bannerId > 0)
        {
            bannerTimer.Stop();
            // The worker and its handlers are created once and reused on later runs.
            if (bannerWorker == null)
            {
                bannerWorker = new BackgroundWorker();
                // DoWork runs off the UI thread, and the completion handler runs back on it.
                bannerWorker.DoWork += new DoWorkEventHandler(bannerWorker_DoWork);
                bannerWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bannerWorker_RunWorkerCompleted);
            }
            bannerWorker.RunWorkerAsync();
        }
    }

    private void bannerWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        FormPlugin formPlugin = new FormPlugin();
        // Clearing first lets a repeated fill add db_table again without a name clash.
        bannerDataSet.Tables.Clear();
        // Only bannerDataSet and bannerResult are written here. The completion handler reads them after this
        // returns.
        bannerResult = formPlugin.webapi_dbres_fill_full(bannerDataSet, "home_statuses/getBannerTop.php", false, "Authorization", "db_table", "db_table");
        formPlugin.Dispose();
    }

    private void bannerWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // On failure only the message is shown, and bannerLink keeps its earlier value.
        if (!bannerResult.is_succeeded)
        {
            MessageBox.Show(this, bannerResult.msg);
            return;
        }
        foreach (DataRow row in bannerDataSet.Tables["db_table"].Rows)
        {
            int id = 0;
            try
            {
                id = Convert.ToInt32(row["id"]);
            }
            catch
            {
                // Rows whose id won't convert are skipped, not treated as id 0.
                continue;
            }
            if (id == bannerId)
            {
                // A null or blank link ends the search and leaves bannerLink empty, so clicking the
                // banner opens the default site.
                if (FormPlugin.NULL.Contains(row["img_href"]) || !(row["img_href"].ToString().Trim() != string.Empty))
                {
                    break;
                }
                string href = row["img_href"].ToString().Trim();
                Uri uri;
                // Relative links and other schemes leave bannerLink unchanged.
                if (Uri.TryCreate(href, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    bannerLink = uri.AbsoluteUri;
                }
                break;
            }
        }
    }

    private void passwordEdit_KeyDown(object sender, KeyEventArgs e)
    {
        // Enter logs in directly, without the empty-field checks in loginButton_Click.
        if (e.KeyCode == Keys.Return)
        {
            Login();
        }
    }

    private void loginButton_Click(object sender, EventArgs e)
    {
        // The name is checked trimmed, while the password is checked as typed.
        if (nameCombo.Text.Trim().Length == 0)
        {
            MessageBox.Show(this, "Хэрэглэгчийн нэрийг оруулна уу?");
        }
        else if (passwordEdit.Text.Length == 0)
        {
            MessageBox.Show(this, "Нууц үгээ оруулна уу?");
        }
        else
        {
            Login();
        }
    }

    private void Login()
    {
        LoadingContext context = new LoadingContext();
        context.Owner = this;
        context.ResultTable = new DataTable("login_user_t");
        // LoadUser is passed as the process and OnLoaded as the action on success, and both share
        // this context.
        FormPlugin.ShowLoading(new FLoadingForm.TheProcess(context.LoadUser), new FLoadingForm.TheActionIfSucceed(context.OnLoaded), "Нэвтэрч байна түр хүлээнэ үү");
    }

    private void SaveUserName()
    {
        try
        {
            // Quotes are doubled so the filter expression stays valid, e.g. O'Neil becomes
            // 'O''Neil'. DataTable matching here is case-insensitive unless CaseSensitive is set.
            DataRow[] sameNames = userNameTable.Select("username = '" + nameCombo.Text.Replace("'", "''") + "'");
            if (sameNames == null || sameNames.Length == 0)
            {
                // The whole table is rewritten to the file each time a new name is added.
                userNameTable.Rows.Add(userNameTable.Rows.Count + 1, nameCombo.Text, DateTime.Now);
                userNameTable.WriteXml(userNameFilePath);
            }
        }
        catch (Exception)
        {
        }
    }

    private void siteLabel_Click(object sender, EventArgs e)
    {
        Process.Start("http://m.vendor.example");
    }

    private void bannerPanel_Click(object sender, EventArgs e)
    {
        if (bannerLink == string.Empty)
        {
            Process.Start("http://m.vendor.example");
        }
        else
        {
            Process.Start(bannerLink);
        }
    }

    private void remoteSupportPicture_Click(object sender, EventArgs e)
    {
        string exePath = string.Empty;
        // The root of the drive holding the system directory.
        string pathRoot = Path.GetPathRoot(Environment.SystemDirectory);
        bool found = false;
        // Three places are tried in order: Program Files, Program Files (x86), then an AnyDesk
        // folder under the startup path. The first existing file wins.
        exePath = pathRoot + "/Program Files/AnyDesk/AnyDesk.exe";
        if (File.Exists(exePath))
        {
            found = true;
        }
        if (!found)
        {
            exePath = pathRoot + "/Program Files (x86)/AnyDesk/AnyDesk.exe";
            if (File.Exists(exePath))
            {
                found = true;
            }
        }
        if (!found)
        {
            exePath = Application.StartupPath + "/AnyDesk/AnyDesk.exe";
            if (File.Exists(exePath))
            {
                found = true;
            }
        }
        if (!found)
        {
            MessageBox.Show(this, "Програм суулгагдаагүй байна!");
        }
        else
        {
            FOpenThirdExe fOpenThirdExe = new FOpenThirdExe();
            fOpenThirdExe.ThirdExePath = exePath;
            // The x86 location also sets lookup_in_background on the launcher dialog.
            if (exePath.Contains("Program Files (x86)"))
            {
                fOpenThirdExe.lookup_in_background = true;
            }
            fOpenThirdExe.ThirdExeProcessName = "AnyDesk";
            fOpenThirdExe.ShowDialog();
            fOpenThirdExe.Dispose();
        }
    }

    private void remoteSupportPicture_MouseHover(object sender, EventArgs e)
    {
        remoteSupportPicture.BackColor = Color.Green;
    }

    private void remoteSupportPicture_MouseLeave(object sender, EventArgs e)
    {
        remoteSupportPicture.BackColor = Color.Transparent;
    }

    private void db_lookup_ctl_EditValueChanged(object sender, EventArgs e)
    {
        if (!FormPlugin.DefaultSettings.is_OF_DB && FormPlugin.is_db_online && db_lookup_ctl.EditValue != null && db_lookup_ctl.EditValue.ToString() != string.Empty)
        {
            string openDatabase = string.Empty;
            if (FormPlugin.DBRes.conn != null && FormPlugin.DBRes.conn.State == ConnectionState.Open)
            {
                openDatabase = FormPlugin.DBRes.conn.Database;
            }
            // The comparison ignores case. When nothing is open, openDatabase is empty, so any
            // choice triggers a connect.
            if (db_lookup_ctl.EditValue.ToString().ToLower() != openDatabase.ToLower())
            {
                selectedDatabase = db_lookup_ctl.EditValue.ToString();
                // The display name is used only for the loading message.
                string databaseName = db_lookup_ctl.GetColumnValue("name").ToString();
                FormPlugin.ShowLoading(ChooseCompanyCode_ProcessContent, databaseName + " ажилтан сонгогдлоо");
            }
        }
    }

    private void ChooseCompanyCode_ProcessContent()
    {
        int i = 0;
        string userId = "linux-mysql-0.photo.vendor.example";
        // Cyrillic letters а–я and А–Я are dropped from the database name and every other
        // character is appended to the fixed prefix. For example, "Абв12" adds "12".
        for (i = 0; i < selectedDatabase.Length; i++)
        {
            if ((selectedDatabase[i] < '\u0430' || selectedDatabase[i] > '\u044f') && (selectedDatabase[i] < 'А' || selectedDatabase[i] > 'Я'))
            {
                userId += selectedDatabase[i].ToString();
            }
        }
        FormPlugin.Common_Output result;
        string pass = "ENCRYPTED_DB_PASSWORD_PLACEHOLDER";
        string connectionString = "datasource=" + FormPlugin.com_server.ToString().Trim() + ";Initial Catalog=" + selectedDatabase + ";UID=" + userId + ";PASSWORD=" + Decrypt_func(pass);
        try
        {
            // A close failure, such as a null connection, is ignored so the new connection is
            // still tried.
            FormPlugin.DBRes.conn.Close();
        }
        catch
        {
        }
        result = FormPlugin.ConnectToInnerDB(connectionString, string.Empty);
        if (result.is_succeeded)
        {
            FormPlugin.DBRes.conn = (result.object_result as SqlConnection);
        }
        else
        {
            // On failure conn is left null rather than pointing at the closed connection.
            FormPlugin.DBRes.conn = null;
            MessageBox.Show(selectedDatabase + " холбориход алдаа гарлаа" + result.msg);
        }
    }

    /// <summary>
    /// Decodes base64, then decrypts with TripleDES in ECB mode with ISO10126 padding. The 16-byte
    /// key is the MD5 of the UTF-32 bytes of KHash's output, and the plaintext is read back as
    /// UTF-32.
    /// </summary>
    private string Decrypt_func(string pass)
    {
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

    /// <summary>
    /// Shifts each character up by twice its one-based position, so "AA" becomes "CE": 65+2 gives
    /// 67 and 65+4 gives 69. ConvertFromUtf32 throws if a shifted value lands in the surrogate
    /// range.
    /// </summary>
    private string KHash(string value)
    {
        string text = string.Empty;
        for (int i = 0; i < value.Length; i++)
        {
            text += char.ConvertFromUtf32(value[i] + (i + 1) * 2);
        }
        return text;
    }

    /// <summary>
    /// components owns bannerTimer, so disposing it also disposes the timer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the controls with names and texts from StringTable.sj. exitButton returns
    /// DialogResult.No, and db_lookup_ctl starts hidden until StartupForm_Shown finds databases.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        exitButton = new SimpleButton();
        loginButton = new SimpleButton();
        passwordEdit = new TextEdit();
        nameCombo = new ComboBoxEdit();
        emptySpaceItem = new EmptySpaceItem();
        userNameLabel = new LabelControl();
        passwordLabel = new LabelControl();
        siteLabel = new LabelControl();
        titleLabel = new LabelControl();
        bannerPanel = new Panel();
        remoteSupportPicture = new PictureEdit();
        bannerTimer = new Timer(components);
        db_lookup_ctl = new LookUpEdit();
        ((ISupportInitialize)passwordEdit.Properties).BeginInit();
        ((ISupportInitialize)nameCombo.Properties).BeginInit();
        ((ISupportInitialize)emptySpaceItem).BeginInit();
        ((ISupportInitialize)remoteSupportPicture.Properties).BeginInit();
        ((ISupportInitialize)db_lookup_ctl.Properties).BeginInit();
        SuspendLayout();
        exitButton.Appearance.BackColor = Color.Transparent;
        exitButton.Appearance.ForeColor = Color.White;
        exitButton.Appearance.Options.UseBackColor = true;
        exitButton.Appearance.Options.UseForeColor = true;
        exitButton.ButtonStyle = BorderStyles.Simple;
        exitButton.DialogResult = DialogResult.No;
        exitButton.Location = new Point(440, 252);
        exitButton.Name = StringTable.sj(137678767);
        exitButton.Size = new Size(87, 25);
        exitButton.TabIndex = 3;
        exitButton.Text = StringTable.sj(137671066);
        loginButton.Appearance.BackColor = Color.Transparent;
        loginButton.Appearance.ForeColor = Color.White;
        loginButton.Appearance.Options.UseBackColor = true;
        loginButton.Appearance.Options.UseForeColor = true;
        loginButton.ButtonStyle = BorderStyles.Simple;
        loginButton.Location = new Point(350, 252);
        loginButton.Name = StringTable.sj(137678737);
        loginButton.Size = new Size(84, 25);
        loginButton.TabIndex = 2;
        loginButton.Text = StringTable.sj(137678722);
        loginButton.Click += new EventHandler(loginButton_Click);
        passwordEdit.EditValue = string.Empty;
        passwordEdit.Location = new Point(350, 226);
        passwordEdit.Name = StringTable.sj(137678845);
        passwordEdit.Properties.BorderStyle = BorderStyles.NoBorder;
        passwordEdit.Size = new Size(177, 18);
        passwordEdit.TabIndex = 1;
        passwordEdit.KeyDown += new KeyEventHandler(passwordEdit_KeyDown);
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
        emptySpaceItem.AllowHotTrack = false;
        emptySpaceItem.CustomizationFormText = StringTable.sj(137678812);
        emptySpaceItem.Location = new Point(244, 133);
        emptySpaceItem.Name = StringTable.sj(137678812);
        emptySpaceItem.Size = new Size(64, 33);
        emptySpaceItem.TextSize = new Size(0, 0);
        userNameLabel.Appearance.ForeColor = Color.White;
        userNameLabel.Location = new Point(350, 169);
        userNameLabel.Name = StringTable.sj(137662654);
        userNameLabel.Size = new Size(91, 13);
        userNameLabel.TabIndex = 0;
        userNameLabel.Text = StringTable.sj(137678646);
        passwordLabel.Appearance.ForeColor = Color.White;
        passwordLabel.Location = new Point(350, 210);
        passwordLabel.Name = StringTable.sj(137678621);
        passwordLabel.Size = new Size(42, 13);
        passwordLabel.TabIndex = 1;
        passwordLabel.Text = StringTable.sj(137678601);
        siteLabel.Appearance.Font = new Font(StringTable.sj(137664987), 8f);
        siteLabel.Appearance.ForeColor = Color.White;
        siteLabel.Cursor = Cursors.Hand;
        siteLabel.Location = new Point(402, 103);
        siteLabel.Name = StringTable.sj(137663371);
        siteLabel.Size = new Size(70, 13);
        siteLabel.TabIndex = 4;
        siteLabel.Text = "http://m.vendor.example";
        siteLabel.Click += new EventHandler(siteLabel_Click);
        titleLabel.Appearance.Font = new Font(StringTable.sj(137664987), 15f);
        titleLabel.Appearance.ForeColor = Color.White;
        titleLabel.Location = new Point(372, 76);
        titleLabel.Name = StringTable.sj(137670743);
        titleLabel.Size = new Size(130, 24);
        titleLabel.TabIndex = 6;
        titleLabel.Text = StringTable.sj(137678690);
        bannerPanel.BackColor = Color.Transparent;
        bannerPanel.Cursor = Cursors.Hand;
        bannerPanel.Location = new Point(0, 0);
        bannerPanel.Name = StringTable.sj(137662488);
        bannerPanel.Size = new Size(278, 350);
        bannerPanel.TabIndex = 7;
        bannerPanel.Click += new EventHandler(bannerPanel_Click);
        remoteSupportPicture.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        remoteSupportPicture.Cursor = Cursors.Hand;
        remoteSupportPicture.Location = new Point(489, 319);
        remoteSupportPicture.Name = StringTable.sj(137671049);
        remoteSupportPicture.Properties.Appearance.BackColor = Color.Transparent;
        remoteSupportPicture.Properties.Appearance.Options.UseBackColor = true;
        remoteSupportPicture.Properties.BorderStyle = BorderStyles.NoBorder;
        remoteSupportPicture.Size = new Size(105, 25);
        remoteSupportPicture.TabIndex = 53;
        remoteSupportPicture.ToolTip = StringTable.sj(137671141);
        remoteSupportPicture.Click += new EventHandler(remoteSupportPicture_Click);
        remoteSupportPicture.MouseLeave += new EventHandler(remoteSupportPicture_MouseLeave);
        remoteSupportPicture.MouseHover += new EventHandler(remoteSupportPicture_MouseHover);
        bannerTimer.Tick += new EventHandler(bannerTimer_Tick);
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
        Controls.Add(remoteSupportPicture);
        Controls.Add(bannerPanel);
        Controls.Add(titleLabel);
        Controls.Add(siteLabel);
        Controls.Add(userNameLabel);
        Controls.Add(nameCombo);
        Controls.Add(passwordLabel);
        Controls.Add(loginButton);
        Controls.Add(passwordEdit);
        Controls.Add(exitButton);
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        Name = StringTable.sj(137676840);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringTable.sj(137678722);
        TransparencyKey = Color.FromArgb(192, 255, 255);
        Load += new EventHandler(StartupForm_Load);
        Shown += new EventHandler(StartupForm_Shown);
        ((ISupportInitialize)passwordEdit.Properties).EndInit();
        ((ISupportInitialize)nameCombo.Properties).EndInit();
        ((ISupportInitialize)emptySpaceItem).EndInit();
        ((ISupportInitialize)remoteSupportPicture.Properties).EndInit();
        ((ISupportInitialize)db_lookup_ctl.Properties).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    private sealed partial class LoadingContext
    {
        /// <summary>
        /// The form whose name and password controls LoadUser reads and whose state OnLoaded
        /// updates.
        /// </summary>
        public StartupForm Owner;

        /// <summary>
        /// Filled by LoadUser and read by OnLoaded. An empty table means no match.
        /// </summary>
        public DataTable ResultTable;

        // Runs behind the loading window: the user whose name and password were typed.
        public void LoadUser()
        {
            SqlCommand command = new SqlCommand("select id, user_name, role_id from users where user_name = @user_name and password = @password", FormPlugin.DBRes.conn);
            command.Parameters.Add("@user_name", SqlDbType.NVarChar, 100).Value = Owner.nameCombo.Text.Trim();
            command.Parameters.Add("@password", SqlDbType.NVarChar, 200).Value = Owner.passwordEdit.Text;
            // The name and password are bound as parameters, so quotes in either reach the query
            // as plain text.
            new SqlDataAdapter(command).Fill(ResultTable);
        }

        // Back on the form: a found user is signed in and remembered, and the form closes with OK.
        public void OnLoaded()
        {
            if (ResultTable.Rows.Count == 0)
            {
                // The form stays open so the user can try again.
                MessageBox.Show(Owner, "Нэвтрэх нэр эсвэл нууц үг буруу байна!");
                return;
            }
            // Only the first matching row is used.
            FormPlugin.UserID = Convert.ToInt32(ResultTable.Rows[0]["id"]);
            FormPlugin.UserLoginName = ResultTable.Rows[0]["user_name"].ToString();
            FormPlugin.UserRole = ResultTable.Rows[0]["role_id"].ToString();
            Owner.SaveUserName();
            Owner.DialogResult = DialogResult.OK;
        }
    }
}
