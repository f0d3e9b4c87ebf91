// Stand-in for the DevExpress suite (which no registry here serves): appearance, format and look-and-feel
// settings (DevExpress.Utils, .LookAndFeel, .Data) as plain stored values, plus namespaces the program only imports.
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseImage { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        private HorzAlignment hAlignment;

        public event System.EventHandler Changed;

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set
            {
                hAlignment = value;
                if (Changed != null)
                    Changed(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// In this stub only HAlignment raises Changed, and VAlignment and WordWrap are stored
        /// without notice, unlike DevExpress, where every text option change is reported.
        /// </summary>
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    // Settings only; each control reads them where it maps them onto WinForms (Changed tells it when).
    public class AppearanceObject
    {
        private Color backColor = Color.Empty, backColor2 = Color.Empty, borderColor = Color.Empty, foreColor = Color.Empty;
        private Font font;
        private Image image;

        public event System.EventHandler Changed;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
        public Font Font { get { return font; } set { font = value; OnChanged(); } }
        public Image Image { get { return image; } set { image = value; OnChanged(); } }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, System.EventArgs.Empty);
        }
    }

    public class AppearanceObjectEx : AppearanceObject
    {
    }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }

        // The format string when it can format a value: not empty, and not a bare number (a string-table
        // token stands where the text is missing, and as a format it would print its own digits).
        internal string UsableFormat()
        {
            string f = FormatString;
            if (string.IsNullOrEmpty(f) || System.Text.RegularExpressions.Regex.IsMatch(f, "^[0-9]*[1-9][0-9]*$"))
                return null;
            return f;
        }

        // Formats a value the way the setting asks (a .NET format string); plain ToString otherwise.
        public string Format(object value)
        {
            if (value == null || value == System.DBNull.Value)
                return "";
            System.IFormattable formattable = value as System.IFormattable;
            string f = UsableFormat();
            if (formattable != null && f != null)
            {
                try
                {
                    return f.Contains("{") ? string.Format(f, value) : formattable.ToString(f, null);
                }
                catch (System.FormatException)
                {
                }
            }
            return value.ToString();
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }

        /// <summary>
        /// This stub makes a new Pen on each call and keeps none, while DevExpress's GraphicsCache
        /// holds its pens and reuses them.
        /// </summary>
        public Pen GetPen(Color color)
        {
            return new Pen(color);
        }

        public void DrawRectangle(Pen pen, Rectangle rect)
        {
            Graphics.DrawRectangle(pen, rect);
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public static class CurrencyDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}

// Namespaces the program imports without using a type from them.
namespace DevExpress.Data.Linq { internal class NamespaceMarker { } }
namespace DevExpress.Data.Linq.Helpers { internal class NamespaceMarker { } }
namespace DevExpress.XtraBars { internal class NamespaceMarker { } }
namespace DevExpress.XtraEditors.DXErrorProvider { internal class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo { internal class NamespaceMarker { } }
namespace DevExpress.XtraLayout.Utils { internal class NamespaceMarker { } }
namespace DevExpress.XtraPrinting { internal class NamespaceMarker { } }
namespace DevExpress.XtraTab { internal class NamespaceMarker { } }
