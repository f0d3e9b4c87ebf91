// com_settings_purchaseorder.Form1: the purchase-order settings of the warehouse, shown as the shared
// module grid over the table tWarehouse. The program opens it by name (FormPlugin.ShowModule: assembly
// com_settings_purchaseorder, form Form1).
using PluginModules;

namespace com_settings_purchaseorder
{
    public class Form1 : ModuleGrid
    {
        public Form1() : base("tWarehouse")
        {
        }
    }
}
