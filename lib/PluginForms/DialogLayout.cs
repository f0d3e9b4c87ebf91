// PluginForms: the small layout helper the shared dialogs use to place their labels, editors and
// OK/Cancel buttons (plain WinForms positioning, no designer files).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PluginForms
{
    internal static class DialogLayout
    {
        // A fixed dialog frame of the given client size, centred on its owner.
        public static void Frame(Form form, string caption, int width, int height)
        {
            form.Text = caption;
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.KeyPreview = true;
        }

        public static LabelControl Label(Control parent, string text, int x, int y)
        {
            LabelControl label = new LabelControl();
            label.Text = text;
            label.Location = new Point(x, y);
            parent.Controls.Add(label);
            return label;
        }

        public static T Place<T>(Control parent, T control, int x, int y, int width) where T : Control
        {
            control.Location = new Point(x, y);
            control.Width = width;
            parent.Controls.Add(control);
            return control;
        }

        public static SimpleButton Button(Control parent, string text, int x, int y, int width, int height)
        {
            SimpleButton button = new SimpleButton();
            button.Text = text;
            button.Location = new Point(x, y);
            button.Size = new Size(width, height);
            parent.Controls.Add(button);
            return button;
        }

        // OK and Cancel at the bottom right. With no handler, OK closes the form with DialogResult.OK;
        // with one, the handler decides (it sets DialogResult when its work is done).
        public static SimpleButton OkCancel(Form form, EventHandler onOk)
        {
            int y = form.ClientSize.Height - 40;
            int x = form.ClientSize.Width - 200;
            SimpleButton ok = Button(form, "OK", x, y, 90, 30);
            SimpleButton cancel = Button(form, "Болих", x + 100, y, 90, 30);
            cancel.DialogResult = DialogResult.Cancel;
            if (onOk == null)
                ok.DialogResult = DialogResult.OK;
            else
                ok.Click += onOk;
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return ok;
        }
    }
}
