/*
 * A borderless login window that remembers user names in an XML file next to the executable and
 * fills the name combo from it at construction. On load it picks a background image from dated,
 * ranked PNG files in the login folder and reads a company id from their names. Once the form is
 * shown, a timer waits until an image path, the static FormPlugin token and that id are all set,
 * then a background worker looks up the company's link through the web API. The banner opens that
 * link, and the picture buttons launch helper executables through FOpenThirdExe.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PluginInterface;
using PluginForms;

public sealed partial class LauncherForm : FormPlugin
{
    /// <summary>
    /// Remembered user names, keyed by an int id; its columns are defined before ReadXml so rows
    /// from the file map onto them.
    /// </summary>
    private DataTable userNameTable = null;
    private string userNameFilePath = string.Empty;
    private string backgroundImagePath = string.Empty;
    /// <summary>
    /// Taken from the sixth underscore-separated part of a login image name; while it is 0 the
    /// timer never starts the company lookup.
    /// </summary>
    private int companyId = 0;
    /// <summary>
    /// Stays empty until the worker finds a matching company row; bannerPanel_Click falls back to
    /// the fixed site while it is empty.
    /// </summary>
    private string companyUrl = string.Empty;
    private BackgroundWorker companyWorker;
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.TextEdit passwordEdit;
    private DevExpress.XtraEditors.SimpleButton exitButton;
    private DevExpress.XtraEditors.SimpleButton loginButton;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
    public DevExpress.XtraEditors.ComboBoxEdit NameCombo;
    private DevExpress.XtraEditors.LabelControl userNameLabel;
    private DevExpress.XtraEditors.LabelControl passwordLabel;
    private DevExpress.XtraEditors.LabelControl siteLabel;
    private DevExpress.XtraEditors.PictureEdit printPicture;
    private DevExpress.XtraEditors.LabelControl titleLabel;
    private System.Windows.Forms.Panel bannerPanel;
    private DevExpress.XtraEditors.PictureEdit eBarimtPicture;
    private DevExpress.XtraEditors.PictureEdit taxPicture;
    /// <summary>
    /// Interval is not set, so it ticks at the WinForms default and polls until the lookup
    /// preconditions hold.
    /// </summary>
    private System.Windows.Forms.Timer startTimer;
    public LauncherForm()
    {
        InitializeComponent();
        try
        {
            this.userNameFilePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "//UserNamePrint.xml";
            this.userNameTable = new DataTable("tUserNamePrint");
            this.userNameTable.PrimaryKey = new DataColumn[] { this.userNameTable.Columns.Add("UserNamePrintid", typeof(int)) };
            this.userNameTable.Columns.Add("UserName", typeof(string));
            this.userNameTable.Columns.Add("LastUsed_at", typeof(DateTime));
            // A missing file, or any read error caught below, leaves the combo with its designer
            // items and an empty table.
            if (System.IO.File.Exists(this.userNameFilePath))
            {
                this.userNameTable.ReadXml(this.userNameFilePath);
                if (this.userNameTable.Rows.Count > 0)
                {
                    this.NameCombo.Properties.Items.Clear();
                    foreach (DataRow dataRow in this.userNameTable.Rows)
                    {
                        this.NameCombo.Properties.Items.Add(dataRow["UserName"]);
                    }
                }
            }
        }
        catch
        {
        }
    }
    private void LauncherForm_Load(object sender, EventArgs e)
    {
        this.passwordEdit.Properties.PasswordChar = '*';
        bool backgroundSet = false;
        try
        {
            // Names are split on '_' and need at least six parts: part 2 is an integer rank, part
            // 3 is a yymmdd date, and part 5 is the company id.
            DirectoryInfo directoryInfo = new DirectoryInfo(Application.StartupPath + "/login");
            FileInfo[] files = directoryInfo.GetFiles("*.png");
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ImageName", typeof(string));
            dataTable.Columns.Add("imagerund", typeof(int));
            if (files.Length > 0)
            {
                int maxRund = 0;
                string[] nameParts;
                foreach (FileInfo fileInfo in files)
                {
                    nameParts = System.IO.Path.GetFileNameWithoutExtension(fileInfo.Name).Split(new char[] { '_' });
                    if (nameParts.Length > 5)
                    {
                        // Keeps only images dated today or later; the yy digits are read as 20yy.
                        if ((new DateTime(2000 + Convert.ToInt32(nameParts[3].Substring(0, 2)), Convert.ToInt32(nameParts[3].Substring(2, 2)), Convert.ToInt32(nameParts[3].Substring(4, 2))) - DateTime.Today).TotalDays >= 0.0)
                        {
                            if (maxRund < Convert.ToInt32(nameParts[2]))
                            {
                                maxRund = Convert.ToInt32(nameParts[2]);
                            }
                            dataTable.Rows.Add(new object[]
                            {
                                fileInfo.FullName,
                                Convert.ToInt32(nameParts[2])
                            });
                        }
                        // Set for every file with enough parts, including ones already past their
                        // date, so the last such file enumerated wins.
                        this.companyId = Convert.ToInt32(nameParts[5]);
                    }
                }
                // Only images with the highest rank among the kept ones are candidates; ranks 1, 3
                // and 3 give maxRund 3 and two candidates.
                List<string> candidates = new List<string>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    if (Convert.ToInt32(dataRow["imagerund"]) == maxRund)
                    {
                        candidates.Add(dataRow["ImageName"].ToString());
                    }
                }
                // Picks by current second: with two candidates at second 47, 47 % 2 = 1 selects
                // the second one; with no candidates the modulo throws and the outer catch leaves
                // the path empty.
                this.backgroundImagePath = candidates[DateTime.Now.Second % candidates.Count];
                try
                {
                    // The path is already stored, so the company lookup can still start even if
                    // this image fails to load.
                    this.BackgroundImage = Image.FromFile(this.backgroundImagePath);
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
            this.BackgroundImage = PluginInterface._static.rm.GetObject("Pic_iOJd4gY.png") as Image;
        }
        this.printPicture.Image = (PluginInterface._static.rm.GetObject("rm_image.ico") as Image);
        this.eBarimtPicture.Image = (PluginInterface._static.rm.GetObject("rm_image1.ico") as Image);
        this.taxPicture.Image = (PluginInterface._static.rm.GetObject("rm_image2.ico") as Image);
    }
    private void LauncherForm_Shown(object sender, EventArgs e)
    {
        this.startTimer.Start();
    }
    private void startTimer_Tick(object sender, EventArgs e)
    {
        // Stopping the timer before RunWorkerAsync keeps ticks from starting the worker again
        // while it is busy; the worker is created and wired only once.
        if (this.backgroundImagePath != string.Empty && PluginInterface.FormPlugin.dravonix_token != string.Empty && this.companyId > 0)
        {
            this.startTimer.Stop();
            if (this.companyWorker == null)
            {
                this.companyWorker = new System.ComponentModel.BackgroundWorker();
                this.companyWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.companyWorker_DoWork);
            }
            this.companyWorker.RunWorkerAsync();
        }
    }
    private void companyWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        PluginInterface.FormPlugin.exec_sql_input exec_sql_input = new PluginInterface.FormPlugin.exec_sql_input();
        exec_sql_input.db_name = "dravonix";
        exec_sql_input.query = "select *from dbo.tCompany;";
        // Fetches every row of the company table as a JSON array of arrays; the request is
        // serialized here, so clearing the input afterwards does not change what was sent.
        string response = PluginInterface.FormPlugin.GetResultFromWebapi("api/exec_sql", Newtonsoft.Json.JsonConvert.SerializeObject(exec_sql_input), "", true);
        if (exec_sql_input.sql_params != null)
        {
            exec_sql_input.sql_params.Clear();
        }
        exec_sql_input.query = string.Empty;
        // An empty string or "[]" means no rows, so nothing is parsed and companyUrl stays empty.
        if (!(response == "[]") && !(response == string.Empty))
        {
            foreach (System.Collections.Generic.List<object> row in Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<System.Collections.Generic.List<object>>>(response))
            {
                int id = 0;
                try
                {
                    // Column 0 holds the id and column 20 the link; a JSON null arrives as the
                    // text "null" and is skipped.
                    if (row[0].ToString() != "null")
                    {
                        id = Convert.ToInt32(row[0]);
                    }
                    if (id == this.companyId && row[20].ToString() != "null")
                    {
                        this.companyUrl = row[20].ToString().Trim();
                        // Returns at the first row whose id matches; a parse or index error shows
                        // a message and stops the scan instead.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Алдаа гарлаа! " + ex.Message);
                    break;
                }
            }
        }
    }
    private void passwordEdit_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            this.Login();
        }
    }
    /// <summary>
    /// Both fields must be non-empty before Login runs; the name is trimmed for this check but the
    /// password is not.
    /// </summary>
    private void loginButton_Click(object sender, EventArgs e)
    {
        if (this.NameCombo.Text.Trim().Length == 0)
        {
            MessageBox.Show(this, "Хэрэглэгчийн нэр Хоосон байна.");
            return;
        }
        if (this.passwordEdit.Text.Length == 0)
        {
            MessageBox.Show(this, "Нууц үг Хоосон байна.");
            return;
        }
        this.Login();
    }
    private void Login()
    {
        // The context's LoadUser and OnLoaded are passed to ShowLoading as the process and the
        // success action, with an empty tUser table and this form as owner.
        LoadContext context = new LoadContext();
        context.Owner = this;
        context.ResultTable = new DataTable("tUser");
        FormPlugin.ShowLoading(new PluginInterface.FLoadingForm.TheProcess(context.LoadUser), new PluginInterface.FLoadingForm.TheActionIfSucceed(context.OnLoaded), "Уншиж байна...");
    }
    private void SaveUserName()
    {
        try
        {
            // Quotes are doubled so the name is a valid DataTable.Select string literal; an
            // existing name is neither added again nor given a new LastUsed_at.
            DataRow[] sameNames = this.userNameTable.Select("UserName='" + this.NameCombo.Text.Replace("'", "''") + "'");
            if (sameNames == null || sameNames.Length == 0)
            {
                // The new id is the row count plus one, so three saved names give id 4; the whole
                // table is then rewritten to the file.
                this.userNameTable.Rows.Add(new object[]
                {
                    this.userNameTable.Rows.Count + 1,
                    this.NameCombo.Text,
                    DateTime.Now
                });
                this.userNameTable.WriteXml(this.userNameFilePath);
            }
        }
        catch (Exception)
        {
        }
    }
    private void siteLabel_Click(object sender, EventArgs e)
    {
        System.Diagnostics.Process.Start("http://dravonix.mn");
    }
    private void bannerPanel_Click(object sender, EventArgs e)
    {
        // Uses the fixed site until the worker has stored a company link.
        if (this.companyUrl == string.Empty)
        {
            System.Diagnostics.Process.Start("http://dravonix.mn");
            return;
        }
        System.Diagnostics.Process.Start(this.companyUrl);
    }
    private void printPicture_Click(object sender, EventArgs e)
    {
        string exePath = Application.StartupPath + "\\smartCashOfflineButt\\smartCashOfflineButtStart.exe";
        if (!System.IO.File.Exists(exePath))
        {
            MessageBox.Show(this, "Хэвлэх систем ажиллахгүй байна.");
            return;
        }
        // The dialog is shown modally and disposed only after it closes.
        FOpenThirdExe fOpenThirdExe = new FOpenThirdExe();
        fOpenThirdExe.ThirdExePath = exePath;
        fOpenThirdExe.ThirdExeProcessName = "smartCashOfflineButtStart";
        fOpenThirdExe.ShowDialog();
        fOpenThirdExe.Dispose();
    }
    private void printPicture_MouseHover(object sender, EventArgs e)
    {
        this.printPicture.BackColor = Color.White;
    }
    private void printPicture_MouseLeave(object sender, EventArgs e)
    {
        this.printPicture.BackColor = Color.Transparent;
    }
    private void eBarimtPicture_Click(object sender, EventArgs e)
    {
        string exePath = string.Empty;
        string pathRoot = System.IO.Path.GetPathRoot(Environment.SystemDirectory);
        bool found = false;
        // Three install locations are tried in order, two under the system drive root and one
        // under the startup folder; the first that exists is used.
        exePath = pathRoot + "\\smartcashentry\\ebarimtexe.exe\\ebarimtexe.exe";
        if (File.Exists(exePath))
        {
            found = true;
        }
        if (!found)
        {
            exePath = pathRoot + "\\SmartCash\\EBarimtExe\\EBarimtExe.exe";
            if (File.Exists(exePath))
            {
                found = true;
            }
        }
        if (!found)
        {
            exePath = Application.StartupPath + "\\smartservicemvc\\Tax\\Tax.exe";
            if (File.Exists(exePath))
            {
                found = true;
            }
        }
        if (!found)
        {
            MessageBox.Show(this, "И-Баримт хэвлэх систем ажиллахгүй байна");
            return;
        }
        FOpenThirdExe fOpenThirdExe = new FOpenThirdExe
        {
            ThirdExePath = exePath
        };
        // Contains is case-sensitive, so only the first candidate path turns on
        // lookup_in_background; the other two paths do not match.
        if (exePath.Contains("ebarimtexe.exe"))
        {
            fOpenThirdExe.lookup_in_background = true;
        }
        // The same process name is used whichever of the three executables was found.
        fOpenThirdExe.ThirdExeProcessName = "EBarimtExe";
        fOpenThirdExe.ShowDialog();
        fOpenThirdExe.Dispose();
    }
    private void eBarimtPicture_MouseHover(object sender, EventArgs e)
    {
        this.eBarimtPicture.BackColor = Color.Green;
    }
    private void eBarimtPicture_MouseLeave(object sender, EventArgs e)
    {
        this.eBarimtPicture.BackColor = Color.Transparent;
    }
    private void taxPicture_Click(object sender, EventArgs e)
    {
        // Uses the same path as the third fallback in eBarimtPicture_Click, but with process name
        // "Tax".
        string exePath = Application.StartupPath + "\\smartservicemvc\\Tax\\Tax.exe";
        if (!System.IO.File.Exists(exePath))
        {
            MessageBox.Show(this, "И-Баримт хэвлэх систем ажиллахгүй байна");
            return;
        }
        FOpenThirdExe fOpenThirdExe = new FOpenThirdExe();
        fOpenThirdExe.ThirdExePath = exePath;
        fOpenThirdExe.ThirdExeProcessName = "Tax";
        fOpenThirdExe.ShowDialog();
        fOpenThirdExe.Dispose();
    }
    private void taxPicture_MouseHover(object sender, EventArgs e)
    {
        this.taxPicture.BackColor = Color.Green;
    }
    private void taxPicture_MouseLeave(object sender, EventArgs e)
    {
        this.taxPicture.BackColor = Color.Transparent;
    }
    protected override void Dispose(bool disposing)
    {
        // The container owns startTimer, so disposing it also disposes the timer.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// The exit button has no Click handler and only sets DialogResult.No; the form has no border,
    /// and any pixels in the TransparencyKey colour are drawn transparent.
    /// </summary>
    private void InitializeComponent()
    {
        this.exitButton = new DevExpress.XtraEditors.SimpleButton();
        this.loginButton = new DevExpress.XtraEditors.SimpleButton();
        this.passwordEdit = new DevExpress.XtraEditors.TextEdit();
        this.NameCombo = new DevExpress.XtraEditors.ComboBoxEdit();
        this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
        this.userNameLabel = new DevExpress.XtraEditors.LabelControl();
        this.passwordLabel = new DevExpress.XtraEditors.LabelControl();
        this.siteLabel = new DevExpress.XtraEditors.LabelControl();
        this.printPicture = new DevExpress.XtraEditors.PictureEdit();
        this.titleLabel = new DevExpress.XtraEditors.LabelControl();
        this.bannerPanel = new System.Windows.Forms.Panel();
        this.eBarimtPicture = new DevExpress.XtraEditors.PictureEdit();
        this.taxPicture = new DevExpress.XtraEditors.PictureEdit();
        this.components = new System.ComponentModel.Container();
        this.startTimer = new System.Windows.Forms.Timer(this.components);
        ((System.ComponentModel.ISupportInitialize)this.passwordEdit.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.NameCombo.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.printPicture.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.eBarimtPicture.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.taxPicture.Properties).BeginInit();
        base.SuspendLayout();
        // 
        // exitButton
        // 
        this.exitButton.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.exitButton.Appearance.ForeColor = System.Drawing.Color.White;
        this.exitButton.Appearance.Options.UseBackColor = true;
        this.exitButton.Appearance.Options.UseForeColor = true;
        this.exitButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.exitButton.DialogResult = System.Windows.Forms.DialogResult.No;
        this.exitButton.Location = new System.Drawing.Point(440, 252);
        this.exitButton.Name = "btnExit";
        this.exitButton.Size = new System.Drawing.Size(87, 25);
        this.exitButton.TabIndex = 3;
        this.exitButton.Text = "&Гарах";
        this.loginButton.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.loginButton.Appearance.ForeColor = System.Drawing.Color.White;
        this.loginButton.Appearance.Options.UseBackColor = true;
        this.loginButton.Appearance.Options.UseForeColor = true;
        this.loginButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.loginButton.Location = new System.Drawing.Point(350, 252);
        this.loginButton.Name = "btnok";
        this.loginButton.Size = new System.Drawing.Size(84, 25);
        this.loginButton.TabIndex = 2;
        this.loginButton.Text = "Нэвтрэх";
        this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
        this.passwordEdit.EditValue = "";
        this.passwordEdit.Location = new System.Drawing.Point(350, 226);
        this.passwordEdit.Name = "pass";
        this.passwordEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.passwordEdit.Size = new System.Drawing.Size(177, 18);
        this.passwordEdit.TabIndex = 1;
        this.passwordEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.passwordEdit_KeyDown);
        this.NameCombo.EnterMoveNextControl = true;
        this.NameCombo.Location = new System.Drawing.Point(350, 185);
        this.NameCombo.Name = "username";
        this.NameCombo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.NameCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
        });
        this.NameCombo.Size = new System.Drawing.Size(177, 18);
        this.NameCombo.TabIndex = 0;
        this.emptySpaceItem.AllowHotTrack = false;
        this.emptySpaceItem.CustomizationFormText = "emptySpaceItem1";
        this.emptySpaceItem.Location = new System.Drawing.Point(244, 133);
        this.emptySpaceItem.Name = "emptySpaceItem1";
        this.emptySpaceItem.Size = new System.Drawing.Size(64, 33);
        this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
        this.userNameLabel.Appearance.ForeColor = System.Drawing.Color.White;
        this.userNameLabel.Location = new System.Drawing.Point(350, 169);
        this.userNameLabel.Name = "labelControl2";
        this.userNameLabel.Size = new System.Drawing.Size(91, 13);
        this.userNameLabel.TabIndex = 0;
        this.userNameLabel.Text = "Хэрэглэгчийн нэр :";
        this.passwordLabel.Appearance.ForeColor = System.Drawing.Color.White;
        this.passwordLabel.Location = new System.Drawing.Point(350, 210);
        this.passwordLabel.Name = "labelControl1";
        this.passwordLabel.Size = new System.Drawing.Size(42, 13);
        this.passwordLabel.TabIndex = 1;
        this.passwordLabel.Text = "Нууц үг :";
        this.siteLabel.Appearance.Font = new System.Drawing.Font("Pristina", 8f);
        this.siteLabel.Appearance.ForeColor = System.Drawing.Color.White;
        this.siteLabel.Cursor = System.Windows.Forms.Cursors.Hand;
        this.siteLabel.Location = new System.Drawing.Point(387, 103);
        this.siteLabel.Name = "www.smartcash.mn";
        this.siteLabel.Size = new System.Drawing.Size(102, 13);
        this.siteLabel.TabIndex = 4;
        this.siteLabel.Text = "http://dravonix-pharm.mn";
        this.siteLabel.Click += new System.EventHandler(this.siteLabel_Click);
        this.printPicture.Cursor = System.Windows.Forms.Cursors.Hand;
        this.printPicture.Location = new System.Drawing.Point(341, 318);
        this.printPicture.Name = "pictureEdit1";
        this.printPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.printPicture.Properties.Appearance.Options.UseBackColor = true;
        this.printPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.printPicture.Size = new System.Drawing.Size(109, 25);
        this.printPicture.TabIndex = 5;
        this.printPicture.ToolTip = "rm icon";
        this.printPicture.Click += new System.EventHandler(this.printPicture_Click);
        this.printPicture.MouseLeave += new System.EventHandler(this.printPicture_MouseLeave);
        this.printPicture.MouseHover += new System.EventHandler(this.printPicture_MouseHover);
        this.titleLabel.Appearance.Font = new System.Drawing.Font("Pristina", 15f);
        this.titleLabel.Appearance.ForeColor = System.Drawing.Color.White;
        this.titleLabel.Location = new System.Drawing.Point(372, 76);
        this.titleLabel.Name = "labelControl3";
        this.titleLabel.Size = new System.Drawing.Size(130, 24);
        this.titleLabel.TabIndex = 6;
        this.titleLabel.Text = "Ажилчны нэвтрэх";
        this.bannerPanel.BackColor = System.Drawing.Color.Transparent;
        this.bannerPanel.Cursor = System.Windows.Forms.Cursors.Hand;
        this.bannerPanel.Location = new System.Drawing.Point(0, 0);
        this.bannerPanel.Name = "panel1";
        this.bannerPanel.Size = new System.Drawing.Size(278, 350);
        this.bannerPanel.TabIndex = 7;
        this.bannerPanel.Click += new System.EventHandler(this.bannerPanel_Click);
        this.eBarimtPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.eBarimtPicture.Cursor = System.Windows.Forms.Cursors.Hand;
        this.eBarimtPicture.Location = new System.Drawing.Point(460, 318);
        this.eBarimtPicture.Name = "pictureEdit5";
        this.eBarimtPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.eBarimtPicture.Properties.Appearance.Options.UseBackColor = true;
        this.eBarimtPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.eBarimtPicture.Size = new System.Drawing.Size(105, 25);
        this.eBarimtPicture.TabIndex = 53;
        this.eBarimtPicture.ToolTip = "И-Баримт хэвлэх ";
        this.eBarimtPicture.Click += new System.EventHandler(this.eBarimtPicture_Click);
        this.eBarimtPicture.MouseLeave += new System.EventHandler(this.eBarimtPicture_MouseLeave);
        this.eBarimtPicture.MouseHover += new System.EventHandler(this.eBarimtPicture_MouseHover);
        this.taxPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.taxPicture.Cursor = System.Windows.Forms.Cursors.Hand;
        this.taxPicture.Location = new System.Drawing.Point(571, 320);
        this.taxPicture.Name = "pictureEdit6";
        this.taxPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.taxPicture.Properties.Appearance.Options.UseBackColor = true;
        this.taxPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.taxPicture.Size = new System.Drawing.Size(25, 25);
        this.taxPicture.TabIndex = 54;
        this.taxPicture.ToolTip = "И-Баримт үйл ажиллагаа ";
        this.taxPicture.Click += new System.EventHandler(this.taxPicture_Click);
        this.taxPicture.MouseLeave += new System.EventHandler(this.taxPicture_MouseLeave);
        this.taxPicture.MouseHover += new System.EventHandler(this.taxPicture_MouseHover);
        this.startTimer.Tick += new System.EventHandler(this.startTimer_Tick);
        this.Appearance.BackColor = System.Drawing.Color.FromArgb(244, 116, 87);
        this.Appearance.Options.UseBackColor = true;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(600, 350);
        base.Controls.Add(this.taxPicture);
        base.Controls.Add(this.eBarimtPicture);
        base.Controls.Add(this.bannerPanel);
        base.Controls.Add(this.titleLabel);
        base.Controls.Add(this.printPicture);
        base.Controls.Add(this.siteLabel);
        base.Controls.Add(this.userNameLabel);
        base.Controls.Add(this.NameCombo);
        base.Controls.Add(this.passwordLabel);
        base.Controls.Add(this.loginButton);
        base.Controls.Add(this.passwordEdit);
        base.Controls.Add(this.exitButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "LauncherForm";
        this.ShowIcon = false;
        this.Text = "Нэвтрэх";
        this.TransparencyKey = System.Drawing.Color.FromArgb(192, 255, 255);
        base.Load += new System.EventHandler(this.LauncherForm_Load);
        base.Shown += new System.EventHandler(this.LauncherForm_Shown);
        ((System.ComponentModel.ISupportInitialize)this.passwordEdit.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.NameCombo.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.printPicture.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.eBarimtPicture.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.taxPicture.Properties).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }
    private sealed partial class LoadContext
    {
        /// <summary>
        /// Lets the loading callbacks reach back to this form; Login sets both fields before
        /// calling ShowLoading.
        /// </summary>
        public LauncherForm Owner;
        public DataTable ResultTable;
    }
}
