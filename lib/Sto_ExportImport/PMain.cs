// Sto_ExportImport.PMain: the export/import tool, shown as the shared module grid over the table that
// its ActionToDo names ("Barcode ..." product_barcode, "Products ..." product, "Pos ..." sale, "Ware
// ..." tWarehouse). The file formats of the real tool are unknown, so it writes no file.
using System;
using System.Windows.Forms;
using PluginModules;

namespace Sto_ExportImport
{
    public class PMain : ModuleGrid
    {
        public string ActionToDo = string.Empty;
        public bool is_debug;
        // The file the caller picked for "Products import"; nothing reads it (see the header).
        public OpenFileDialog openFileDialog1;

        public PMain() : base("product_barcode")
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            if (ActionToDo.StartsWith("Products"))
            {
                tableName = "product";
            }
            else if (ActionToDo.StartsWith("Pos"))
            {
                tableName = "sale";
            }
            else if (ActionToDo.StartsWith("Ware"))
            {
                tableName = "tWarehouse";
            }
            Text = ActionToDo;
            base.OnLoad(e);
        }
    }
}
