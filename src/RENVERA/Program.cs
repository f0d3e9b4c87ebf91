/*
 * Main sets up rendering and culture and runs the activation window. Only when that window returns
 * OK does it build the main window, handing over the activation connection and the password flag.
 * MainForm's nested helpers hold data for deferred work: a load request that calls back into
 * LoadDataTables, a background worker paired with a message, the state of one home-panel message
 * label, and the outcome of a series-number choice. The remaining types are a read-only quantity
 * dialog, a bar localizer, an about box and a lookup item whose identity is its number alone.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using PluginInterface;
using System.Diagnostics;
using System.Resources;
using System.Drawing;
using System.Net.Security;

namespace RENVERA
{
    using System.Reflection;

    public sealed partial class MainForm : FormPlugin
    {
        /// <summary>
        /// Bundles an owner, a key and a load-all flag, so that one LoadDataTables call can be
        /// replayed later through the parameterless LoadData.
        /// </summary>
        private sealed class LoadRequest
        {
            public RENVERA.MainForm Owner;
            public string Key;
            public bool LoadAll;

            public LoadRequest()
            {
            }

            /// <summary>
            /// Owner must be set before this runs; while it is null the call throws
            /// NullReferenceException.
            /// </summary>
            public void LoadData()
            {
                this.Owner.LoadDataTables(this.Key, this.LoadAll);
            }
        }

        [Serializable]
        private sealed class CertificateCallbacks
        {
            /// <summary>
            /// One shared instance, created on first use of the class, which holds no instance data
            /// of its own.
            /// </summary>
            public static readonly RENVERA.MainForm.CertificateCallbacks Instance = new RENVERA.MainForm.CertificateCallbacks();
            /// <summary>
            /// Static and not assigned in this class, so it stays null until other code sets a
            /// callback.
            /// </summary>
            public static RemoteCertificateValidationCallback RemoteValidationCallback;

            public CertificateCallbacks()
            {
            }
        }

        /// <summary>
        /// Pairs a background worker with a message. The constructor always overwrites the empty
        /// default of Message with its argument, which may be null, and IsStarted begins false.
        /// </summary>
        private sealed class WorkerState
        {
            public bool IsStarted;
            public string Message = string.Empty;
            public BackgroundWorker Worker;

            public WorkerState(BackgroundWorker worker, string message)
            {
                this.Worker = worker;
                this.Message = message;
            }
        }

        /// <summary>
        /// State of one message label on the owner's message panel. AddHomeMessage creates
        /// HintLabel and must run before SetNewStyles or SetNewText, which throw
        /// NullReferenceException while it is null.
        /// </summary>
        private sealed class HomeMessageItem
        {
            public MainForm Owner;
            public string Caption;
            public Color HintColor;
            public Font HintFont;
            public LabelControl HintLabel;
            public bool IsBold;
            public FormPlugin.HomeMessageType MessageType;
            public string MessageText;
            /// <summary>
            /// Only whether this is null is read here: a handler makes the label show a hand
            /// cursor.
            /// </summary>
            public TOnCustomMsgClick ClickHandler;
            public EventHandler ClickEventHandler;

            public void SetNewStyles()
            {
                this.HintLabel.ForeColor = this.HintColor;
                this.HintLabel.Cursor = (this.ClickHandler != null) ? Cursors.Hand : Cursors.Default;
                // Without a HintFont, the new font keeps the label's current style and can only
                // add Bold. Regular is zero, so OR-ing it changes nothing, and a label that is
                // already bold stays bold when IsBold is false.
                this.HintLabel.Font = (this.HintFont == null) ? new Font(this.HintLabel.Font, this.HintLabel.Font.Style | (this.IsBold ? FontStyle.Bold : FontStyle.Regular)) : this.HintFont;
            }

            public void SetNewText()
            {
                this.HintLabel.Text = this.Caption;
            }

            public void AddHomeMessage()
            {
                this.HintLabel = new LabelControl();
                this.HintLabel.Appearance.ForeColor = this.HintColor;
                this.HintLabel.Appearance.BackColor = Color.Transparent;
                this.HintLabel.AutoSizeMode = LabelAutoSizeMode.None;
                // AutoSize is off, so the label keeps a set width, and with Dock Top it then spans
                // the panel.
                this.HintLabel.Width = 400;
                // Without a HintFont, the label takes the panel's font, regular or bold according
                // to IsBold. Owner must be set, or reading messagePanel throws.
                this.HintLabel.Font = (this.HintFont == null) ? new Font(this.Owner.messagePanel.Font, this.IsBold ? FontStyle.Bold : FontStyle.Regular) : this.HintFont;
                this.HintLabel.Cursor = (this.ClickHandler != null) ? Cursors.Hand : Cursors.Default;
                this.HintLabel.Dock = DockStyle.Top;
                // Tag and Name both join the message type's enum name with the text, so a member
                // named A with text "b" gives "Ab". Two messages with the same type and text get
                // the same key.
                this.HintLabel.Tag = this.MessageType.ToString() + this.MessageText;
                this.HintLabel.Name = this.MessageType.ToString() + this.MessageText;
                this.HintLabel.Text = this.Caption;
                // Adding the label to the owner's panel makes it visible. Calling this twice adds
                // a second label, and HintLabel then points only at the newest.
                this.Owner.messagePanel.Controls.Add(this.HintLabel);
            }
        }

        /// <summary>
        /// Outcome of the series-number window: the form that was shown and whether the user
        /// confirmed, which starts false.
        /// </summary>
        private sealed class SeriesSelection
        {
            public PluginForms.FChooseSeriesNo SeriesForm;
            public bool IsConfirmed;
        }
    }

    internal static class Program
    {
        /// <summary>
        /// Readonly with no initializer or static constructor, so it is always false.
        /// </summary>
        public static readonly bool IsLoaded;

        [STAThread]
        private static void Main()
        {
            // Both rendering calls must run before the first window is created, because
            // SetCompatibleTextRenderingDefault throws InvalidOperationException once any window
            // exists.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            _static._Culture(StringTable.sj(137678481), typeof(_resource).Assembly);

            ActivationForm activationForm = new ActivationForm();
            // Any result other than OK from the activation window, including closing it, ends the
            // program without building the main window.
            if (activationForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                activationForm.Dispose();
                // The shared connection is closed only when it exists and is not already Closed.
                // Any exception while closing is swallowed so the exit still goes ahead.
                if (FormPlugin.DBRes.conn != null && FormPlugin.DBRes.conn.State != ConnectionState.Closed)
                {
                    try
                    {
                        FormPlugin.DBRes.conn.Close();
                        FormPlugin.DBRes.conn.Dispose();
                        activationForm.Conn.Close();
                        activationForm.Conn.Dispose();
                    }
                    catch { }
                }

                // ExitThread ends this thread's message loop and Exit closes any open windows;
                // return then leaves Main before a main window is built.
                System.Windows.Forms.Application.ExitThread();
                System.Windows.Forms.Application.Exit();
                return;
            }

            MainForm mainForm = new MainForm();
            // The connection and the accepted-password flag are copied from the activation window
            // before it is disposed, so the main window does not depend on it afterwards.
            mainForm.Conn = activationForm.Conn;
            mainForm.WriteOfflineMode(activationForm.passwordAccepted);
            activationForm.Dispose();

            // Run blocks until the main window closes, and the program ends when it returns.
            System.Windows.Forms.Application.Run(mainForm);
        }
    }

    /// <summary>
    /// Modal dialog that only displays a quantity; the user cannot edit it. OK returns
    /// DialogResult.OK, while Cancel, Esc or closing the window return Cancel.
    /// </summary>
    public sealed class QuantityDialog : FormPlugin
    {
        private IContainer components;
        private Panel buttonPanel;
        private SimpleButton cancelButton;
        private SimpleButton okButton;
        private LabelControl quantityLabel;
        /// <summary>
        /// Public so the caller can set the value before showing the dialog and read it back
        /// afterwards. The designer presets it to 20.
        /// </summary>
        public CalcEdit QuantityEdit;
        private LabelControl unitLabel;
        private LabelControl noteLabel;

        public QuantityDialog()
        {
            this.InitializeComponent();
        }

        private void QuantityDialog_Load(object sender, EventArgs e)
        {
            // The quantity field is read-only, so focus starts on OK and Enter confirms at once.
            this.okButton.Focus();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void quantityEdit_EditValueChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout as set by the designer. The edit value uses decimal's bits constructor, where a
        /// low word of 20 with zero high words and flags gives exactly 20. The button panel starts
        /// at y 0x6f (111) and is 0x2d (45) high, so it ends at 156, the client height 0x9c, which
        /// its Bottom dock keeps.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPanel = new Panel();
            this.okButton = new SimpleButton();
            this.cancelButton = new SimpleButton();
            this.quantityLabel = new LabelControl();
            this.QuantityEdit = new CalcEdit();
            this.unitLabel = new LabelControl();
            this.noteLabel = new LabelControl();
            this.buttonPanel.SuspendLayout();
            this.QuantityEdit.Properties.BeginInit();
            base.SuspendLayout();
            this.buttonPanel.Controls.Add(this.okButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 0x6f);
            this.buttonPanel.Name = StringTable.sj(137662488);
            this.buttonPanel.Size = new System.Drawing.Size(0x11b, 0x2d);
            this.buttonPanel.TabIndex = 0;
            this.okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.okButton.Location = new System.Drawing.Point(0x5d, 11);
            this.okButton.Name = StringTable.sj(137662605);
            this.okButton.Size = new System.Drawing.Size(0x61, 0x17);
            this.okButton.TabIndex = 0;
            this.okButton.Text = StringTable.sj(137662704);
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(0xc4, 11);
            this.cancelButton.Name = StringTable.sj(137665013);
            this.cancelButton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = StringTable.sj(137670853);
            this.quantityLabel.Location = new System.Drawing.Point(0x27, 0x22);
            this.quantityLabel.Name = StringTable.sj(137670708);
            this.quantityLabel.Size = new System.Drawing.Size(0x77, 13);
            this.quantityLabel.TabIndex = 3;
            this.quantityLabel.Text = StringTable.sj(137670691);
            this.QuantityEdit.EditValue = new decimal(new int[] { 20, 0, 0, 0 });
            this.QuantityEdit.Location = new System.Drawing.Point(0xa4, 0x1f);
            this.QuantityEdit.Name = StringTable.sj(137670768);
            this.QuantityEdit.Properties.DisplayFormat.FormatString = StringTable.sj(137670752);
            this.QuantityEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.QuantityEdit.Properties.EditFormat.FormatString = StringTable.sj(137670752);
            this.QuantityEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.QuantityEdit.Properties.Mask.EditMask = StringTable.sj(137670752);
            this.QuantityEdit.Properties.ReadOnly = true;
            this.QuantityEdit.Size = new System.Drawing.Size(0x33, 20);
            this.QuantityEdit.TabIndex = 5;
            this.QuantityEdit.EditValueChanged += new EventHandler(this.quantityEdit_EditValueChanged);
            this.unitLabel.Location = new System.Drawing.Point(0xdd, 0x22);
            this.unitLabel.Name = StringTable.sj(137670743);
            this.unitLabel.Size = new System.Drawing.Size(11, 13);
            this.unitLabel.TabIndex = 6;
            this.unitLabel.Text = StringTable.sj(137670723);
            this.noteLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(0xc0, 0, 0);
            this.noteLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.noteLabel.Location = new System.Drawing.Point(0x15, 0x4a);
            this.noteLabel.Name = StringTable.sj(137662654);
            this.noteLabel.Size = new System.Drawing.Size(238, 0x1a);
            this.noteLabel.TabIndex = 7;
            this.noteLabel.Text = StringTable.sj(137670731);
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.cancelButton;
            base.ClientSize = new System.Drawing.Size(0x11b, 0x9c);
            base.Controls.Add(this.noteLabel);
            base.Controls.Add(this.unitLabel);
            base.Controls.Add(this.QuantityEdit);
            base.Controls.Add(this.quantityLabel);
            base.Controls.Add(this.buttonPanel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringTable.sj(137671630);
            this.Text = StringTable.sj(137671487);
            base.Load += new EventHandler(this.QuantityDialog_Load);
            this.buttonPanel.ResumeLayout(false);
            this.QuantityEdit.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }

    /// <summary>
    /// Supplies translated toolbar and ribbon captions for the ids listed below.
    /// </summary>
    internal sealed class CustomBarLocalizer : BarLocalizer
    {
        public CustomBarLocalizer()
        {
        }

        /// <summary>
        /// Maps each listed id to its own StringTable entry, fetched anew on every call.
        /// </summary>
        public override string GetLocalizedString(BarString id)
        {
            switch (id)
            {
                case BarString.Custom:
                    return StringTable.sj(137668610);

                case BarString.Gallery:
                    return StringTable.sj(137668713);

                case BarString.GalleryFilterClearItem:
                    return StringTable.sj(137668684);

                case BarString.Reset:
                    return StringTable.sj(137669505);

                case BarString.ClearAll:
                    return StringTable.sj(137669612);

                case BarString.Delete:
                    return StringTable.sj(137669431);

                case BarString.Find:
                    return StringTable.sj(137669396);

                case BarString.More:
                    return StringTable.sj(137669485);

                case BarString.Rename:
                    return StringTable.sj(137669310);

                case BarString.Hide:
                    return StringTable.sj(137669273);

                case BarString.Customize:
                    return StringTable.sj(137669352);

                case BarString.Add:
                    return StringTable.sj(137669171);

                case BarString.Static:
                    return StringTable.sj(137669132);

                case BarString.Floating:
                    return StringTable.sj(137669215);

                case BarString.TabFormPage:
                    return StringTable.sj(137670016);

                case BarString.RibbonPageGroupsMenuAddRemove:
                    return StringTable.sj(137670111);

                case BarString.ShowAbove:
                    return StringTable.sj(137670092);

                case BarString.RecentlyUsedItem:
                    return StringTable.sj(137669897);

                case BarString.ClearListOGroupItem:
                    return StringTable.sj(137669976);

                case BarString.ClearListOItem:
                    return StringTable.sj(137669785);
            }
            // Ids not listed keep the library's default text.
            return base.GetLocalizedString(id);
        }
    }

    /// <summary>
    /// About box with a logo, a clickable text label and a Close button. Close and Esc both return
    /// Cancel through CancelButton.
    /// </summary>
    public sealed class AboutForm : Form
    {
        private IContainer components;
        private PanelControl bottomPanel;
        private SimpleButton closeButton;
        private Panel logoPanel;
        private System.Windows.Forms.Label linkLabel;

        public AboutForm()
        {
            this.InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            // The logo is loaded when the form opens, not in the designer. The cast throws if the
            // resource is not an Image.
            this.logoPanel.BackgroundImage = (System.Drawing.Image)_static.rm.GetObject(StringTable.sj(137664947));
        }

        private void linkLabel_Click(object sender, EventArgs e)
        {
            // Process.Start hands the text to the shell. If nothing can open it, Start throws, and
            // this handler does not catch it.
            System.Diagnostics.Process.Start(StringTable.sj(137664940));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. BeginInit and the layout suspensions hold back layout until all
        /// properties are set. The bottom panel at y 0xce (206) with height 0x29 (41) ends at 247,
        /// the client height 0xf7.
        /// </summary>
        private void InitializeComponent()
        {
            this.bottomPanel = new PanelControl();
            this.closeButton = new SimpleButton();
            this.logoPanel = new Panel();
            this.linkLabel = new System.Windows.Forms.Label();
            this.bottomPanel.BeginInit();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            this.bottomPanel.Appearance.BackColor = System.Drawing.Color.SteelBlue;
            this.bottomPanel.Appearance.Options.UseBackColor = true;
            this.bottomPanel.BorderStyle = BorderStyles.NoBorder;
            this.bottomPanel.Controls.Add(this.closeButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 0xce);
            this.bottomPanel.Name = StringTable.sj(137664921);
            this.bottomPanel.Size = new System.Drawing.Size(0x12d, 0x29);
            this.bottomPanel.TabIndex = 3;
            this.closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.closeButton.ButtonStyle = BorderStyles.Simple;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(0xd6, 10);
            this.closeButton.Name = StringTable.sj(137665013);
            this.closeButton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = StringTable.sj(137664998);
            this.logoPanel.Location = new System.Drawing.Point(0x65, 2);
            this.logoPanel.Name = StringTable.sj(137664981);
            this.logoPanel.Size = new System.Drawing.Size(0x65, 0x39);
            this.logoPanel.TabIndex = 4;
            this.linkLabel.Cursor = Cursors.Hand;
            this.linkLabel.Font = new System.Drawing.Font(StringTable.sj(137664987), 10f);
            this.linkLabel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.linkLabel.Location = new System.Drawing.Point(12, 0x4c);
            this.linkLabel.Name = StringTable.sj(137664974);
            this.linkLabel.Size = new System.Drawing.Size(0x115, 0x76);
            this.linkLabel.TabIndex = 6;
            this.linkLabel.Text = StringTable.sj(137664816);
            this.linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel.Click += new EventHandler(this.linkLabel_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.PaleGreen;
            base.CancelButton = this.closeButton;
            base.ClientSize = new System.Drawing.Size(0x12d, 0xf7);
            base.Controls.Add(this.linkLabel);
            base.Controls.Add(this.logoPanel);
            base.Controls.Add(this.bottomPanel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringTable.sj(137664665);
            base.ShowIcon = false;
            this.Text = StringTable.sj(137664652);
            base.Load += new EventHandler(this.AboutForm_Load);
            this.bottomPanel.EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Identity is the number alone. Equals, GetHashCode and CompareTo ignore code, title,
    /// description and level, so two items with the same number count as equal and collapse to one
    /// in a hash set or dictionary.
    /// </summary>
    public sealed class LookupItem : IEquatable<RENVERA.LookupItem>, IComparable<RENVERA.LookupItem>
    {
        /// <summary>
        /// The sole key for equality, hashing and ordering.
        /// </summary>
        private int number;
        private string code;
        private string title;
        private string description;
        private int level;

        public LookupItem()
        {
        }

        public int GetNumber()
        {
            return this.number;
        }

        public void SetNumber(int value)
        {
            this.number = value;
        }

        public string GetCode()
        {
            return this.code;
        }

        public void SetCode(string value)
        {
            this.code = value;
        }

        public string GetTitle()
        {
            return this.title;
        }

        public void SetTitle(string value)
        {
            this.title = value;
        }

        public string GetDescription()
        {
            return this.description;
        }

        public void SetDescription(string value)
        {
            this.description = value;
        }

        public int GetLevel()
        {
            return this.level;
        }

        public void SetLevel(int value)
        {
            this.level = value;
        }

        public override string ToString()
        {
            // Formatting only; a null title adds nothing to the text.
            return (StringTable.sj(137678577) + this.GetNumber().ToString() + StringTable.sj(137678566) + this.GetTitle());
        }

        /// <summary>
        /// Rejects null and any object that is not a LookupItem, then defers to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            RENVERA.LookupItem other = obj as RENVERA.LookupItem;
            if (other == null)
            {
                return false;
            }
            return this.Equals(other);
        }

        public int CompareNames(string first, string second)
        {
            // Culture-sensitive string comparison. The first argument must not be null, or the
            // call throws NullReferenceException. Sorting does not use this method.
            return first.CompareTo(second);
        }

        /// <summary>
        /// Orders by number ascending and numerically, so 3 comes before 10, where a text
        /// comparison would put "10" first.
        /// </summary>
        public int CompareTo(RENVERA.LookupItem other)
        {
            if (other == null)
            {
                // Null sorts before every item.
                return 1;
            }
            return this.GetNumber().CompareTo(other.GetNumber());
        }

        public override int GetHashCode()
        {
            // The number itself is the hash, which keeps it consistent with Equals. For example,
            // items numbered 7 always share hash 7.
            return this.GetNumber();
        }

        /// <summary>
        /// For any non-null item this is true exactly when CompareTo returns 0, so sorting and
        /// equality agree.
        /// </summary>
        public bool Equals(RENVERA.LookupItem other)
        {
            if (other == null)
            {
                return false;
            }
            return this.GetNumber().Equals(other.GetNumber());
        }
    }

    /// <summary>
    /// Anchor of the program's own assembly, from which its culture and resources are taken.
    /// </summary>
    internal sealed class _resource
    {
    }
}
