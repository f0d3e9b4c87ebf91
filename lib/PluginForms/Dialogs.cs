// PluginForms: the small shared dialogs of the sale window: the unknown-barcode question (FD1), the
// receipt paper choice (FChoosePrintPaperSize), the quantity editors (FEditQty, FQty) and the
// launcher of an outside program (FOpenThirdExe).
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PluginForms
{
    // "Barcode not found": answer_is 1 = add the barcode to an existing product, 2 = create a product.
    public class FD1 : XtraForm
    {
        public int answer_is;

        public FD1()
        {
            DialogLayout.Frame(this, "Баркод олдсонгүй", 360, 150);
            Answer(DialogLayout.Button(this, "Байгаа бараанд баркод нэмэх", 20, 15, 320, 40), 1);
            Answer(DialogLayout.Button(this, "Шинэ бараа үүсгэх", 20, 60, 320, 40), 2);
            SimpleButton cancel = DialogLayout.Button(this, "Болих", 250, 110, 90, 30);
            cancel.DialogResult = DialogResult.Cancel;
            CancelButton = cancel;
        }

        private void Answer(SimpleButton button, int answer)
        {
            button.Click += delegate
            {
                answer_is = answer;
                DialogResult = DialogResult.OK;
            };
        }
    }

    // The receipt's paper: 76 (75 mm roll), 56 (56 mm roll) or 5 (A5 sheet), the widths PrintTalons knows.
    public class FChoosePrintPaperSize : XtraForm
    {
        public int paper_size;

        public FChoosePrintPaperSize()
        {
            DialogLayout.Frame(this, "Цаасны хэмжээ", 360, 110);
            Choice(DialogLayout.Button(this, "75 мм", 20, 15, 100, 40), 76);
            Choice(DialogLayout.Button(this, "56 мм", 130, 15, 100, 40), 56);
            Choice(DialogLayout.Button(this, "A5", 240, 15, 100, 40), 5);
            SimpleButton cancel = DialogLayout.Button(this, "Болих", 250, 70, 90, 30);
            cancel.DialogResult = DialogResult.Cancel;
            CancelButton = cancel;
        }

        private void Choice(SimpleButton button, int size)
        {
            button.Click += delegate
            {
                paper_size = size;
                DialogResult = DialogResult.OK;
            };
        }
    }

    // Edits a receipt line's quantity. _in_qty is the product's pack size: typing a pack count fills
    // the quantity with packs × _in_qty. in_qty is the product's unit divisor, shown for reference.
    public class FEditQty : XtraForm
    {
        public CalcEdit tbQty = new CalcEdit();
        private CalcEdit tbPack = new CalcEdit();
        public int _in_qty;
        public int in_qty;
        private LabelControl lblInfo;

        public FEditQty()
        {
            DialogLayout.Frame(this, "Тоо хэмжээ засах", 320, 150);
            DialogLayout.Label(this, "Тоо хэмжээ:", 15, 18);
            DialogLayout.Place(this, tbQty, 130, 15, 170);
            DialogLayout.Label(this, "Хайрцаг:", 15, 53);
            DialogLayout.Place(this, tbPack, 130, 50, 170);
            lblInfo = DialogLayout.Label(this, "", 15, 82);
            DialogLayout.OkCancel(this, null);
            tbPack.EditValueChanged += delegate
            {
                if (_in_qty > 0 && tbPack.Value != 0)
                    tbQty.Value = tbPack.Value * _in_qty;
            };
            Shown += delegate
            {
                tbPack.Enabled = _in_qty > 0;
                lblInfo.Text = "Хайрцагт: " + _in_qty + ", нэгж: " + in_qty;
                tbQty.Select();
                tbQty.SelectAll();
            };
        }
    }

    // Quantity entry with the pack converter: tbInQty is the pack size, a pack count gives
    // tbQty = packs × tbInQty; tbQty can also be typed directly.
    public class FQty : XtraForm
    {
        public CalcEdit tbQty = new CalcEdit();
        public CalcEdit tbInQty = new CalcEdit();
        private CalcEdit tbPack = new CalcEdit();

        public FQty()
        {
            DialogLayout.Frame(this, "Тоо хэмжээ", 320, 160);
            DialogLayout.Label(this, "Хайрцаг:", 15, 18);
            DialogLayout.Place(this, tbPack, 130, 15, 170);
            DialogLayout.Label(this, "Хайрцагт:", 15, 53);
            DialogLayout.Place(this, tbInQty, 130, 50, 170);
            DialogLayout.Label(this, "Тоо хэмжээ:", 15, 88);
            DialogLayout.Place(this, tbQty, 130, 85, 170);
            DialogLayout.OkCancel(this, null);
            tbInQty.Value = 1;
            tbPack.EditValueChanged += delegate { UpdateQty(); };
            tbInQty.EditValueChanged += delegate { UpdateQty(); };
            Shown += delegate
            {
                tbPack.Select();
                tbPack.SelectAll();
            };
        }

        private void UpdateQty()
        {
            if (tbPack.Value != 0)
                tbQty.Value = tbPack.Value * tbInQty.Value;
        }
    }

    // Starts an outside program (ThirdExePath) unless a process named ThirdExeProcessName already runs.
    // With lookup_in_background the program is one that hands over to another process, so the form
    // waits (up to 30 s) until a process of that name appears; otherwise it closes once started.
    public class FOpenThirdExe : XtraForm
    {
        public string ThirdExePath = string.Empty;
        public string ThirdExeProcessName = string.Empty;
        public bool lookup_in_background;
        private Timer timer = new Timer();
        private DateTime started;

        public FOpenThirdExe()
        {
            DialogLayout.Frame(this, "Програм нээж байна...", 320, 60);
            DialogLayout.Label(this, "Програм нээж байна, түр хүлээнэ үү...", 15, 20);
            timer.Interval = 500;
            timer.Tick += delegate
            {
                if (IsRunning() || (DateTime.Now - started).TotalSeconds > 30)
                    Close();
            };
            Shown += delegate { Launch(); };
        }

        private bool IsRunning()
        {
            return ThirdExeProcessName != string.Empty && Process.GetProcessesByName(ThirdExeProcessName).Length > 0;
        }

        private void Launch()
        {
            if (IsRunning())
            {
                Close();
                return;
            }
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(ThirdExePath);
                info.WorkingDirectory = Path.GetDirectoryName(ThirdExePath);
                Process.Start(info);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
                Close();
                return;
            }
            if (!lookup_in_background)
            {
                Close();
                return;
            }
            started = DateTime.Now;
            timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
