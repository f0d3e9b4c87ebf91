// Sto_EhniiUldegdel.PMain: the opening balances, shown as the shared module grid over the table
// stock_move.
using PluginModules;

namespace Sto_EhniiUldegdel
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_move")
        {
        }
    }
}
