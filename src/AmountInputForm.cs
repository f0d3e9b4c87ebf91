/*
 * A modal dialog that shows a whole-number amount, 20 by default, in a calculator editor next to a
 * percent sign. The user cannot type into the editor. Enter or the OK button closes it with
 * DialogResult.OK, and Escape or Cancel closes it with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

public sealed class AmountInputForm : PluginInterface.FormPlugin
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel panelBottom;
    private SimpleButton btnCancel;
    private SimpleButton btnOk;
    private LabelControl lblAmount;
    /// <summary>
    /// This field is public so callers can set or read the amount. The designer makes it read-only,
    /// so only code can change it.
    /// </summary>
    public CalcEdit amountEdit;
    private LabelControl lblUnit;
    private LabelControl lblNote;

    public AmountInputForm()
    {
        InitializeComponent();
    }

    private void AmountInputForm_Load(object sender, EventArgs e)
    {
        btnOk.Focus();
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        // Setting DialogResult closes the modal form. Cancel needs no handler because its button
        // already carries DialogResult.Cancel.
        DialogResult = DialogResult.OK;
    }

    private void amountEdit_EditValueChanged(object sender, EventArgs e)
    {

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
        this.panelBottom = new System.Windows.Forms.Panel();
        this.btnOk = new DevExpress.XtraEditors.SimpleButton();
        this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
        this.lblAmount = new DevExpress.XtraEditors.LabelControl();
        this.amountEdit = new DevExpress.XtraEditors.CalcEdit();
        this.lblUnit = new DevExpress.XtraEditors.LabelControl();
        this.lblNote = new DevExpress.XtraEditors.LabelControl();
        this.panelBottom.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.amountEdit.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // panelBottom
        // 
        this.panelBottom.Controls.Add(this.btnOk);
        this.panelBottom.Controls.Add(this.btnCancel);
        this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelBottom.Location = new System.Drawing.Point(0, 111);
        this.panelBottom.Name = "panelBottom";
        this.panelBottom.Size = new System.Drawing.Size(283, 45);
        this.panelBottom.TabIndex = 0;
        // 
        // btnOk
        // 
        this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnOk.Location = new System.Drawing.Point(93, 11);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(97, 23);
        this.btnOk.TabIndex = 0;
        this.btnOk.Text = "Тийм";
        this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(196, 11);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 1;
        this.btnCancel.Text = "Болих";
        // 
        // lblAmount
        // 
        this.lblAmount.Location = new System.Drawing.Point(39, 34);
        this.lblAmount.Name = "lblAmount";
        this.lblAmount.Size = new System.Drawing.Size(119, 13);
        this.lblAmount.TabIndex = 3;
        this.lblAmount.Text = "Дүн:";
        // 
        // amountEdit
        // 
        this.amountEdit.EditValue = new decimal(new int[] {
        20,
        0,
        0,
        0});
        this.amountEdit.Location = new System.Drawing.Point(164, 31);
        this.amountEdit.Name = "amountEdit";
        this.amountEdit.Properties.DisplayFormat.FormatString = "n0";
        this.amountEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.amountEdit.Properties.EditFormat.FormatString = "n0";
        this.amountEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.amountEdit.Properties.Mask.EditMask = "n0";
        this.amountEdit.Properties.ReadOnly = true;
        this.amountEdit.Size = new System.Drawing.Size(51, 20);
        this.amountEdit.TabIndex = 5;
        this.amountEdit.EditValueChanged += new System.EventHandler(this.amountEdit_EditValueChanged);
        // 
        // lblUnit
        // 
        this.lblUnit.Location = new System.Drawing.Point(221, 34);
        this.lblUnit.Name = "lblUnit";
        this.lblUnit.Size = new System.Drawing.Size(11, 13);
        this.lblUnit.TabIndex = 6;
        this.lblUnit.Text = "%";
        // 
        // lblNote
        // 
        this.lblNote.Appearance.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
        this.lblNote.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        this.lblNote.Location = new System.Drawing.Point(21, 74);
        this.lblNote.Name = "lblNote";
        this.lblNote.Size = new System.Drawing.Size(238, 26);
        this.lblNote.TabIndex = 7;
        this.lblNote.Text = "Анхааруулга";
        // 
        // AmountInputForm
        // 
        this.AcceptButton = this.btnOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(283, 156);
        this.Controls.Add(this.lblNote);
        this.Controls.Add(this.lblUnit);
        this.Controls.Add(this.amountEdit);
        this.Controls.Add(this.lblAmount);
        this.Controls.Add(this.panelBottom);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AmountInputForm";
        this.Text = "Дүн";
        this.Load += new System.EventHandler(this.AmountInputForm_Load);
        this.panelBottom.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.amountEdit.Properties)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
