/*
 * Runs a borderless activation dialog that shows the machine's serial code, takes an activation
 * code and, when the code is accepted, extends the stored licence end date. On load it needs a
 * non-empty com_hdd_id, reads any existing tActivation row and decrypts that row's end date into
 * endDate. On click it rejects codes that are too short or already used, asks CheckActivationCode
 * for a period index and passes that index to SaveActivation. SaveActivation writes the row back
 * with every stored value run through Encrypt, and Decrypt reverses this when rows are read. The
 * load handler must run before a click, since it fills periodNames, serialCode and endDate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using PluginInterface;
using DevExpress.XtraEditors;

/// <summary>
/// Used as a modal form: a successful activation sets DialogResult to OK, and the cancel button or
/// Escape returns Cancel.
/// </summary>
public sealed class ActivationForm2 : FormPlugin
{
    private IContainer components = null;
    private TextEdit serialTextEdit;
    private LabelControl serialLabel;
    private SimpleButton activateButton;
    private SimpleButton cancelButton;
    private LabelControl websiteLabel;
    private LabelControl titleLabel;
    private Panel topLinePanel;
    private Panel bottomLinePanel;
    private TextEdit activationCodeTextEdit;
    private Panel mainPanel;
    private Panel footerPanel;
    private Panel headerPanel;
    private LabelControl expiryLabel;
    public LabelControl CodeHintLabel;
    private LabelControl noteLabel;
    public LabelControl headerInfoLabel;
    /// <summary>
    /// Both the load handler and the click handler reuse this data set, filling the same
    /// ActivationDataTable table.
    /// </summary>
    private DataSet activationDataSet = new DataSet();
    /// <summary>
    /// After load this holds the serial without dashes, while the text box shows it with them.
    /// </summary>
    private string serialCode = string.Empty;
    /// <summary>
    /// The load handler fills this list with 13 entries, which are indexed 0 to 12 by the value
    /// CheckActivationCode returns.
    /// </summary>
    private List<string> periodNames = new List<string>();
    /// <summary>
    /// Set from periodNames after activation and shown in the confirmation message.
    /// </summary>
    private string extendedUntil = string.Empty;
    /// <summary>
    /// Starts at the current time and is replaced by the stored end date when a row exists, so a
    /// new period is added on top of any time that remains.
    /// </summary>
    private DateTime endDate = DateTime.Now;

    public ActivationForm2()
    {
        InitializeComponent();
        // Runs after InitializeComponent because the button has to exist before its image is set.
        this.activateButton.Image = (Image) _static.rm.GetObject("icon_key");
    }

    private string GetExtendedUntil()
    {
        return this.extendedUntil;
    }

    private void SetExtendedUntil(string be)
    {
        this.extendedUntil = be;
    }

    /// <summary>
    /// Encodes the text as UTF-32, encrypts it with TripleDES in ECB mode with ISO10126 padding,
    /// and returns the result as Base64. On any exception it shows a message and returns an empty
    /// string.
    /// </summary>
    private string Encrypt(string xi)
    {
        byte[] destination = Encoding.UTF32.GetBytes(xi);
        string str = string.Empty;
        string s = this.ShiftKey("<ENCRYPTION_PASSPHRASE>");
        try
        {
            byte[] buffer3;
            byte[] buffer4;
            MD5CryptoServiceProvider provider2 = new MD5CryptoServiceProvider();
            // The key is the 16-byte MD5 hash of the UTF-32 bytes of the shifted passphrase, which
            // TripleDES takes as a two-part key. Decrypt derives the key in the same way, so the
            // two methods must stay in step.
            buffer3 = provider2.ComputeHash(Encoding.UTF32.GetBytes(s));
            provider2.Clear();

            TripleDESCryptoServiceProvider provider3 = new TripleDESCryptoServiceProvider();
            provider3.Key = buffer3;
            provider3.Mode = CipherMode.ECB;
            // ISO10126 fills the padding with random bytes, so encrypting the same value twice
            // gives different text. Stored values are therefore compared after Decrypt, never as
            // ciphertext.
            provider3.Padding = PaddingMode.ISO10126;
            buffer4 = provider3.CreateEncryptor().TransformFinalBlock(destination, 0, destination.Length);
            provider3.Clear();
            str = Convert.ToBase64String(buffer4, 0, buffer4.Length);
        }
        catch (Exception exception)
        {
            MessageBox.Show(this, "Failed to Encrypt" + exception.Message);
            return string.Empty;
        }
        return str;
    }

    /// <summary>
    /// Mirrors Encrypt: it turns Base64 into bytes, derives the same key, decrypts, and turns the
    /// UTF-32 bytes back into text. Base64 decoding sits outside the try, so only failures after
    /// that step become a message and an empty string.
    /// </summary>
    private string Decrypt(string qq)
    {
        byte[] buffer4;
        byte[] src = Convert.FromBase64String(qq);
        string str = string.Empty;
        string s = this.ShiftKey("<ENCRYPTION_PASSPHRASE>");
        try
        {
            MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
            buffer4 = provider.ComputeHash(Encoding.UTF32.GetBytes(s));
            provider.Clear();

            TripleDESCryptoServiceProvider provider2 = new TripleDESCryptoServiceProvider();
            provider2.Key = buffer4;
            provider2.Mode = CipherMode.ECB;
            provider2.Padding = PaddingMode.ISO10126;
            byte[] bytes = provider2.CreateDecryptor().TransformFinalBlock(src, 0, src.Length);
            provider2.Clear();
            str = Encoding.UTF32.GetString(bytes);
        }
        catch (Exception exception)
        {
            MessageBox.Show(this, "Failed to Decrypt" + exception.Message);
            return string.Empty;
        }
        return str;
    }

    /// <summary>
    /// Adds 2*(i+1) to each character's code. For "AB", 'A' (65) becomes 67 'C' and 'B' (66)
    /// becomes 70 'F'.
    /// </summary>
    private string ShiftKey(string io)
    {
        string str = string.Empty;
        for (int i = 0; i < io.Length; i++)
        {
            str = str + char.ConvertFromUtf32(io[i] + ((i + 1) * 2));
        }
        return str;
    }

    /// <summary>
    /// The argument is the period index from CheckActivationCode. The method updates the existing
    /// row when activation_id is set; otherwise it inserts a row and reads back its new id.
    /// </summary>
    private bool SaveActivation(int str)
    {
        SqlCommand command = new SqlCommand(string.Empty, base.Conn);
        if (FormPlugin.activation_id > -1)
        {
            command.CommandText = "UPDATE tActivation  SET activation_code_input = @activation_code_input, activation_end_date_encoded= @activation_end_date_encoded, activation_date=@activation_date WHERE activation_id = @activation_id";
            command.Parameters.Add("@activation_id", SqlDbType.Int).Value = FormPlugin.activation_id;
        }
        else
        {
            command.CommandText = "INSERT INTO tActivation(activation_start_date,com_hdd_name,activation_code_input,activation_end_date_encoded,activation_date,com_hdd_id) OUTPUT INSERTED.activation_id VALUES (@activation_start_date,@com_hdd_name,@activation_code_input,@activation_end_date_encoded,@activation_date,@com_hdd_id)";
            // A new row gets a start date one month before now.
            command.Parameters.Add("@activation_start_date", SqlDbType.DateTime).Value = DateTime.Now.AddMonths(-1);
            command.Parameters.Add("@com_hdd_name", SqlDbType.NVarChar, 200).Value = SystemInformation.ComputerName;
            command.Parameters.Add("@com_hdd_id", SqlDbType.NVarChar, 500).Value = this.Encrypt(FormPlugin.com_hdd_id.ToString());
        }
        // Index 12 means ten years. Any other index n adds n+1 months, so 0 gives one month and 5
        // gives six months.
        if (str == 12)
        {
            this.endDate = this.endDate.AddYears(10);
        }
        else
        {
            this.endDate = this.endDate.AddMonths(str + 1);
        }
        // The value is also kept in the shared FormPlugin field, so other code sees the new end
        // date without reading the table again.
        FormPlugin.activation_end_date_encoded = this.Encrypt(string.Format("{0}", this.endDate));
        command.Parameters.Add("@activation_end_date_encoded", SqlDbType.NVarChar, 200).Value = FormPlugin.activation_end_date_encoded;
        // Dashes are stripped so the stored code matches the dashless form that the click handler
        // compares.
        command.Parameters.Add("@activation_code_input", SqlDbType.NVarChar, 200).Value = this.Encrypt(this.activationCodeTextEdit.Text.Replace("-", String.Empty));
        command.Parameters.Add("@activation_date", SqlDbType.NVarChar, 200).Value = this.Encrypt(string.Format("{0}", DateTime.Now));
        try
        {
            if (FormPlugin.activation_id == -1)
            {
                // OUTPUT INSERTED.activation_id makes the scalar the new key, and storing it sends
                // the next save down the UPDATE path.
                FormPlugin.activation_id = Convert.ToInt32(command.ExecuteScalar());
            }
            else
            {
                command.ExecuteNonQuery();
            }
        }
        catch (SqlException exception)
        {
            // On a SQL error the message is shown and false goes back to the caller.
            MessageBox.Show(this, "Activation SQL aldaa:" + exception.Message);
            return false;
        }
        command.Parameters.Clear();
        command.Dispose();

        return true;
    }

    /// <summary>
    /// Needs a non-empty com_hdd_id; without one it shows a message and ends the UI thread.
    /// </summary>
    private void ActivationForm2_Load(object sender, EventArgs e)
    {
        // Order matters, because position in this list is the period index used in the
        // confirmation text.
        this.periodNames.Add("WX34Y8H1");
        this.periodNames.Add("UYH89IX3");
        this.periodNames.Add("NWE7A9X4");
        this.periodNames.Add("VXU66X2M");
        this.periodNames.Add("IHBZLZD4");
        this.periodNames.Add("BSQTPOA7");
        this.periodNames.Add("F5TO3NB9");
        this.periodNames.Add("XEB66DI6");
        this.periodNames.Add("GL1PJTOI");
        this.periodNames.Add("KB8K4L17");
        this.periodNames.Add("KC9WZKMR");
        this.periodNames.Add("JUGXKQTX");
        this.periodNames.Add("OXDM7Z70");
        this.titleLabel.Text = base.Text;
        if (FormPlugin.com_hdd_id.ToString() != string.Empty)
        {
            this.expiryLabel.Visible = false;
            // For an existing activation, the decrypted end date seeds endDate and is appended to
            // the expiry label. A missing row stops loading before the serial is shown.
            if (FormPlugin.activation_id > -1)
            {
                FormPlugin.DBRes.Fill(this.activationDataSet, "SELECT * FROM tActivation WHERE activation_id=" + FormPlugin.activation_id.ToString(), "ActivationDataTable");
                if (this.activationDataSet.Tables["ActivationDataTable"].Rows.Count > 0)
                {
                    this.endDate = Convert.ToDateTime(this.Decrypt(this.activationDataSet.Tables["ActivationDataTable"].Rows[0]["activation_end_date_encoded"].ToString()));
                    this.expiryLabel.Text = this.expiryLabel.Text + " {" + string.Format("{0}", this.endDate);
                    this.expiryLabel.Visible = true;
                }
                else
                {
                    MessageBox.Show(this, "Identification hdd ээр идэвхжүүлээгүй");
                    return;
                }
            }
            this.serialCode = FormPlugin.GetSerialCode();
            this.serialTextEdit.Text = this.serialCode;
            // The serial is displayed with dashes but kept without them for CheckActivationCode.
            this.serialCode = this.serialCode.Replace("-", string.Empty);
            // Focus goes to the code box with its contents selected, so the user can type straight
            // away.
            this.activationCodeTextEdit.Select();
            this.activationCodeTextEdit.SelectAll();
        }
        else
        {
            MessageBox.Show(this, "Identification hdd хөтөлбөр холбож байж ажиллана!!!");
            Application.ExitThread();
        }
    }

    /// <summary>
    /// The check uses the dashless input, so the dashes added by the mask do not count toward the
    /// 13-character minimum.
    /// </summary>
    private void activateButton_Click(object sender, EventArgs e)
    {
        string aio = this.activationCodeTextEdit.Text.Replace("-", string.Empty);
        if (aio.Length < 13)
        {
            FormPlugin.SetOrShowErrMsg("Aldaa");
        }
        else
        {
            int num;
            string tableName = "ActivationDataTable";
            // Reloads the current activation row and rejects the code if it matches the one
            // already saved there.
            FormPlugin.DBRes.Fill(this.activationDataSet, "SELECT * FROM tActivation WHERE activation_id=" + FormPlugin.activation_id.ToString(), tableName);
            foreach (DataRow row in this.activationDataSet.Tables[tableName].Rows)
            {
                if (this.Decrypt(row["activation_code_input"].ToString()) == aio)
                {
                    FormPlugin.SetOrShowErrMsg("Код хэдийн ашиглагдсан байна.");
                    return;
                }
            }
            // A result of -1 means the code does not match the serial; any higher value is a
            // period index.
            if ((num = FormPlugin.CheckActivationCode(this.serialCode, aio)) > -1)
            {
                if (!this.SaveActivation(num))
                {
                    Application.ExitThread();
                }
                // Stores and reports the period name for the index; setting DialogResult to OK
                // then closes the modal form.
                this.SetExtendedUntil(this.periodNames[num]);
                FormPlugin.SetOrShowErrMsg("Хөтөлбөрийн хугаацаа " + this.GetExtendedUntil() + " хүртэл сунгагдлаа.");
                base.DialogResult = DialogResult.OK;
            }
            else
            {
                FormPlugin.SetOrShowErrMsg("Идэвхжүүлэх код таарахгүй байна");
            }
        }
    }

    /// <summary>
    /// Opens the site address shown in the label through the shell's default handler.
    /// </summary>
    private void websiteLabel_Click(object sender, EventArgs e)
    {
        Process.Start("http://www.vendor.example");
    }

    /// <summary>
    /// Disposes the designer's components container before the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets up the layout: Enter triggers activate through AcceptButton, Escape triggers cancel
    /// through CancelButton, and the code box uses a regular-expression mask of dash-separated
    /// groups of five.
    /// </summary>
    private void InitializeComponent()
    {
        this.serialTextEdit = new TextEdit();
        this.serialLabel = new LabelControl();
        this.activateButton = new SimpleButton();
        this.cancelButton = new SimpleButton();
        this.websiteLabel = new LabelControl();
        this.titleLabel = new LabelControl();
        this.topLinePanel = new Panel();
        this.bottomLinePanel = new Panel();
        this.activationCodeTextEdit = new TextEdit();
        this.CodeHintLabel = new LabelControl();
        this.mainPanel = new Panel();
        this.noteLabel = new LabelControl();
        this.expiryLabel = new LabelControl();
        this.footerPanel = new Panel();
        this.headerPanel = new Panel();
        this.headerInfoLabel = new LabelControl();
        ((ISupportInitialize) this.serialTextEdit.Properties).BeginInit();
        ((ISupportInitialize) this.activationCodeTextEdit.Properties).BeginInit();
        this.mainPanel.SuspendLayout();
        this.footerPanel.SuspendLayout();
        this.headerPanel.SuspendLayout();
        base.SuspendLayout();
        this.serialTextEdit.EditValue = string.Empty;
        this.serialTextEdit.Location = new Point(210, 82);
        this.serialTextEdit.Name = "textEditSerial";
        this.serialTextEdit.Properties.Appearance.BackColor = Color.FromArgb(0xff, 0x74, 0x53);
        this.serialTextEdit.Properties.Appearance.BorderColor = Color.Black;
        this.serialTextEdit.Properties.Appearance.Font = new Font("Tahoma", 10f, FontStyle.Bold);
        this.serialTextEdit.Properties.Appearance.ForeColor = Color.White;
        this.serialTextEdit.Properties.Appearance.Options.UseBackColor = true;
        this.serialTextEdit.Properties.Appearance.Options.UseBorderColor = true;
        this.serialTextEdit.Properties.Appearance.Options.UseFont = true;
        this.serialTextEdit.Properties.Appearance.Options.UseForeColor = true;
        this.serialTextEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.serialTextEdit.Properties.ReadOnly = true;
        this.serialTextEdit.Size = new Size(0xc5, 22);
        this.serialTextEdit.TabIndex = 0;
        this.serialTextEdit.TabStop = false;
        this.serialLabel.Appearance.Font = new Font("Tahoma", 10f, FontStyle.Bold);
        this.serialLabel.Appearance.ForeColor = Color.White;
        this.serialLabel.Location = new Point(0x7a, 0x55);
        this.serialLabel.Name = "labelControl3";
        this.serialLabel.Size = new Size(0x52, 0x10);
        this.serialLabel.TabIndex = 1;
        this.serialLabel.Text = "Серийн код:";
        this.activateButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.activateButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.activateButton.Location = new Point(0x11e, 0x10b);
        this.activateButton.Name = "simpleButtonActivate";
        this.activateButton.Size = new Size(0x79, 0x17);
        this.activateButton.TabIndex = 0;
        this.activateButton.Text = "Идэвхжүүлэх (Alt + I)";
        this.activateButton.Click += new EventHandler(this.activateButton_Click);
        this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.cancelButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(0x19d, 0x10b);
        this.cancelButton.Name = "simpleButtonCancel";
        this.cancelButton.Size = new Size(0x4b, 0x17);
        this.cancelButton.TabIndex = 0;
        this.cancelButton.Text = "Хаах";
        this.websiteLabel.Appearance.Font = new Font("Tahoma", 9f);
        this.websiteLabel.Appearance.ForeColor = Color.White;
        this.websiteLabel.Cursor = Cursors.Hand;
        this.websiteLabel.Location = new Point(12, 11);
        this.websiteLabel.Name = "labelControl1";
        this.websiteLabel.Size = new Size(0x52, 0x0e);
        this.websiteLabel.TabIndex = 9;
        this.websiteLabel.Text = "http://www.vendor.example";
        this.websiteLabel.Click += new EventHandler(this.websiteLabel_Click);
        this.titleLabel.Appearance.Font = new Font("Tahoma", 10f, FontStyle.Bold);
        this.titleLabel.Appearance.ForeColor = Color.White;
        this.titleLabel.Location = new Point(12, 9);
        this.titleLabel.Name = "labelControl2";
        this.titleLabel.Size = new Size(0xb1, 0x10);
        this.titleLabel.TabIndex = 10;
        this.titleLabel.Text = "Програмыг идэвхжүүлэх";
        this.topLinePanel.BackColor = Color.MidnightBlue;
        this.topLinePanel.Location = new Point(0, 0x22);
        this.topLinePanel.Name = "panelControl1";
        this.topLinePanel.Size = new Size(0x27c, 2);
        this.topLinePanel.TabIndex = 11;
        this.bottomLinePanel.BackColor = Color.MidnightBlue;
        this.bottomLinePanel.Location = new Point(0, 0x100);
        this.bottomLinePanel.Name = "panelControl2";
        this.bottomLinePanel.Size = new Size(0x27c, 2);
        this.bottomLinePanel.TabIndex = 12;
        this.activationCodeTextEdit.EditValue = string.Empty;
        this.activationCodeTextEdit.Location = new Point(210, 0xc6);
        this.activationCodeTextEdit.Name = "textEdit1";
        this.activationCodeTextEdit.Properties.Appearance.BackColor = Color.White;
        this.activationCodeTextEdit.Properties.Appearance.Font = new Font("Tahoma", 10f, FontStyle.Bold);
        this.activationCodeTextEdit.Properties.Appearance.ForeColor = Color.Black;
        this.activationCodeTextEdit.Properties.Appearance.Options.UseBackColor = true;
        this.activationCodeTextEdit.Properties.Appearance.Options.UseFont = true;
        this.activationCodeTextEdit.Properties.Appearance.Options.UseForeColor = true;
        this.activationCodeTextEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.activationCodeTextEdit.Properties.Mask.EditMask = "@$@@$-@$@@$-@$@@$-@$@@$";
        this.activationCodeTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
        this.activationCodeTextEdit.Size = new Size(0xc5, 22);
        this.activationCodeTextEdit.TabIndex = 1;
        this.CodeHintLabel.Appearance.Font = new Font("Tahoma", 10f, FontStyle.Bold);
        this.CodeHintLabel.Appearance.ForeColor = Color.White;
        this.CodeHintLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.CodeHintLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.CodeHintLabel.Location = new Point(12, 0xc9);
        this.CodeHintLabel.Name = "labelControl9";
        this.CodeHintLabel.Size = new Size(0xc0, 0x10);
        this.CodeHintLabel.TabIndex = 14;
        this.CodeHintLabel.Text = "Идэвхжүүлэх хаяг:";
        this.mainPanel.Controls.Add(this.noteLabel);
        this.mainPanel.Controls.Add(this.expiryLabel);
        this.mainPanel.Controls.Add(this.footerPanel);
        this.mainPanel.Controls.Add(this.headerPanel);
        this.mainPanel.Controls.Add(this.CodeHintLabel);
        this.mainPanel.Controls.Add(this.headerInfoLabel);
        this.mainPanel.Controls.Add(this.serialLabel);
        this.mainPanel.Controls.Add(this.activationCodeTextEdit);
        this.mainPanel.Controls.Add(this.serialTextEdit);
        this.mainPanel.Dock = DockStyle.Fill;
        this.mainPanel.Location = new Point(0, 0);
        this.mainPanel.Name = "panelControl4";
        this.mainPanel.Size = new Size(500, 300);
        this.mainPanel.TabIndex = 0;

        this.noteLabel.Appearance.Font = new Font("Tahoma", 9f);
        this.noteLabel.Appearance.ForeColor = Color.White;
        this.noteLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.noteLabel.Location = new Point(210, 145);
        this.noteLabel.Name = "labelControl4";
        this.noteLabel.Size = new Size(244, 28);
        this.noteLabel.TabIndex = 18;
        this.noteLabel.Text = "Код ирсэн бол 2 өдрийн хугацаатай программдаа бүртгэгдэх байна.";

        this.expiryLabel.Appearance.Font = new Font("Tahoma", 10f);
        this.expiryLabel.Appearance.ForeColor = Color.White;
        this.expiryLabel.Location = new Point(110, 42);
        this.expiryLabel.Name = "labelControl5";
        this.expiryLabel.Size = new Size(94, 16);
        this.expiryLabel.TabIndex = 17;
        this.expiryLabel.Text = "labelControl5";

        this.footerPanel.BackColor = Color.SteelBlue;
        this.footerPanel.Controls.Add(this.websiteLabel);
        this.footerPanel.Dock = DockStyle.Bottom;
        this.footerPanel.Location = new Point(0, 0x100);
        this.footerPanel.Name = "panelControl3";
        this.footerPanel.Size = new Size(500, 0x2c);
        this.footerPanel.TabIndex = 1;
        this.headerPanel.BackColor = Color.SteelBlue;
        this.headerPanel.Controls.Add(this.titleLabel);
        this.headerPanel.Dock = DockStyle.Top;
        this.headerPanel.Location = new Point(0, 0);
        this.headerPanel.Name = "panelControl5";
        this.headerPanel.Size = new Size(500, 0x24);
        this.headerPanel.TabIndex = 15;

        this.headerInfoLabel.Appearance.Font = new Font("Tahoma", 9f);
        this.headerInfoLabel.Appearance.ForeColor = Color.White;
        this.headerInfoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.headerInfoLabel.Location = new Point(210, 111);
        this.headerInfoLabel.Name = "labelControl6";
        this.headerInfoLabel.Size = new Size(244, 28);
        this.headerInfoLabel.TabIndex = 10;
        this.headerInfoLabel.Text = "(www.vendor.example сайтээс гуйвуулан авч идэвхжүүлэх кодыг оруулан идэвхжүүүлэнэ үү.)";

        base.AcceptButton = this.activateButton;
        base.Appearance.BackColor = Color.FromArgb(0xff, 0x74, 0x53);
        base.Appearance.Options.UseBackColor = true;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.CancelButton = this.cancelButton;
        base.ClientSize = new Size(500, 300);
        base.Controls.Add(this.bottomLinePanel);
        base.Controls.Add(this.activateButton);
        base.Controls.Add(this.topLinePanel);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.mainPanel);
        base.FormBorderStyle = FormBorderStyle.None;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "frmActivation";
        base.ShowIcon = false;
        this.Text = "Контосо Програмыг идэвхжүүлэх";
        base.Load += new EventHandler(this.ActivationForm2_Load);
        ((ISupportInitialize) this.serialTextEdit.Properties).EndInit();
        ((ISupportInitialize) this.activationCodeTextEdit.Properties).EndInit();
        this.mainPanel.ResumeLayout(false);
        this.mainPanel.PerformLayout();
        this.footerPanel.ResumeLayout(false);
        this.footerPanel.PerformLayout();
        this.headerPanel.ResumeLayout(false);
        this.headerPanel.PerformLayout();
        base.ResumeLayout(false);
    }
}
