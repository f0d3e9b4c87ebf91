// Pos_Move_Butsaalt.PMain: the POS returns, shown as the shared module grid over the table
// sale_return.
using PluginModules;

namespace Pos_Move_Butsaalt
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("sale_return")
        {
        }
    }
}
