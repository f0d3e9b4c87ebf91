// PluginForms: the one layout the receipt reports share. A report fills a ReceiptDoc with text
// lines, label/value pairs, item rows (name, qty, price, amount) and rules; the doc measures them
// at the paper's width and draws them page by page (on the printer's Graphics or a preview bitmap's).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PluginForms
{
    internal class ReceiptDoc
    {
        private class Item
        {
            public string[] Cells;
            public float[] Widths;     // parts of the width; null = one cell over the full width
            public bool Bold;
            public float Size;
            public StringAlignment Align;
            public bool Rule;
            public int LeftCells = 1;  // this many first cells read from the left, the rest are values
        }

        private readonly List<Item> items = new List<Item>();
        private int next;              // the first item of the next page
        public float FontSize = 8f;
        private float unitsPerInch = 100f;
        private float unit = 1f;        // a hundredth of an inch in the Graphics' units

        public void Text(string text, bool bold, float size, StringAlignment align)
        {
            items.Add(new Item { Cells = new string[] { text ?? string.Empty }, Bold = bold, Size = size, Align = align });
        }

        public void Text(string text)
        {
            Text(text, false, FontSize, StringAlignment.Near);
        }

        public void Title(string text)
        {
            Text(text, true, FontSize + 2, StringAlignment.Center);
        }

        public void Pair(string label, string value, bool bold)
        {
            items.Add(new Item { Cells = new string[] { label, value ?? string.Empty }, Widths = new float[] { 0.5f, 0.5f }, Bold = bold, Size = FontSize });
        }

        // An item line: name over the full width, then qty × price = amount on a second line.
        public void Line(string name, decimal qty, decimal price, decimal amount)
        {
            Text(name);
            items.Add(new Item { Cells = new string[] { qty.ToString("0.###"), "x " + price.ToString("n2"), amount.ToString("n2") }, Widths = new float[] { 0.3f, 0.35f, 0.35f }, Size = FontSize });
        }

        // A table row of any number of cells with the given width parts (A5 layouts).
        public void Row(string[] cells, float[] widths, int leftCells, bool bold)
        {
            items.Add(new Item { Cells = cells, Widths = widths, LeftCells = leftCells, Bold = bold, Size = FontSize });
        }

        public void Rule()
        {
            items.Add(new Item { Rule = true, Size = FontSize });
        }

        private float Height(Graphics g, Item item, float width)
        {
            if (item.Rule)
                return 6f * unit;
            float h = 0f;
            using (Font font = ItemFont(item))
            {
                for (int i = 0; i < item.Cells.Length; i++)
                {
                    float w = item.Widths == null ? width : width * item.Widths[i];
                    h = Math.Max(h, g.MeasureString(item.Cells[i], font, (int)Math.Max(1f, w)).Height);
                }
            }
            // A little room below the text, so underscores and descenders are not clipped.
            return h + 2f * unit;
        }

        // An item's font in the Graphics' own units (unitsPerInch of them to an inch), since Mono
        // sizes point fonts at 96 dpi whatever it draws on. Nimbus Sans (URW, which ghostscript
        // brings) is a CFF font: cups-pdf's ghostscript keeps its text in the PDF, where it garbles
        // the Cyrillic of a TrueType font such as DejaVu. Where it is missing, a sans font stands in.
        private Font ItemFont(Item item)
        {
            return new Font("Nimbus Sans", item.Size * unitsPerInch / 72f, item.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
        }

        // Draws from where the last page stopped, in a Graphics whose unit is 1/unitsPerInch of an
        // inch; returns true while items are left for another page.
        public bool DrawPage(Graphics g, RectangleF area, float unitsPerInch)
        {
            this.unitsPerInch = unitsPerInch;
            unit = unitsPerInch / 100f;
            float y = area.Top;
            while (next < items.Count)
            {
                Item item = items[next];
                float h = Height(g, item, area.Width);
                if (y + h > area.Bottom && y > area.Top)
                    return true;
                if (item.Rule)
                {
                    using (Pen pen = new Pen(Color.Black, unit) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                        g.DrawLine(pen, area.Left, y + h / 2, area.Right, y + h / 2);
                }
                else
                {
                    using (Font font = ItemFont(item))
                    {
                        float x = area.Left;
                        for (int i = 0; i < item.Cells.Length; i++)
                        {
                            float w = item.Widths == null ? area.Width : area.Width * item.Widths[i];
                            StringFormat format = new StringFormat();
                            if (item.Widths == null)
                                format.Alignment = item.Align;
                            else
                                format.Alignment = i < item.LeftCells ? StringAlignment.Near : StringAlignment.Far;
                            g.DrawString(item.Cells[i], font, Brushes.Black, new RectangleF(x, y, w, h), format);
                            format.Dispose();
                            x += w;
                        }
                    }
                }
                y += h;
                next++;
            }
            next = 0;
            return false;
        }
    }
}
