// com_settings.Form1: the general (warehouse) settings, shown as the shared module grid over the table
// tWarehouse. The program opens it by name (FormPlugin.ShowModule: assembly com_settings, form Form1).
using PluginModules;

namespace com_settings
{
    public class Form1 : ModuleGrid
    {
        public Form1() : base("tWarehouse")
        {
        }
    }
}
