// com_settings_printer.PMain: the printer settings (the program reloads the warehouse settings after
// it), shown as the shared module grid over the table tWarehouse.
using PluginModules;

namespace com_settings_printer
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("tWarehouse")
        {
        }
    }
}
