// Stand-in for the DevExpress suite (which no registry here serves): the form, button, label, panel and
// picture controls of DevExpress.XtraEditors, each a plain WinForms control with DX's settings mapped onto it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
    public enum PopupFilterMode { Default, StartsWith, Contains }

    // Copies the colours and font an Appearance carries onto a WinForms control.
    internal static class AppearanceMap
    {
        public static void Apply(Control control, AppearanceObject a)
        {
            // Only labels, buttons, panels and pictures take a see-through colour; the others would throw.
            bool seeThrough = control is Label || control is ButtonBase || control is Panel || control is PictureEdit;
            if (!a.BackColor.IsEmpty && (a.BackColor.A == 255 || seeThrough))
            {
                control.BackColor = a.BackColor;
            }
            if (!a.ForeColor.IsEmpty)
            {
                control.ForeColor = a.ForeColor;
            }
            if (a.Font != null)
            {
                control.Font = a.Font;
            }
        }

        public static ContentAlignment Align(HorzAlignment h)
        {
            if (h == HorzAlignment.Center)
                return ContentAlignment.MiddleCenter;
            if (h == HorzAlignment.Far)
                return ContentAlignment.MiddleRight;
            return ContentAlignment.MiddleLeft;
        }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { AppearanceMap.Apply(this, Appearance); };
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class SimpleButton : Button
    {
        private BorderStyles buttonStyle;
        private ImageLocation imageLocation;
        private string toolTip = "";
        private ToolTip tip;

        public SimpleButton()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { ApplyAppearance(); };
            UseVisualStyleBackColor = true;
        }

        public AppearanceObject Appearance { get; private set; }

        public BorderStyles ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                FlatStyle = value == BorderStyles.Default ? FlatStyle.Standard : FlatStyle.Flat;
                ApplyAppearance();
            }
        }

        /// <summary>
        /// Every location but MiddleLeft draws the image centred behind the text in this stub,
        /// unlike DevExpress, which places the image at the asked position, such as above the text
        /// for TopCenter.
        /// </summary>
        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                if (value == ImageLocation.MiddleLeft)
                {
                    ImageAlign = ContentAlignment.MiddleLeft;
                    TextImageRelation = TextImageRelation.ImageBeforeText;
                }
                else
                {
                    ImageAlign = ContentAlignment.MiddleCenter;
                    TextImageRelation = TextImageRelation.Overlay;
                }
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value ?? "";
                if (tip == null)
                    tip = new ToolTip();
                tip.SetToolTip(this, toolTip);
            }
        }

        private void ApplyAppearance()
        {
            if (!Appearance.BackColor.IsEmpty)
                UseVisualStyleBackColor = false;
            AppearanceMap.Apply(this, Appearance);
            if (FlatStyle == FlatStyle.Flat && !Appearance.BorderColor.IsEmpty && Appearance.BorderColor.A == 255)
                FlatAppearance.BorderColor = Appearance.BorderColor;
            // A flat button keeps no border that would be invisible anyway.
            if (FlatStyle == FlatStyle.Flat)
                FlatAppearance.BorderSize = buttonStyle == BorderStyles.NoBorder || !Appearance.BorderColor.IsEmpty && Appearance.BorderColor.A == 0 ? 0 : 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && tip != null)
            {
                tip.Dispose();
                tip = null;
            }
            base.Dispose(disposing);
        }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { ApplyAppearance(); };
            Appearance.TextOptions.Changed += delegate { ApplyAppearance(); };
            AutoSize = true;
            BackColor = Color.Transparent;
        }

        public AppearanceObject Appearance { get; private set; }
        /// <summary>
        /// Kept but never read: markup in Text shows as typed in this stub, while DevExpress
        /// renders HTML-style tags when this is true.
        /// </summary>
        public bool AllowHtmlString { get; set; }

        // Default/Horizontal grow with the text, None keeps the set size, Vertical keeps the width and wraps.
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                // Vertical turns AutoSize off, so the height stays as set in this stub, whereas
                // DevExpress grows the height to fit the wrapped text.
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
            }
        }

        private void ApplyAppearance()
        {
            AppearanceMap.Apply(this, Appearance);
            TextAlign = AppearanceMap.Align(Appearance.TextOptions.HAlignment);
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate
            {
                AppearanceMap.Apply(this, Appearance);
                if (Appearance.Image != null)
                    BackgroundImage = Appearance.Image;
            };
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public AppearanceObject Appearance { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
