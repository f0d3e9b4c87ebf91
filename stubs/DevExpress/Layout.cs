// Stand-in for the DevExpress suite (which no registry here serves): the layout item the sign-in form
// creates and never places; it only holds its settings.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraLayout
{
    public class EmptySpaceItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string CustomizationFormText { get; set; }
        public bool AllowHotTrack { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
