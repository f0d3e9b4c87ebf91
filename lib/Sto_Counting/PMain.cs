// Sto_Counting.PMain: the stock count, shown as the shared module grid over the table stock_move.
using PluginModules;

namespace Sto_Counting
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_move")
        {
        }
    }
}
