// Sto_Move_Dotood.PMain: the internal transfers, shown as the shared module grid over the table
// stock_move.
using PluginModules;

namespace Sto_Move_Dotood
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_move")
        {
        }
    }
}
