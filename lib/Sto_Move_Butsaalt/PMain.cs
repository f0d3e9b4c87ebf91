// Sto_Move_Butsaalt.PMain: the stock returns, shown as the shared module grid over the table
// stock_move.
using PluginModules;

namespace Sto_Move_Butsaalt
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_move")
        {
        }
    }
}
